/*
 * Links two joints, kept both as byte numbers and as Joint references, and holds three float
 * values and a visibility flag. Setting Name or Label goes through SetName. SetName marks the
 * segment as left or right from an "L." or "R." prefix, but skips names that start with "R.EXT".
 */
using System;

namespace com.taldaza.Common
{
	/// <summary>
	/// Summary description for Segment.
	/// </summary>
	public class Segment
	{
		private string _name;
		private byte _jointNr1, _jointNr2;
		/// <summary>
		/// Definition reads both of these, so both must be set before it is used.
		/// </summary>
		private Joint _joint1, _joint2;
		private float _xmass = 0;
		private float _cgfrac = 0;
		private float _xmom = 0;
		private bool _isLeft, _isRight;
		private bool _visible = false;
		
		public Segment()
		{
		}

		/// <summary>
		/// Label and Name read and write the same stored name.
		/// </summary>
		public string Label
		{
			get { return _name; }
			set { SetName(value); }
		}

		public string Name
		{
			get { return _name; }
			set { SetName(value); }
		}

		public byte JointNr1
		{
			get { return _jointNr1; }
			set { _jointNr1 = value; }
		}

		public byte JointNr2
		{
			get { return _jointNr2; }
			set { _jointNr2 = value; }
		}

		public Joint Joint1
		{
			get { return _joint1; }
			set { _joint1 = value; }
		}

		public Joint Joint2
		{
			get { return _joint2; }
			set { _joint2 = value; }
		}

		public float Xmass
		{
			get { return _xmass; }
			set { _xmass = value; }
		}

		public float Cgfrac
		{
			get { return _cgfrac; }
			set { _cgfrac = value; }
		}
	
		public float Xmom
		{
			get { return _xmom; }
			set { _xmom = value; }
		}

		/// <summary>
		/// For joints named "A" and "B" this returns "A - B".
		/// </summary>
		public string Definition
		{
			get { return _joint1.Name + " - " + _joint2.Name; }
		}
		
		public bool IsLeft
		{ get
			{
				return _isLeft;
			}
		}
		
		public bool IsRight
		{ get
			{
				return _isRight;
			}
		}
		
		public bool Visible
		{ 
			get
			{
				return _visible;
			}
			set
			{
				_visible = value;
			}
		}
		
		/// <summary>
		/// Override of base
		/// </summary>
		/// <returns>The segment name</returns>
		public override string ToString()
		{
			return this.Name;
		}

		/// <summary>
		/// The side flags are only ever set to true here, so a later rename does not clear a flag
		/// set by an earlier name. For example, "R.KNEE" sets IsRight, while "R.EXT.KNEE" sets
		/// neither flag. A null name throws.
		/// </summary>
		private void SetName(string name)
		{
			_name = name;

			// try to autodetect side
			if (!_name.StartsWith("R.EXT"))
			{
				if (_name.StartsWith("L.")) _isLeft = true;
				if (_name.StartsWith("R.")) _isRight = true;
			}
		}
	}
}
