using com.taldaza.Wizard;
using System.Reflection;

namespace com.taldaza.Common
{
	/// <summary>
	/// Summary description for Filter.
	/// </summary>
	public class Filter : BusinessObject
	{
		#region Static Methods

		public static Filter Get()
		{
			return new Filter();
		}

		public static Filter Get(BusinessObject parent)
		{
			return new Filter(parent);
		}

		/// <summary>
		/// Moving average can perform Low-Pass and High-Pass filtering.
		/// For Low-Pass filtering, data is simply averaged.
		/// For High-Pass filtering, the output (lowpassed-filter) data is
		/// subtracted from the original data.
		/// The window size should represent the significant topographical
		/// pixel range.
		/// </summary>
		/// <param name="data"></param>
		/// <param name="window"></param>
		/// <returns></returns>
		public static float[] MovingAverage(float[] data,int window)
		{
			// An even window is rounded down to the next odd size; for example, a window of 4
			// gives a midpoint of 1 and averages 3 points.
			int midpoint = (window -1) /2;
			float[] dataout = new float[data.Length];

			for(int i=0;i < data.Length;i++)
			{
				//---------------------------------------------------------------
				// Get halfpoint data to left and right of i'th pixel....
				// and compute average
				//---------------------------------------------------------------
				float sum = 0;
				int samples = 0;
				for(int k = -midpoint;k <= midpoint; k++)
				{
					int idx = i + k;
					// Near the ends the window is clipped, so fewer samples are averaged: with a
					// window of 5, the first output averages only data[0..2].
					if(idx >= 0 & idx < data.Length)
					{
						sum += data[idx];
						samples++;
					}
				}
				// A window below 1 leaves samples at 0, so every output becomes NaN.
				dataout[i] = sum / (float)samples;
			}
			return dataout;
		} // End of MovingAverage



		#endregion

		#region Attributes

		public FilterAlgorithm Algorithm
		{
			get {return _algorithm;}
			set
			{
				if(_algorithm == value) return;
				_algorithm = value;
				SetPropertyChanged(this,MethodBase.GetCurrentMethod());
			}
		}

		public float X
		{
			get {return _x;}
			set
			{
				if(_x == value) return;
				_x = value;
				SetPropertyChanged(this,MethodBase.GetCurrentMethod());
			}
		}


		public float Y
		{
			get {return _y;}
			set
			{
				if(_y == value) return;
				_y = value;
				SetPropertyChanged(this,MethodBase.GetCurrentMethod());
			}
		}

		public float Z
		{
			get {return _z;}
			set
			{
				if(_z == value) return;
				_z = value;
				SetPropertyChanged(this,MethodBase.GetCurrentMethod());
			}
		}

		#endregion

		#region Members

		private FilterAlgorithm _algorithm = FilterAlgorithm.DigitalFilter;

		// default values for pixel-sample filter.
		private float _x = 10;
		private float _y = 10;
		private float _z = 10;

		#endregion

		#region Constructors

		public Filter():base() 
		{
			InitializeFilter();
		}

		public Filter(BusinessObject parent):base(parent)
		{
			InitializeFilter();
		}

		private void InitializeFilter()
		{
			_xmlElementName = "p:filter";
			_name = "Filter";
		}

		#endregion


		protected override void LoadFromXml()
		{
			base.LoadFromXml();
			object algorithm = EnumConverter.GetValue(typeof(FilterAlgorithm),GetAttribute("algorithm"));
			// An unrecognised algorithm string keeps the current algorithm, because the
			// converter's result is not a FilterAlgorithm.
			if(algorithm is FilterAlgorithm) Algorithm = (FilterAlgorithm)algorithm;
			// These go through the setters, so each loaded value raises a change event and marks
			// the filter dirty.
			X     = Parser.ToFloat(GetAttribute("x"));
			Y     = Parser.ToFloat(GetAttribute("y"));
			Z     = Parser.ToFloat(GetAttribute("z"));
		}

		protected override void SaveToXml()
		{
			base.SaveToXml();
			SetAttribute("algorithm",Algorithm);
			SetAttribute("x",X);
			SetAttribute("y",Y);
			SetAttribute("z",Z);
		}
	}
}
