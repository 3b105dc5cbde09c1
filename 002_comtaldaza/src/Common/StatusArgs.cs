/*
 * Event data for progress reports: a message, a progress fraction and a processing state, which
 * default to a generic processing text, zero and running. The constructors assign through the
 * property setters, so the progress clamp applies to them as well.
 */
using System;

namespace com.taldaza.Common
{
	public class StatusArgs : EventArgs
	{
		private string _message = @"Processing...";
		public string Message
		{
			get 
			{ 
				return _message;
			}
			set 
			{
				_message = value;
			}
		}

		private float _progress = 0f;
		public float Progress
		{
			get 
			{ 
				return _progress;
			}
			set 
			{
				// Values are clamped to the range 0 to 1, so 1.5 stores 1 and -0.2 stores 0.
				_progress = Math.Max(0F, Math.Min(value,1F));
			}
		}

		private ProcessingState _state = ProcessingState.Running;
		public ProcessingState State
		{
			get 
			{ 
				return _state;
			}
			set 
			{
				_state = value;
			}
		}

		public StatusArgs()
		{
		}

		public StatusArgs(string message)
		{
			Message = message;
		}

		public StatusArgs(string message, float progress)
		{
			Message = message;
			Progress = progress;
		}

		public StatusArgs(string message, float progress, ProcessingState state)
		{
			Message = message;
			Progress = progress;
			State = state;
		}
	}
}
