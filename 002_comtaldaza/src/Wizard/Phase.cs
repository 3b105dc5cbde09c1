/*
 * A Phase spans two Events, Start and End, under an optional parent; the three Get overloads each
 * set a different subset of these, and each setter notifies only on a real change.
 */
using System.IO;
using System.Windows.Forms;

namespace com.taldaza.Wizard
{
	public class Phase : BusinessObject
	{
		private Event _start = null;
		private Event _end = null;
		
		public static Phase Get(BusinessObject parent)
		{
			Phase ph = new Phase();
			ph.Parent = parent;
			// Only a Kinematics parent gets default bounds: frame 0 and FrameCount - 1, e.g. 0 and
			// 99 for 100 frames; other parents leave Start and End null.
			if (parent is Kinematics)
			{
				Kinematics kin = (Kinematics)parent;
				ph.Start = Event.Create(kin, 0);
				ph.End = Event.Create(kin, kin.FrameCount - 1);
			}
			return ph;
		}

		public static Phase Get(Event start, Event end)
		{
			Phase ph = new Phase();
			ph.Start = start;
			ph.End = end;
			return ph;
		}

		public static Phase Get(BusinessObject parent, Event start, Event end)
		{
			Phase ph = new Phase();
			ph.Parent = parent;
			ph.Start = start;
			ph.End = end;
			return ph;
		}

		public Event Start
		{
			set
			{
				if (_start == value) return;
				_start = value;
				SetPropertyChanged(this, System.Reflection.MethodInfo.GetCurrentMethod());
			}
			get
			{
				return _start;
			}
		}

		public Event End
		{
			set
			{
				if (_end == value) return;
				_end = value;
				SetPropertyChanged(this, System.Reflection.MethodInfo.GetCurrentMethod());
			}
			get
			{
				return _end;
			}
		}
	}
}
