/*
 * Reads an analog force-plate file. The constructor loads the trial table, then environment values
 * (A/D voltage, per-channel offsets and multipliers, distance units, plate type and a baseline
 * subtracted from each sample), and finally the force-unit code from an extended section. SetTrial
 * then loads one trial's samples and turns them into Forces and Moments using those values. The
 * readers share the offset field as a position base: the environment readers treat it as a word
 * index through SeekFromBegin, while SetTrial overwrites it with the trial's byte offset. Each
 * reader opens its own stream on the file.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace com.taldaza.Common
{
	/// <summary>
	/// Description of FileAnalog.
	/// </summary>
	public class DORTEBEXFileAnalog : DORTEBEXFile
	{
		#region Public Member(s)
		public AnalogTrial[] Trials
		{
			get { return this.trials; }
		}
		public AnalogTrial CurrentTrial 
		{
			get { return this.currenttrial; }
		}
		public Point3f[] Forces
		{ 
			get { return this.forces; } 
		}
		public Point3f[] Moments
		{ 
			get { return this.moments; } 
		}
		#endregion
		
		#region Private member(s)
		private AnalogTrial[] trials = null;
		private AnalogTrial currenttrial = null;
		private Point3f[] forces = null;
		private Point3f[] moments = null;
		private int trialindex = 0;
		private short platetype = 0;
		private int offset = 0;
		private float advolts = 0f;
		private float ad0 = 0f;
		private float[] voltsuser = new float[16];
		private float[] voltsoffset = new float[16];
		private float funits = 1f;
		private float dunits = 1f;
		private float dimx = 0f;
		private float dimy = 0f;
		private int trialcount = 0;
		private int fufile = 0;
		#endregion
		
		#region Constructor(s)
		public DORTEBEXFileAnalog(string filename) : base()
		{
			this._filename = filename;
			this.ReadTrials();
			this.ReadEnvironment();
			this.ReadExtendedEnvironment();
		}
		#endregion
		
		#region Private method(s)
		private void ReadTrials() {
			FileStream fs = new FileStream(this._filename, FileMode.Open, FileAccess.Read);   // Create the reader for data.
			BinaryReader r = new BinaryReader(fs);                      // attach a reader to stream
			
			// The file starts with a 16-bit trial count, followed by one 32-bit byte offset per
			// trial.
			this.trialcount = r.ReadInt16();
			this.trials = new AnalogTrial[this.trialcount];		// Header
			
			for(int i = 0; i < this.trialcount; i++) 
			{
				this.trials[i] = new AnalogTrial(i);
				this.trials[i].Offset = r.ReadInt32();       // Startpositions for the rest.
			}
			
			for (int i = 0; i < this.trialcount; i++) { 
				// Each trial record holds a 20-character name at byte 8, then 8 more characters
				// that are skipped, and its total sample count as a 32-bit value at byte 44.
				fs.Seek(this.trials[i].Offset+8,SeekOrigin.Begin);// Position of "trial name"
				char[] n = new char[20];
				char[] x = new char[8];
				n = r.ReadChars(20);
				this.trials[i].Name = new string(n).Trim();
				r.ReadChars(8);
				// A failed parse is swallowed, which leaves DateTime at its default value.
				try {
					this.trials[i].DateTime = DateTime.Parse(new string(n));
				} catch (Exception) { }
				
				fs.Seek(this.trials[i].Offset+44,SeekOrigin.Begin);// Length of analog record
				this.trials[i].Samples = r.ReadInt32();
			}
			fs.Close();
		}
		
		private void ReadEnvironment() {
			FileStream fs = new FileStream(this._filename, FileMode.Open, FileAccess.Read);   // Create the reader for data.
			BinaryReader r = new BinaryReader(fs);                      // attach a reader to stream
			
			// Words are counted from 201, so SeekFromBegin(fs, 21) lands on byte (201 + 21) * 2 =
			// 444.
			this.offset = 201;          	// start environment 201
			
			this.SeekFromBegin(fs,21);
			this.advolts = r.ReadSingle();	// Voltage used for A/D conversion
			
			this.SeekFromBegin(fs,24);
			// Sixteen multipliers are read, then directly after them sixteen offsets, one of each
			// per channel, starting at word 225.
			for (int i=0;i<16;i++) {
				this.voltsuser[i] = r.ReadSingle();
			}
			for (int i=0;i<16;i++) {
				this.voltsoffset[i] = r.ReadSingle();
			}
			
			this.SeekFromBegin(fs,283);
			short dimunit = r.ReadInt16();
			// Maps the distance-unit code to the factor applied to moments; unknown codes use 1.
			switch (dimunit) {
				case 0: this.dunits = 0.01f; break;
				case 1: this.dunits = 1; break;
				case 2: this.dunits = 0.0254f; break;
				case 3: this.dunits = 0.305f; break;
				default: this.dunits = 1; break;
			}
			
			this.SeekFromBegin(fs,296);
			this.platetype = r.ReadInt16();
			
			this.SeekFromBegin(fs,306);	// Home bit
			// The baseline is stored as a 16-bit integer and subtracted from each raw sample
			// before scaling.
			this.ad0 = r.ReadInt16();
			
			this.SeekFromBegin(fs,317);	// Dimensions
			this.dimx = r.ReadSingle();
			this.dimy = r.ReadSingle();
			
			fs.Close();
		}
		
		private void ReadExtendedEnvironment() {
			FileStream fs = new FileStream(this._filename, FileMode.Open, FileAccess.Read);   // Create the reader for data.
			BinaryReader r = new BinaryReader(fs);                      // attach a reader to stream
			
			// Word 0 counted from 551 is byte 1102. Two -3 markers there mean the extended section
			// is present, and its force-unit code is read at byte (551 + 103) * 2 = 1308. Without
			// the markers, fufile stays 0.
			this.offset = 551;          	// start extended environment 551
			
			this.SeekFromBegin(fs,0);
			short w1 = r.ReadInt16();
			short w2 = r.ReadInt16();
			
			if (w1 == -3 & w2 == -3) {
				this.SeekFromBegin(fs,103);	// Force units
				this.fufile = r.ReadInt16();
				this.offset = 1001;
			} else {
				this.offset = 551;
			}
			
			fs.Close();

		}

		private void UpdateForceUnits() {
			// The chart unit code comes from Registry.GetValue, with the file's own code passed as
			// the default.
			int fu = (int)new Registry().GetValue("ChartUnitsForce", this.fufile);
			
			// A chart code of 0, or one equal to the file's code, keeps the factor at 1. Otherwise
			// the factor is the ratio of the two codes' values: file code 2 with chart code 1
			// gives 9.81 / 1.
			if (fu == 0 | (this.fufile == fu)) { 						// No change needed
				this.funits = 1f;
				return;
			}
			funits = this.ForceUnitsNewtons(this.fufile) / this.ForceUnitsNewtons(fu);
		}
		
		private float ForceUnitsNewtons(int idx) {
		  // Codes other than 1 to 3, including 0, give 1.
		  switch (idx) {
				case 1: return 1f;							// Newton
				case 2: return 9.81f; 					// Kilo
				case 3: return 4.42f;						// Pond
				default: return 1;							// Default
			}
		}
		#endregion
		
		#region Public methods
		public void SetTrial(string name) {
			this.SetTrial(this.TrialNameToIndex(name));
		}
		/// <summary>
		/// Uses an exact, case-sensitive match, and the last matching trial wins. An unknown name
		/// gives 0, so SetTrial(string) then selects the first trial.
		/// </summary>
		public int TrialNameToIndex(string name) {
			int idx = 0;
			for (int i=0;i<trialcount;i++) {
				if (this.Trials[i].Name.Equals(name)) { idx = i; }
			}
			return idx;
		}
		/// <summary>
		/// Loads one trial. It checks the record's -2 markers and channel range, reads the 16-bit
		/// samples stored from byte 120 of the record, then converts them. CurrentTrial, Forces and
		/// Moments are replaced on each call, and an out-of-range index throws before the file is
		/// opened.
		/// </summary>
		public void SetTrial(int trialindex) {
			this.trialindex = trialindex;
			this.currenttrial = this.trials[trialindex];
			
			FileStream fs = new FileStream(this._filename, FileMode.Open, FileAccess.Read);		// Create the reader for data.
			BinaryReader r = new BinaryReader(fs);																// attach a reader to stream

			this.offset = this.CurrentTrial.Offset;			// Analogrecord startposition
			fs.Seek(this.offset,SeekOrigin.Begin);
			short w1 = r.ReadInt16();
			short w2 = r.ReadInt16();
			if (w1 == -2 & w2 == -2) {
				fs.Seek(this.offset+56,SeekOrigin.Begin);		// Framerate
				r.ReadSingle();
				fs.Seek(this.offset+68,SeekOrigin.Begin);		// from/to channel
				short c1 = r.ReadInt16();
				short c2 = r.ReadInt16();
				// The channel range is inclusive, so channels 1 to 6 give 6. Plate type 2 needs at
				// least 6 channels, type 1 at least 8, and other types at least 1.
				int channels = c2-c1+1;
				int requiredChannels = (this.platetype == 2) ? 6 : (this.platetype == 1) ? 8 : 1;
				if (channels < requiredChannels || this.CurrentTrial.Samples < 0) {
					fs.Close();
					throw new Exception("Data record contains invalid channel or sample counts");
				}
				this.CurrentTrial.ChannelCount = channels;										// total channels
				// Samples counts all channels together, so 6000 samples over 6 channels give 1000
				// per channel; any remainder is dropped.
				this.CurrentTrial.DataLength = this.CurrentTrial.Samples/(this.CurrentTrial.ChannelCount); 		// trial length
				// Compares the bytes needed, 2 per sample, with what remains after the data start;
				// the long cast keeps the product from overflowing.
				if ((long)this.CurrentTrial.ChannelCount * this.CurrentTrial.DataLength * 2 > fs.Length - (this.offset+120)) {
					fs.Close();
					throw new Exception("Data record is shorter than its sample count");
				}
				short[,] readData = new short[this.CurrentTrial.ChannelCount,this.CurrentTrial.DataLength];
				
				// All samples of channel 0 come first, then all of channel 1, and so on.
				fs.Seek(this.offset+120,SeekOrigin.Begin);							// Actual data
				for (int i=0;i<this.CurrentTrial.ChannelCount;i++) {
					for (int j=0;j<this.CurrentTrial.DataLength;j++) {
						readData[i,j] = r.ReadInt16();
					}
				}
				
				// finally, rawdata has been read, now convert it to force and moment arrays
				this.forces = new Point3f[this.currenttrial.DataLength];
				this.moments = new Point3f[this.currenttrial.DataLength];
				// Must run before the conversion, because the conversion multiplies every value by
				// funits.
				this.UpdateForceUnits();
				if (this.platetype == 2) {					// AMTI force plate   8 channels, 3 forces, 3 moments
					for (int i=0;i<this.currenttrial.DataLength;i++) {
						forces[i] = new Point3f();
						moments[i] = new Point3f();
						// Each channel value is ((raw - baseline) * A/D volts - channel offset) *
						// channel multiplier * funits, and moments are also multiplied by dunits.
						// For example, raw 2100, baseline 2048, 0.005 V, offset 0.01, multiplier
						// 100 and funits 1 give 25.
						forces[i].X = (((readData[0,i]-this.ad0)*(this.advolts) - this.voltsoffset[0])*this.voltsuser[0])*this.funits;
						forces[i].Y = (((readData[1,i]-this.ad0)*(this.advolts) - this.voltsoffset[1])*this.voltsuser[1])*this.funits;
						forces[i].Z = (((readData[2,i]-this.ad0)*(this.advolts) - this.voltsoffset[2])*this.voltsuser[2])*this.funits;
						
						moments[i].X = (((readData[3,i]-this.ad0)*(this.advolts) - this.voltsoffset[3])*this.voltsuser[3])*this.funits*this.dunits;
						moments[i].Y = (((readData[4,i]-this.ad0)*(this.advolts) - this.voltsoffset[4])*this.voltsuser[4])*this.funits*this.dunits;
						moments[i].Z = (((readData[5,i]-this.ad0)*(this.advolts) - this.voltsoffset[5])*this.voltsuser[5])*this.funits*this.dunits;
					}
				} 
				// For type 1, channel pairs 0+1 and 2+3 give the X and Y forces, channels 4 to 7
				// sum to the Z force, and the moments combine channels 4 to 7. Other plate types
				// leave the array entries at their defaults.
				if (this.platetype == 1) {				// Kistler force plate  8 channels
					for (int i=0;i<this.currenttrial.DataLength;i++) {
						forces[i] = new Point3f();
						forces[i].X = (((readData[0,i]-this.ad0)*(this.advolts) - this.voltsoffset[0])*this.voltsuser[0])*this.funits +
							(((readData[1,i]-this.ad0)*(this.advolts) - this.voltsoffset[1])*this.voltsuser[1])*this.funits;
						
						forces[i].Y = (((readData[2,i]-this.ad0)*(this.advolts) - this.voltsoffset[2])*this.voltsuser[2])*this.funits +
							(((readData[3,i]-this.ad0)*(this.advolts) - this.voltsoffset[3])*this.voltsuser[3])*this.funits;
						
						forces[i].Z = (((readData[4,i]-this.ad0)*(this.advolts) - this.voltsoffset[4])*this.voltsuser[4])*this.funits +
							(((readData[5,i]-this.ad0)*(this.advolts) - this.voltsoffset[5])*this.voltsuser[5])*this.funits +
							(((readData[6,i]-this.ad0)*(this.advolts) - this.voltsoffset[6])*this.voltsuser[6])*this.funits +
							(((readData[7,i]-this.ad0)*(this.advolts) - this.voltsoffset[7])*this.voltsuser[7])*this.funits;
						
						moments[i] = new Point3f();
						moments[i].X = (((readData[4,i]-this.ad0)*(this.advolts) - this.voltsoffset[4])*this.voltsuser[4])*this.funits*this.dunits +
							(((readData[5,i]-this.ad0)*(this.advolts) - this.voltsoffset[5])*this.voltsuser[5])*this.funits*this.dunits -
							(((readData[6,i]-this.ad0)*(this.advolts) - this.voltsoffset[6])*this.voltsuser[6])*this.funits*this.dunits -
							(((readData[7,i]-this.ad0)*(this.advolts) - this.voltsoffset[7])*this.voltsuser[7])*this.funits*this.dunits;
						
						moments[i].Y = (((readData[4,i]-this.ad0)*(this.advolts) - this.voltsoffset[4])*this.voltsuser[4])*this.funits*dunits +
							(((readData[5,i]-this.ad0)*(this.advolts) - this.voltsoffset[5])*this.voltsuser[5])*this.funits*this.dunits +
							(((readData[6,i]-this.ad0)*(this.advolts) - this.voltsoffset[6])*this.voltsuser[6])*this.funits*this.dunits +
							(((readData[7,i]-this.ad0)*(this.advolts) - this.voltsoffset[7])*this.voltsuser[7])*this.funits*this.dunits;
						
						moments[i].Z = (((readData[4,i]-this.ad0)*(this.advolts) - this.voltsoffset[4])*this.voltsuser[4])*this.funits*this.dunits +
							(((readData[5,i]-this.ad0)*(this.advolts) - this.voltsoffset[5])*this.voltsuser[5])*this.funits*this.dunits +
							(((readData[6,i]-this.ad0)*(this.advolts) - this.voltsoffset[6])*this.voltsuser[6])*this.funits*this.dunits +
							(((readData[7,i]-this.ad0)*(this.advolts) - this.voltsoffset[7])*this.voltsuser[7])*this.funits*this.dunits;
					}
				}
			} else {
				throw new Exception("Data record does not contain expected markers");
			}
			fs.Close();
		}
		#endregion
		
		#region Seek utility methods
		/// <summary>
		/// Takes a word index relative to offset and turns it into a byte position by doubling it.
		/// </summary>
		private void SeekFromBegin(FileStream fs, int word) {
			fs.Seek((this.offset+word)*2,SeekOrigin.Begin);
		}
		private void SeekFromCurrent(FileStream fs, int word) {
			fs.Seek((this.offset+word)*2, SeekOrigin.Current);
		}
		#endregion
	}
}
