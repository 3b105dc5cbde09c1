/*
 * Reads a binary configuration file holding a unit code, a title, control points, point names and
 * segments, all at fixed byte offsets read in one pass from the constructor. Point names become
 * Joint objects and segment records become Segment objects, and the lookup methods find them by
 * name.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace com.taldaza.Common
{
	/// <summary>
	/// Description of FileCF.
	/// </summary>
	public class DORTEBEXFileCf : DORTEBEXFile
	{
		#region Member(s)
		/// <summary>
		/// These offsets are in bytes from the start of the file; the name lengths are in
		/// characters.
		/// </summary>
		private static int OFFSET_POINTCOUNT        = 12;
		private static int OFFSET_CONTROLPOINTS     = 176;
		private static int OFFSET_POINTNAMES        = 542;
		private static int OFFSET_SEGMENTNAMES      = 1554;
		private static int LENGTH_POINTNAMES        = 10;
		private static int LENGTH_SEGMENTNAMES      = 10;

		private string _title = String.Empty;
		private float _scalingFactor = 1;
		private short _pointCount = 0;				// totaal aantal punten incl. control points
		private short _controlPointCount = 0;		// aantal control points (soms 0) zie LABL sect
		private short _segmentCount = 0; 			// aantal segmenten
		private Point3f[] _controlPoints = null;	// dim(xyz,aantal cp)
		private Segment[] _segments = null;			// dim(aantal segmenten
		private Joint[] _joints = null;				// dim(aantal joints)
		private string _unitName = "";				// naam eenheid
		#endregion
		
		#region properties
		public string Title {
			get { return this._title;}
		}
		public float ScalingFactor {
			get { return this._scalingFactor;}
		}
		public short PointCount {
			get { return this._pointCount;}
		} // dus points[i]
		public short ControlPointCount {
			get { return this._controlPointCount;}
		}
		public short SegmentCount {
			get { return this._segmentCount;}
		}
		public Point3f[] ControlPoints {
			get { return this._controlPoints;}
		}
		public Joint[] Joints {
			get { return this._joints;}
		}
		public Segment[] Segments {
			get { return this._segments;}
		}
		public string Unit {
			get { return this._unitName; }
		}
		#endregion
		
		#region constructors
		public DORTEBEXFileCf() : base()
		{
		}
		public DORTEBEXFileCf(string filename) : base()
		{
			this._filename = filename;
			this.InitializeData(filename);
		}
		#endregion
		
		#region private methods
		private void InitializeData(string filename) {
			
			FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read);   // Create the reader for data.
			BinaryReader r = new BinaryReader(fs);                      // attach a reader to stream

			// read unit from environment
			this.SetUnit(r.ReadInt16());
			
			// The first word, already consumed, was the unit code for SetUnit; the point count
			// follows at byte 12.
			fs.Seek(OFFSET_POINTCOUNT,SeekOrigin.Begin);
			this._pointCount = r.ReadInt16();
			// The stored count is one less than the number of named points, so a stored 9 gives 10
			// joints.
			this._pointCount = (short) (1 + this._pointCount);
			this._controlPointCount = r.ReadInt16();
			
			char[] t = new char[78];
			t = r.ReadChars(78);
			this._title = new string(t);
			// Nulls are removed first because Trim only strips whitespace.
			this._title = this._title.Replace("\0",string.Empty);	// 0x20 Spations -> Null characters in file
			this._title = this._title.Trim();
			
			// Read the control_points
			this._controlPoints = new Point3f[this._controlPointCount];
			fs.Seek(OFFSET_CONTROLPOINTS,SeekOrigin.Begin);
			// Each control point is four words: a digit count d and integers x, y and z, each
			// divided by 10^d. A d outside 0 to 4 uses a divisor of 1, so d = 2 with x = 1234
			// gives 12.34.
			int[] dg = new int[]{1,10,100,1000,10000};
			for (int i=0;i<this._controlPointCount;i++) {
				short d = r.ReadInt16();
				short x = r.ReadInt16();
				short y = r.ReadInt16();
				short z = r.ReadInt16();
				float g = (d>=0 & d<=4) ? (float)dg[d] : (float)dg[0];
				this._controlPoints[i] = new Point3f(x/g,y/g,z/g);
			}
			// Read the point names
			this._joints = new Joint[this._pointCount];
			fs.Seek(OFFSET_POINTNAMES,SeekOrigin.Begin);
			// Names are read back to back, 10 characters each, one per point, including the extra
			// one counted above.
			for (int i=0; i<this._pointCount;i++) {
				char[] n = new char[LENGTH_POINTNAMES];
				n = r.ReadChars(LENGTH_POINTNAMES);
				this._joints[i] = new Joint();
				this._joints[i].Name = new string(n).Trim();
			}
			
			// Read the segments
			fs.Seek(1150,SeekOrigin.Begin);
			// The segment count sits at byte 1150, and the records start at byte 1554. Each record
			// is a 10-character label, two joint-number bytes and three floats.
			this._segmentCount = r.ReadInt16();
			this._segments = new Segment[this._segmentCount];
			fs.Seek(OFFSET_SEGMENTNAMES,SeekOrigin.Begin);
			for (int i=0;i<this._segmentCount;i++) {
				this._segments[i] = new Segment();
				char[] n = new char[LENGTH_POINTNAMES];
				n = r.ReadChars(LENGTH_SEGMENTNAMES);
				this._segments[i].Label = new string(n).Trim();
				// Joint numbers are single bytes, so they range from 0 to 255.
				this._segments[i].JointNr1 = r.ReadByte();
				this._segments[i].JointNr2 = r.ReadByte();
				this._segments[i].Xmass = r.ReadSingle();
				this._segments[i].Cgfrac = r.ReadSingle();
				this._segments[i].Xmom = r.ReadSingle();
			}
			fs.Close(); 
		}
		#endregion
		
		#region public methods
		public int GetPointIndex(string pointname) {
			int idx = -1;
			for (int i=0;i<this.PointCount;i++) {
				// Matches ignoring case and surrounding spaces; the last match wins, and -1 means
				// no match.
				if (this._joints[i].Name.ToLower().Trim().Equals(pointname.ToLower().Trim())) {
					idx = i;
				}
			}
			return idx;
		}
		public bool PointExists(string pointname) {
			return this.GetPointIndex(pointname) >= 0;
		}
		public bool SegmentExists(string segmentname) {
			return this.GetSegmentIndex(segmentname) >= 0;
		}
		/// <summary>
		/// Uses the same matching rules as GetPointIndex, applied to segment labels.
		/// </summary>
		public int GetSegmentIndex(string segmentname) {
			int idx = -1;
			for (int i=0;i<this.SegmentCount;i++) {
				if (this._segments[i].Label.ToLower().Trim().Equals(segmentname.ToLower().Trim())) {
					idx = i;
				}
			}
			return idx;
		}
		/// <summary>
		/// Codes 1 to 7 set the factor and the name; any other code keeps factor 1 and an empty
		/// name.
		/// </summary>
		private void SetUnit(short unit) {
			switch (unit) {
				case 1: this._scalingFactor = 0.001f;
					this._unitName = "mm";
					break;
				case 2: this._scalingFactor = 0.01f;
					this._unitName = "cm";
					break;
				case 3: this._scalingFactor = 1f;
					this._unitName = "m";
					break;
				case 4: this._scalingFactor = 1000f;
					this._unitName = "km";
					break;
				case 5: this._scalingFactor = 0.0254f;
					this._unitName = "in";
					break;
				case 6: this._scalingFactor = 0.3048f;
					this._unitName = "ft";
					break;
				case 7: this._scalingFactor = 1609.344f;
					this._unitName = "mi";
					break;
			}
		}
		#endregion
	}
}
