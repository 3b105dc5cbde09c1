// Stand-in for the Internet Explorer WebBrowser ActiveX control (AxSHDocVw.AxWebBrowser, its BeforeNavigate2 event
// and the SHDocVw command enums) as 002_comtaldaza/src/Wizard/Controls/WebBrowser.cs uses it. Plain: a Control (not
// an AxHost, Mono has no ActiveX) that shows the address it is sent to as text, raises BeforeNavigate2, keeps a
// history for GoBack, accepts the designer's OcxState, and prints and zooms nothing.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace SHDocVw
{
	public enum OLECMDID { OLECMDID_PRINT = 6, OLECMDID_PRINTPREVIEW = 7, OLECMDID_ZOOM = 19 }
	public enum OLECMDEXECOPT { OLECMDEXECOPT_PROMPTUSER = 1, OLECMDEXECOPT_DONTPROMPTUSER = 2 }
}

namespace AxSHDocVw
{
	public class DWebBrowserEvents2_BeforeNavigate2Event
	{
		public object uRL;

		public DWebBrowserEvents2_BeforeNavigate2Event(object uRL)
		{
			this.uRL = uRL;
		}
	}

	public delegate void DWebBrowserEvents2_BeforeNavigate2EventHandler(object sender, DWebBrowserEvents2_BeforeNavigate2Event e);

	public class AxWebBrowser : Control, ISupportInitialize
	{
		private Label _address = new Label();
		private List<string> _history = new List<string>();

		public event DWebBrowserEvents2_BeforeNavigate2EventHandler BeforeNavigate2;
		/// <summary>
		/// The designer's saved control state; kept, not used.
		/// </summary>
		public AxHost.State OcxState;

		public AxWebBrowser()
		{
			_address.Dock = DockStyle.Fill;
			Controls.Add(_address);
		}

		/// <summary>
		/// Raises BeforeNavigate2 and shows the address.
		/// </summary>
		public void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
		{
			_history.Add(URL);
			ShowAddress(URL);
		}

		public void ExecWB(SHDocVw.OLECMDID cmdID, SHDocVw.OLECMDEXECOPT cmdexecopt, ref object pvaIn, ref object pvaOut)
		{
		}

		/// <summary>
		/// Shows the previous address; throws when there is none.
		/// </summary>
		public void GoBack()
		{
			if (_history.Count < 2)
				throw new InvalidOperationException("There is no previous page.");
			_history.RemoveAt(_history.Count - 1);
			ShowAddress(_history[_history.Count - 1]);
		}

		private void ShowAddress(string url)
		{
			if (BeforeNavigate2 != null)
				BeforeNavigate2(this, new DWebBrowserEvents2_BeforeNavigate2Event(url));
			_address.Text = url;
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
