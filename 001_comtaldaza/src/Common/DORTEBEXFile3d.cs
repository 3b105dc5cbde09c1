/*
 * Loads a binary 3D motion file in one pass from the constructor. Header fields give the point and
 * frame counts and the axis ranges. The first data block fills raw positions and frame times, and
 * an optional trailing block fills positions, velocities and accelerations. Arrays are indexed by
 * point first, then by frame, and each GetPoint method returns one point's row. When the trailing
 * block is absent, Positions shares the raw arrays, and velocities and accelerations keep default
 * entries.
 */
using System.IO;
using System.Windows.Forms;

namespace com.taldaza.Common
{
	/// <summary>
	/// Description of DORTEBEXFile3d.
	/// </summary>
	public class DORTEBEXFile3d : DORTEBEXFile
	{
		#region member
		private float scalingFactor = 1f;
		private short _pointCount = 0;
		private short _frameCount = 0;
		private short _dimension = 3;
		private float _duration = float.NaN;
		private float _xMin = float.NaN;
		private float _xMax = float.NaN;
		private float _yMin = float.NaN;
		private float _yMax = float.NaN;
		private float _zMin = float.NaN;
		private float _zMax = float.NaN;
		private Point3f[][] _raw = null;
		private Point3f[][] _pos = null;
		private Point3f[][] _vel = null;
		private Point3f[][] _acc = null;
		private float[] _time = null;
		#endregion
		
		#region properties
		public short PointCount {
			get { return this._pointCount; }
		}
		public short FrameCount {
			get { return this._frameCount; }
		}
		public short Dimension {
			get
			{
				// Reports 2 when any axis has zero extent, for example when ZMin and ZMax are both
				// 0. Before loading, all bounds are NaN, which never compares equal, so the
				// default 3 is returned.
				if ((XMin == XMax) || (YMin == YMax) || (ZMin == ZMax)) {
					return 2;
				}
				return this._dimension; }
		}
		public float Duration {
			get { return this._duration; }
		}
		public float XMin {
			get { return this._xMin; }
		}
		public float XMax {
			get { return this._xMax; }
		}
		public float YMin {
			get { return this._yMin; }
		}
		public float YMax {
			get { return this._yMax; }
		}
		public float ZMin {
			get { return this._zMin; }
		}
		public float ZMax {
			get { return this._zMax; }
		}
		public Point3f[][] PositionsRaw {
			get { return this._raw; }
		}
		public Point3f[][] Positions {
			get { return this._pos; }
		}
		public Point3f[][] Velocities {
			get { return this._vel; }
		}
		public Point3f[][] Accelerations {
			get { return this._acc; }
		}
		public float[] Time {
			get { return this._time; }
		}
		#endregion
		
		#region constructors
		public DORTEBEXFile3d()
		{
		}
		public DORTEBEXFile3d(string filename) : base()
		{
			this._filename = filename;
			this.InitializeData(filename);
		}
		#endregion
		
		#region public methods
		
		public Point3f[] GetPointPositions(int pointindex)
		{
			return this.Positions[pointindex];
		}
		public Point3f[] GetPointVelocities(int pointindex)
		{
			return this.Velocities[pointindex];
		}
		public Point3f[] GetPointAccelerations(int pointindex)
		{
			return this.Accelerations[pointindex];
		}
		#endregion
		
		#region private methods
		private void InitializeData(string filename) {
			
			FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read);   // Create the reader for data.
			BinaryReader r = new BinaryReader(fs);       // attach a reader to stream
			
			// read macro record, offset = 4 words
			fs.Seek(8,SeekOrigin.Begin); //seek position of dimension in macroregion
			this._dimension = r.ReadInt16();//dimension macroregion
			r.ReadInt16();
			short[] f = new short[6];           // pause, unused, unused, unused, unused, dimension

			for (int i=0;i<6;i++) {
				f[i] = r.ReadInt16();
			}
            
