/*
 * Abstract base for points that carry a status, which stays Normal until changed; IsMissing
 * reports whether that status is Missing.
 */
namespace com.taldaza.Common
{
	/// <summary>
	/// Summary description for BasePoint.
	/// </summary>
	public abstract class BasePoint
	{
		public PointStatus Status
		{
			get {return _status;}
			set {_status = value;}
		}

		public bool IsMissing
		{
			get {return _status == PointStatus.Missing;}
			set {_status    = PointStatus.Missing;}
		}
		
		private PointStatus _status = PointStatus.Normal;

		public BasePoint()
		{
		}
	}
}
