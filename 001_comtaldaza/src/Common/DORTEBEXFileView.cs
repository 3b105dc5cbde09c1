using System;
using System.IO;
using System.Drawing;

namespace com.taldaza.Common
{
	/// <summary>
	/// A singleton file containing cameraview data (digitized points)
	/// </summary>
	public class DORTEBEXFileView : DORTEBEXFile
	{
		#region Constants

		/// <summary>
		/// Raw coordinates are 16-bit values in a 9000 by 9000 digitizer space; dividing maps them
		/// to 0..1, e.g. 4500 becomes 0.5.
		/// </summary>
		private const int DIGITIZERWIDTH = 9000;
		private const int DIGITIZERHEIGHT = 9000;

		#endregion

        #region Regular Properties
		private string _videofile = String.Empty;
		private int _pointcount = 0;
		private int _framecount = 0;
		private Point2f[][] _points;
		private Point2f[] _controlPoints = new Point2f[30];
		private int _widthvideo = 720;
		private int _heightvideo = 480;
		private DLT _dlt;
		private DORTEBEXFileCf _cf;
		private byte _revision;
		private int _offset;
		private short _marker1;
		private short _marker2;

		/// <summary>
		/// Gets the video filename specified in this file
		/// </summary>
		public string VideoFile
		{ 
			get { return _videofile; }
		}

		/// <summary>
		/// Gets the tracked points count
		/// </summary>
		public int PointCount
		{ 
			get{ return _pointcount; }
			set{ _pointcount = value; }
		}

		/// <summary>
		/// Gets the frame count for all of the tracked points
		/// (note that the number of frames may be different
		/// for another view)
		/// </summary>
		public int FrameCount
		{ 
			get{ return _framecount; }
			set{ _framecount = value; }
		}

		/// <summary>
		/// Returns all 30 control points (regardless
		/// whether they have been digitized). If one 
		/// of them is not digitized, it will have the
		/// missing value
		/// </summary>
		public Point2f[] ControlPoints
		{
			get { return _controlPoints; }
		}

		/// <summary>
		/// Gets an array of tracked points on this view, and corresponds
		/// to the existing points, frames and views on 'DORTEBEXObject'.
		/// Some tracked point data will be missing
		/// </summary>
		public Point2f[][] Points
		{
			get { return _points;}
		}

		/// <summary>
		/// The DLT object of this view
		/// </summary>
		public DLT DLT
		{
			get { return this._dlt; }
		}		

		/// <summary>
		/// Determines the camera position based on DLT derived camera positions
		/// </summary>
		public Point3f CameraPosition
		{
			get
			{
				if(_dlt != null)
					return _dlt.CameraPosition;
				else
					return null;
			}
		}

		#endregion

		#region Computed Properties
		/// <summary>
		/// Returns the number of non-missing/non-deleted 
		/// points in the 30 control points
		/// </summary>
		public int ControlPointCount
		{
			get
			{
				int x=0;
				// Every one of the 30 slots is filled after loading, so only the IsMissing flag
				// decides the count.
				for(int i=0; i<ControlPoints.Length;i++)
					if(!ControlPoints[i].IsMissing) x++;
				return x;
			}
		}
		#endregion

        #region Constructors & Destructors
		public DORTEBEXFileView(string filename, DORTEBEXFileCf cf)
		{
			InitializeData(filename, cf);
			// The DLT is built after loading because it pairs the 3D control points of cf with the
			// 2D control points just read.
			_dlt = new DLT(cf.ControlPoints, this.ControlPoints);
		}
		#endregion

        #region Methods

		/// <summary>
		/// Returns the projections of a point in 3D space 
		/// on the 2D space of the camera view
		/// </summary>
		/// <param name="p">The point in 3D space to project</param>
		/// <returns>The projection of the point in 2D space,
		/// in Cartesian coordinates</returns>
		public Point2f GetProjection(Point3f p)
		{
			if (DLT == null) throw new ApplicationException("DLT not properly initialized");
			return DLT.GetProjection(p);
		}

		/// <summary>
		/// Converts world point coordinates into screen view
		/// coordinates given a screen size to represent world
		/// coordinates
		/// </summary>
		/// <param name="points">World point coordinates</param>
		/// <param name="size">Screen size</param>
		public PointF[] GetProjections(Point3f[] points, Size size)
		{
			if (points == null) throw new ApplicationException("Points not available");
			PointF[] screenpoints = new PointF[points.Length];
			for(int i = 0; i < points.Length; i++)
				screenpoints[i] = this.GetProjection(points[i]).ToScreenUnits(size);
			return screenpoints;
		}

		/// <summary>
		/// Converts the 30 digitized control points into screen
		/// view coordinates given a screen size
		/// </summary>
		/// <param name="size">Screen size</param>
		public PointF[] GetControlPointsDigitizedCoordinates(Size size)
		{
			PointF[] screenpoints = new PointF[ControlPoints.Length];
			for(int i = 0; i < ControlPoints.Length; i++)
				screenpoints[i] = ControlPoints[i].ToScreenUnits(size);
			return screenpoints;
		}

