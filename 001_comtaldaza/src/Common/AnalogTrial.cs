/*
 * Holds one trial's metadata for DORTEBEXFileAnalog. The record's byte offset, name, date and
 * total sample count come from the file header. ChannelCount and DataLength are filled in only
 * when the trial is selected with SetTrial.
 */
using System;

namespace com.taldaza.Common
{
	/// <summary>
	/// Description of TrialData.
	/// </summary>
	public class AnalogTrial
	{
		#region Member(s)
		private DateTime datetime = new DateTime();
		private int index = 0;
		private int samples = 0;
		private int channelcount	= 0;
		/// <summary>
		/// Samples per channel, set by DORTEBEXFileAnalog.SetTrial as Samples / ChannelCount.
		/// </summary>
		private int datalength = 0;
		private string name = "[Unknown]";
		/// <summary>
		/// Byte position of this trial's record from the start of the file. SetTrial seeks straight
		/// to it and reads the analog data 120 bytes further on.
		/// </summary>
		private int offset = 0;
		#endregion
		
		#region Constructor(s)
		public AnalogTrial(int index)
		{
			this.index = index;
		}
		#endregion
		
		#region Propertie(s)
		public int Index 
		{
			get { return this.index; }
			set { this.index = value; }
		}
		public int Samples 
		{ 
			get { return samples; }
			set { samples = value; }
		}
		public int ChannelCount 
		{ 
			get { return channelcount; }
			set { this.channelcount = value; }
		}
		public int DataLength 
		{ 
			get { return this.datalength; }
			set { this.datalength = value; }
		}
		public string Name 
		{
			get { return this.name; }
			set { this.name = value; }
		}
		public DateTime DateTime 
		{
			get { return this.datetime; }
			set { this.datetime = value; }
		}
		public int Offset 
		{
			get { return this.offset; }
			set { this.offset = value; }
		}
		#endregion
		
		#region Public method(s)
		public override string ToString() {
			// Index is zero-based, so the label adds one: index 0 named Walk gives "Trial 1 -
			// Walk".
			return String.Format("Trial {0} - {1}",this.index+1,this.Name);
		}

		#endregion
	}
}
