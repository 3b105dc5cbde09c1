/*
 * Keeps the settings for recording videos: base names for activity and calibration recordings, the
 * video and temporary folders, the two durations and the camera count. Each setter stores a new
 * value and raises a change notification through SetPropertyChanged, but does nothing when the
 * value is unchanged. LoadFromXml fills the properties from attributes of the object's XML
 * element, and SaveToXml writes them back under the same attribute names.
 */
using System;
using System.Windows.Forms;  
using System.Reflection;

using com.taldaza.Common;

namespace com.taldaza.Wizard
{
	public class VideoCapture : BusinessObject
	{
		#region Private Fields    
		private string _baseActivity = String.Empty;
		private string _baseCalibration = String.Empty;
		private string _pathVideos = String.Empty;
		/// <summary>
		/// Defaults to the system temporary folder from Path.GetTempPath until a setter or
		/// LoadFromXml replaces it.
		/// </summary>
		private string _pathTemporary = System.IO.Path.GetTempPath();
		/// <summary>
		/// Defaults for a new instance are an activity duration of 10, a calibration duration of 1
		/// and one camera.
		/// </summary>
		private float _durationActivity = 10;
		private float _durationCalibration = 1;
		private int _cameras = 1;
		#endregion
    
		#region Properties
		public string BaseNameActivity
		{
			get {return _baseActivity;}
			set
			{
				if(_baseActivity == value)
					return;
				_baseActivity = value;
				this.SetPropertyChanged(this,MethodInfo.GetCurrentMethod());
			}
		}
    
		public string BaseNameCalibration
		{
			get {return _baseCalibration;}
			set
			{
				if(_baseCalibration == value)
					return;
				_baseCalibration = value;
				this.SetPropertyChanged(this,MethodInfo.GetCurrentMethod());
			}
		}
    
		public string PathVideos
		{
			get {return _pathVideos;}
			set
			{
				if(_pathVideos == value)
					return;
				_pathVideos = value;
				this.SetPropertyChanged(this,MethodInfo.GetCurrentMethod());
			}
		}

		public string PathTemporary
		{
			get {return _pathTemporary;}
			set
			{
				if(_pathTemporary == value)
					return;
				_pathTemporary = value;
				this.SetPropertyChanged(this,MethodInfo.GetCurrentMethod());
			}
		}

		public float DurationActivity
		{
			get {return _durationActivity;}
			set
			{
				// Floats compare exactly, so setting 10 when the value is already 10.0f raises
				// nothing, while 10.0001f does raise a notification.
				if(_durationActivity == value)
					return;

				_durationActivity = value;
				this.SetPropertyChanged(this,MethodInfo.GetCurrentMethod());
			}
		}
    
		public float DurationCalibration
		{
			get {return _durationCalibration;}
			set
			{
				if(_durationCalibration == value)
					return;

				_durationCalibration = value;
				this.SetPropertyChanged(this,MethodInfo.GetCurrentMethod());
			}
		}
    
		public int Cameras
		{
			get {return _cameras;}
			set
			{
				if(_cameras == value)
					return;
        
				_cameras = value;
				this.SetPropertyChanged(this,MethodInfo.GetCurrentMethod());
			}
		}
    #endregion
    
		#region Static Methods
		///<summary>
		///Provides a static constructor that takes a parent parameter.
		///</summary>
		public static VideoCapture Get(BusinessObject parent)
		{
			// Does the same as the parent constructor, in factory form.
			return new VideoCapture(parent);
		}
		#endregion
    
		#region Constructors
		public VideoCapture()
		{
			InitializeVideoCapture();
		}

		public VideoCapture(BusinessObject parent) : base(parent)
		{
			InitializeVideoCapture();
		}

		///<summary>
		///Generic initialize method for all constructors.
		///</summary>
		private void InitializeVideoCapture()
		{
			// Both constructors call this, so every instance gets the same element name and
			// display name.
			_xmlElementName = "p:capture";
			_name = "Capture";
		}
		#endregion
    
		#region XMLSerializer Methods
		///<summary>
		///Loads the capture settings from XML.
		///</summary>
		protected override void LoadFromXml()
		{
			// Base state loads first. The values then go through the setters, so each one that
			// differs from the current value raises a change notification during the load.
			base.LoadFromXml ();
			this.BaseNameActivity = GetAttribute("base");
			this.BaseNameCalibration = GetAttribute("calbase");
			this.Cameras = Parser.ToInt32(GetAttribute("cameras"));
			this.DurationActivity = Parser.ToFloat(GetAttribute("duration"));
			this.DurationCalibration = Parser.ToFloat(GetAttribute("calduration"));
			this.PathVideos = GetAttribute("avipath");
			this.PathTemporary = GetAttribute("temppath");
		}

		///<summary>
		///Saves the capture settings to XML.
		///</summary>
		protected override void SaveToXml()
		{
			base.SaveToXml();
			// These attribute names match the ones read in LoadFromXml, so saving and then
			// reloading gives back each property.
			SetAttribute("base",BaseNameActivity);
			SetAttribute("calbase",BaseNameCalibration);
			SetAttribute("cameras",Cameras);
			SetAttribute("duration",DurationActivity);
			SetAttribute("calduration",DurationCalibration);
			SetAttribute("avipath",PathVideos);
			SetAttribute("temppath",PathTemporary);
		}
    #endregion
	}
}