		/// <summary>
		/// Converts the digitized coordinates of a tracked point
		/// (all frames) into screen view coordinates given a screen size
		/// </summary>
		/// <param name="pointindex">Index of the tracked point</param>
		/// <param name="size">Screen size</param>
		public PointF[] GetPointDigitizedCoordinates(int pointindex, Size size)
		{
			// pointindex is valid from 0 to PointCount - 2, because one fewer tracked point than
			// PointCount is loaded.
			PointF[] screenpoints = new PointF[FrameCount];
			for(int f = 0; f < FrameCount; f++)
				screenpoints[f] = Points[pointindex][f].ToScreenUnits(size);
			return screenpoints;
		}

		public override string ToString()
		{
			return _filename;
		}

		#endregion

		#region Internal Methods

		private void InitializeData(string filename, DORTEBEXFileCf cf)
		{
            _filename = filename;
			_cf = cf;
			_pointcount = cf.PointCount;

			FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
			BinaryReader reader = new BinaryReader(fs);
			char[] tempchar = new char[16];
		
			// Start reading file (no need to proceed if we know it's bad)
			
			tempchar = reader.ReadChars(16);
			string version = new string(tempchar).Trim();
			_revision = reader.ReadByte();
			
			// Byte 90 starts 30 control point records of three Int16 values (status, x, y), 6
			// bytes each.
			fs.Seek(90,0);
			for (int i=0; i < 30;i++)
			{
				short status = reader.ReadInt16();
				short x = reader.ReadInt16();
				short y = reader.ReadInt16();
				_controlPoints[i] = new Point2f((float)x / DIGITIZERWIDTH, (float)y / DIGITIZERHEIGHT);

				// A point at exactly (0,0) is taken as missing, and its stored status is not
				// applied.
				if (x == 0 && y == 0)
				{
					_controlPoints[i].IsMissing = true;
				}
				else
				{
					_controlPoints[i].Status = (PointStatus)status;
				}
			}

			_offset = 420;
			// _offset counts Int16 words, so word 420 is byte 840; the two markers sit at bytes
			// 840 and 842.
			fs.Seek(_offset*2,0);
			_marker1 = reader.ReadInt16();
			_marker2 = reader.ReadInt16();

			if (CheckRev320())
			{
				// In the newer layout, width and height sit at byte 846, followed by a 50-char
				// video name. Sizes of zero or less keep the 720 by 480 defaults, and frame data
				// then starts at word 470 (byte 940).
				fs.Seek(846,0);
				short widthvid = reader.ReadInt16();
				if (widthvid > 0) _widthvideo = widthvid;

				short heightvid = reader.ReadInt16();
				if (heightvid > 0) _heightvideo = heightvid;

				tempchar = new char[50];
				tempchar = reader.ReadChars(50);
				_videofile = new string(tempchar);
				_videofile = _videofile.Replace("\0", String.Empty);
				_videofile = _videofile.Trim();

				_offset = 470;
			}
			
			// A first pass counts frames up to the -99,-99 terminator; the stream is then rewound
			// to read them.
			GetActualFrameCount(fs, reader);
			fs.Seek(_offset*2, 0);
			// PointCount - 1 points are stored per frame; a PointCount of 0 gives a size of -1 and
			// throws.
			_points = new Point2f[PointCount-1][];
			for (int i=0; i < PointCount - 1; i++)
			{
				_points[i] = new Point2f[FrameCount];
			}
			
			for (int f =0; f < FrameCount; f++)
			{
				// Each frame starts with two Int16 values, and -99,-99 ends the data. The newer
				// layout then adds time, frame number and magnification, which are read only to
				// skip past them.
				short trkstat = reader.ReadInt16();
				short x = reader.ReadInt16();
				if (trkstat == -99 && x == -99)
				{
					break;
				}

				if (CheckRev320())
				{
					short time = reader.ReadInt16();
					short frnum = reader.ReadInt16();
					short magnify = reader.ReadInt16();
				}

				for (int p = 0; p < PointCount-1; p++)
				{
					short status = reader.ReadInt16();
					short x1 = reader.ReadInt16();
					short y1 = reader.ReadInt16();
					
					_points[p][f] = new Point2f((float)x1/DIGITIZERWIDTH , (float)y1/DIGITIZERHEIGHT);
					if (x1 == 0 && y1 == 0)
					{
						_points[p][f].IsMissing = true;
					}
					else
					{
						_points[p][f].Status =(PointStatus)status; 
					}
				}
			}
		
			fs.Close();
		}
		
		private bool CheckRev320()
		{
			// The revision byte must be 32 or above and both markers must be -3.
			// GetActualFrameCount repeats this test inline, so the two must stay the same.
			return _revision >= 32 && _marker1 == -3 && _marker2 == -3;
		}

		private void GetActualFrameCount(FileStream fs, BinaryReader r)
		{
			short a=0, b=0;
			_framecount = 0;
			
			fs.Seek(_offset*2,0);
			// The loop ends through the return on -99,-99; a stream that ends without that
			// terminator makes ReadInt16 throw.
			while (a != -99 && b != -99)
			{
				a = r.ReadInt16();
				b = r.ReadInt16();
				if (a == -99 && b == -99)
					return;
				_framecount++;

				// Rev 320 and above has 3 extra values before each frame
				if (_revision >= 32 && _marker1 == -3 && _marker2 == -3)
				{
					r.ReadInt16(); r.ReadInt16(); r.ReadInt16();
				}

				// Read each 3-value point
				for (int i = 0; i < PointCount-1; i++)
				{
					r.ReadInt16(); r.ReadInt16(); r.ReadInt16();
				}

			}
		}
		#endregion
	}
}
