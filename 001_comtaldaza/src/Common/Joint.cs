using System;


namespace com.taldaza.Common
{
	/// <summary>
	/// A body joint with per-camera motion data.
	/// </summary>
	//=================================================================================
	public class Joint
	{

		/// <summary>
		/// Get/Set the name of the joint.
		/// </summary>
		public string Name 
		{ 
			get { return _name; } 
			set 
			{ 
				SetName(value); 
			} 
		}
		

		/// <summary>
		/// Get/Set joint positions.  There is one coordinate per camera.
		/// </summary>
		public Point3f[] Positions
		{
			// Indexed by camera. Positions, Velocities and Accelerations are set independently,
			// and nothing here ties their lengths together.
			get { return _positions; }
			set { _positions = value; }
		}
		

		/// <summary>
		/// Get/Set joint velocities.  There is one velocity per camera.
		/// </summary>
		public Point3f[] Velocities
		{
			get { return _velocities; }
			set { _velocities = value; }
		}
		

		/// <summary>
		/// Get/Set joint accelerations.  There is one acceleration per camera.
		/// </summary>
		public Point3f[] Accelerations
		{
			get { return _accelerations; }
			set { _accelerations = value; }
		}
		

		/// <summary>
		/// Check if joint is on the left side of model.
		/// </summary>
		public bool IsLeft 
		{ 
			get { return _isLeft; } 
		}
	

		/// <summary>
		/// Check if joint is on the right side of model.
		/// </summary>
		public bool IsRight
		{ 
			get { return _isRight; } 
		}
	

		/// <summary>
		/// Get/Set visible flag.
		/// </summary>
		public bool Visible
		{
			get { return _visible; } 
			set { _visible = value; }
		}
	

		private string _name;
		private Point3f[] _positions;
		private Point3f[] _velocities;
		private Point3f[] _accelerations;
		private bool _isLeft;
		private bool _isRight;
		/// <summary>
		/// Joints start hidden until Visible is set.
		/// </summary>
		private bool _visible = false;


		/// <summary>
		/// Joint object constructor.
		/// </summary>
		public Joint()
		{
		}


		/// <summary>
		/// String representation of Joint object.
		/// </summary>
		/// <returns>Name of joint.</returns>
		public override string ToString()
		{
			// Null until Name is assigned.
			return Name;
		}

		/// <summary>
		/// Set name and also adjust sided flags.
		/// </summary>
		/// <param name="name">Name of the joint.</param>
		private void SetName(string name)
		{
			// Names starting with "R.EXT" return here, so this call leaves both side flags
			// unchanged.
			_name = name;

			// Do not adjust names of ext marker.
			if (_name.StartsWith("R.EXT"))
				return;

			// StartsWith here is case-sensitive, so "l.knee" sets neither flag.
			if (_name.StartsWith("L."))
				_isLeft = true;

			if (_name.StartsWith("R."))
				_isRight = true;
		}

	}
}
