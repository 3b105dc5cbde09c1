/*
 * Event data that carries one PlayState value, which can be set after construction; ToString
 * returns that value's text, so logging the args shows the state.
 */
using System;

namespace com.taldaza.Common
{
	public class PlayStateEventArgs : EventArgs
	{
		private PlayState _playstate;
		public PlayState PlayState
		{
			get
			{
				return _playstate;
			}
			set
			{
				_playstate = value;
			}
		}
		public PlayStateEventArgs()
		{
		}
		public PlayStateEventArgs(PlayState playstate)
		{
			_playstate = playstate;
		}
		public override string ToString()
		{
			return _playstate.ToString();
		}
	}
}
