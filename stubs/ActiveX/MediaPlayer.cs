// Stand-in for the Windows Media Player ActiveX control (AxWMPLib.AxWindowsMediaPlayer) as
// 002_comtaldaza/src/Wizard/Controls/MediaPlayer.cs uses it. Plain: a blank Control (not an AxHost, Mono has no
// ActiveX) that keeps its URL, position and settings, accepts the designer's OcxState, and plays nothing.
using System.ComponentModel;
using System.Windows.Forms;

namespace AxWMPLib
{
	/// <summary>
	/// The player's transport controls; the position is kept, nothing plays.
	/// </summary>
	public class WMPControls
	{
		public double currentPosition;

		public void play()
		{
		}

		public void pause()
		{
		}

		public void stop()
		{
			currentPosition = 0;
		}
	}

	public class AxWindowsMediaPlayer : Control, ISupportInitialize
	{
		public WMPControls Ctlcontrols = new WMPControls();
		public string URL;
		public bool stretchToFit;
		/// <summary>
		/// The designer's saved control state; kept, not used.
		/// </summary>
		public AxHost.State OcxState;

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