			// frame region, offset= 12 words
			fs.Seek(24,SeekOrigin.Begin); //12 words * 2 bytes
			this._pointCount = r.ReadInt16();
			this._frameCount = r.ReadInt16();
			this._xMin = r.ReadSingle();
			this._xMax = r.ReadSingle();
			this._yMin = r.ReadSingle();
			this._yMax = r.ReadSingle();
			this._zMin = r.ReadSingle();
			this._zMax = r.ReadSingle();
			
			// read marker words
			short w1 = r.ReadInt16();
			short w2 = r.ReadInt16();
			int extendedHeaderWords=0;
			// Two -2 marker words after the ranges flag an extended header of 12 words per point
			// plus 4. For example, 10 points add 124 words, which moves the first frame from byte
			// 52 to byte 300.
			if (w1==-2 & w2==-2) { extendedHeaderWords=this._pointCount*12+4; }
			int byteoffset = 2*(26+extendedHeaderWords);
			
			// Each frame takes 4 bytes for the pause and time words, plus 18 bytes per point:
			// three coordinates, a residual float and a mask word. The long arithmetic keeps large
			// counts from overflowing, and negative counts are rejected before any array is sized.
			// For example, 10 points over 100 frames need 18400 bytes after the header.
			if (this._pointCount < 0 || this._frameCount < 0 ||
			    byteoffset + (long)this._frameCount * (4 + this._pointCount * 18L) > fs.Length) {
				fs.Close();
				throw new InvalidDataException("Point or frame count does not match the file length");
			}
			
			// setup multi-dimensional arrays first time;
			this._raw = new Point3f[this._pointCount][];
			this._pos = new Point3f[this._pointCount][];
			this._vel = new Point3f[this._pointCount][];
			this._acc = new Point3f[this._pointCount][];
			for(int p=0;p<this._pointCount;p++)
			{
				this._raw[p] = new Point3f[this._frameCount];
				this._pos[p] = new Point3f[this._frameCount];
				this._vel[p] = new Point3f[this._frameCount];
				this._acc[p] = new Point3f[this._frameCount];
			}
			// setup time-array
			this._time = new float[this._frameCount];
			
			
			fs.Seek(byteoffset,SeekOrigin.Begin);// set at first data record
				for(int i=0;i<this._frameCount;i++)
				{
					r.ReadInt16(); // pause word
					// Frame times are stored as 16-bit integers and divided by 1000, so 250
					// becomes 0.25.
					this._time[i] = r.ReadInt16()/1000f;
					for (int p=0;p<this._pointCount;p++) 
					{
						this._raw[p][i] = new Point3f(r.ReadSingle() * this.scalingFactor, r.ReadSingle() * this.scalingFactor, r.ReadSingle() * this.scalingFactor);
						// residual and camera mask: unused at the moment
						r.ReadSingle();
						r.ReadInt16();
					}
				}
				
			// read extended fileformat content if present
			byteoffset = 2*(30 + this._frameCount*(2+this._pointCount*9) + this._pointCount*6 + extendedHeaderWords);
			// The position just computed lies 4 words plus 6 words per point past the end of the
			// raw block. The trailing block counts as present only when more than 24 bytes lie
			// beyond it, and its frame times replace those read before.
			bool is2009FileFormat = (fs.Length > byteoffset+24);
			if (is2009FileFormat) {
				fs.Seek(byteoffset,SeekOrigin.Begin);
				for(int i=0;i<this._frameCount;i++)
				{
					r.ReadInt16(); // pause word
					this._time[i] = r.ReadInt16()/1000f;
					for (int p=0;p<this._pointCount;p++) 
					{
						this._pos[p][i] = new Point3f(r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
						this._vel[p][i] = new Point3f(r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
						this._acc[p][i] = new Point3f(r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
					}
				}
			} else {
				// Both fields now refer to the same arrays, so a change made through Positions
				// also shows in PositionsRaw.
				this._pos = this._raw;
			}
			fs.Close(); 
			// Needs at least one frame; with a frame count of 0, the index -1 throws.
			this._duration = this._time[this._frameCount-1] - this._time[0];
		}
		#endregion
		
	}
}
