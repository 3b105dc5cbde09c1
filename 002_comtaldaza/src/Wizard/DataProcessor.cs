using System;

namespace com.taldaza.Wizard
{
	/// <summary>
	/// A named time series (one value per sample time) with its global extrema and their times.
	/// </summary>
	public class DataProcessor
	{
		private string _name = "";
		private float[] _data;
		private float[] _time;

		public DataProcessor(float[] data, float[] time)
		{
			_data = data;
			_time = time;
		}

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public float[] Data
		{
			get { return _data; }
		}

		public float GlobalMaximum()
		{
			return _data[IndexOfMaximum()];
		}

		public float GlobalMinimum()
		{
			return _data[IndexOfMinimum()];
		}

		/// <summary>
		/// Time of the first sample that holds the maximum.
		/// </summary>
		public float GlobalMaximumTime()
		{
			return _time[IndexOfMaximum()];
		}

		public float GlobalMinimumTime()
		{
			return _time[IndexOfMinimum()];
		}

		private int IndexOfMaximum()
		{
			int index = 0;
			for (int i = 1; i < _data.Length; i++)
				if (_data[i] > _data[index])
					index = i;
			return index;
		}

		private int IndexOfMinimum()
		{
			int index = 0;
			for (int i = 1; i < _data.Length; i++)
				if (_data[i] < _data[index])
					index = i;
			return index;
		}
	}
}
