/*
 * Runs strobe generation off the UI thread and shows either the resulting bitmap or the error.
 * Process works as a toggle: from Idle it writes the settings into the shared VideoProcessor, sets
 * Running and starts ProcessSlow asynchronously; from Running it only sets Canceled. While the job
 * runs, progress events update the bar and label and pass _state back to the processor through the
 * event args. The completion callback moves to the UI thread, shows the image only if the state is
 * still Running, shows the exception on failure, and always returns to Idle.
 */
using com.taldaza.Common;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

namespace com.taldaza.Wizard.Controls
{
    public class EditStrobeSimple : BaseControl
	{
		public string FileName
		{
			get
			{
				return _filename;
			}
			set
			{
				// Assigning the current value returns early; otherwise the value is stored.
				if(_filename == value)
				{
					return;
				}
				_filename = value;
			}
		}
		private string _filename = String.Empty;

        public EventCollection EventCollection
        {
            get
            {
                return _eventcollection;
            }
            set
            {
                // Null is ignored, so the previous collection stays in place.
                if (value == null)
                {
                    return;
                }
                _eventcollection = value;
            }
        }
        private EventCollection _eventcollection = null;

		public Bitmap Bitmap
		{
			get
			{
				return _bitmap;
			}
			set
			{
				_bitmap = value;
			}
		}
		private Bitmap _bitmap = null;

		private ErrorViewer					_errorviewer;
		/// <summary>
		/// Read and written on the UI thread; it chooses what Process does and whether a finished
		/// result is displayed.
		/// </summary>
		private ProcessingState				_state = ProcessingState.Idle;

        private System.Windows.Forms.ProgressBar progressbar;
        private Button              cmdProcess;
		private Label				lblStatus;
		private Button              cmdMore;
		private GroupBox			grpAdvancedOptions;
		private GroupBox			grpOptions;
		private GroupBox			grpOutput;
		private PictureViewer		pictureviewer;
		private EditStrobeControls	editStrobeControls;
	    private System.ComponentModel.IContainer components = null;

		public EditStrobeSimple()
		{
			InitializeComponent();
			InitializeControls();
		}

        private void InitializeControls()
        {
			// This is the processor created in the EditStrobeControls constructor, and ProcessSlow
			// uses that same instance.
			editStrobeControls.VideoProcessor.StatusChanged	+= new StatusChangedEventHandler(OnStatusChanged);

			_errorviewer = new ErrorViewer();
			_errorviewer.Dock	= DockStyle.Top;
			_errorviewer.Visible = false;
			// Starts hidden at the top of the output group and is shown in place of the picture
			// when processing throws.
			grpOutput.Controls.Add(_errorviewer);
		}

		private void ProcessSlow()
		{
			// Runs on the worker thread; the settings were read from the controls on the UI
			// thread before it started.
			VideoProcessor vp = editStrobeControls.VideoProcessor;
			vp.FileName			= FileName;
			vp.EventCollection	= EventCollection;
			Bitmap				= vp.CreateStrobeV2();
		}

		public void Process()
		{
			switch(_state)
			{
				case ProcessingState.Idle:
					SetState(ProcessingState.Running);
					editStrobeControls.SaveValuesToBo();
					DelegateGeneral d = new DelegateGeneral(ProcessSlow);
					// The delegate is passed as the async state so the callback can call EndInvoke
					// on it.
					d.BeginInvoke(new AsyncCallback(this.ProcessFinishedCallback), d);
					break;
				case ProcessingState.Running:
					// Only changes state; the running job sees Canceled through the State
					// written back in OnStatusChanged.
					SetState(ProcessingState.Canceled);
					break;
			}
		}
		
		private void ProcessFinishedCallback(IAsyncResult iar)
		{
			if(this.InvokeRequired)
			{
				// From the worker thread the callback re-posts itself to the UI thread with the
				// same result, and EndInvoke blocks the worker until that run finishes.
				IAsyncResult ar = 
                    this.BeginInvoke(new AsyncCallback(ProcessFinishedCallback), 
                    new object[] { iar }); 
				EndInvoke(ar);
				return;
			}	

			try
			{	
				DelegateGeneral d	= (DelegateGeneral)iar.AsyncState;
				// EndInvoke rethrows any exception from ProcessSlow, which sends it to the catch
				// block below.
				d.EndInvoke(iar);
				
				// After a cancel the state is Canceled, so the bitmap is stored but not displayed.
				if(_state==ProcessingState.Running)
				{
					_errorviewer.Visible = false;
					pictureviewer.Visible = true;
					pictureviewer.Image	= Bitmap;
					pictureviewer.Refresh();
				}
			}
			catch(Exception ex)
			{
				pictureviewer.Visible = false;
				_errorviewer.Exception	= ex;
				_errorviewer.Visible = true;
			}
			finally
			{
				// Runs on success, cancel and failure, so the button and groups always come back
				// enabled.
				SetState(ProcessingState.Idle);
			}
		}

		private void SetState(ProcessingState state)
		{
			_state				= state;
			// Running gives the AppStarting cursor, "Cancel" and disabled groups; Canceled keeps
			// "Cancel" but disables the button so it cannot be pressed twice; Idle restores
			// everything.
			this.Cursor			= _state==ProcessingState.Running ? Cursors.AppStarting		: Cursors.Default;
			cmdProcess.Text 	= _state==ProcessingState.Idle ? "Process"			: "Cancel";
            cmdProcess.Enabled  = (_state!=ProcessingState.Canceled);
   			grpOutput.Enabled	= _state==ProcessingState.Idle;
  			grpAdvancedOptions.Enabled	= _state==ProcessingState.Idle;
		}

		private void OnStatusChanged(object sender, StatusArgs e)
		{
			if(this.InvokeRequired)
			{
				StatusChangedEventHandler d = new StatusChangedEventHandler(OnStatusChanged);
				// Invoke is synchronous, so e.State is written before the processor continues.
				this.Invoke(d, new object[] { sender, e });
				return;
			}	
			// Progress is taken as a fraction of Maximum: with Maximum 100, a progress of 0.25
			// sets the bar to 25.
			progressbar.Value	= (int)(progressbar.Maximum * e.Progress);
			lblStatus.Text		= e.Message+"...";
			e.State				= _state;

		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.lblStatus = new Label();
            this.cmdProcess = new Button();
            this.progressbar = new System.Windows.Forms.ProgressBar();
            this.cmdMore = new Button();
            this.grpAdvancedOptions = new GroupBox();
            this.grpOptions = new GroupBox();
            this.grpOutput = new GroupBox();
            this.pictureviewer = new PictureViewer();
            this.editStrobeControls = new EditStrobeControls();
            this.grpAdvancedOptions.SuspendLayout();
            this.grpOptions.SuspendLayout();
            this.grpOutput.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblStatus
            // 
            this.lblStatus.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.lblStatus.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblStatus.Location = new System.Drawing.Point(248, 24);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(312, 17);
            this.lblStatus.TabIndex = 5;
            this.lblStatus.Text = "Ready";
            // 
            // cmdProcess
            // 
            this.cmdProcess.FlatStyle = FlatStyle.System;
            this.cmdProcess.Location = new System.Drawing.Point(8, 20);
            this.cmdProcess.Name = "cmdProcess";
            this.cmdProcess.TabIndex = 1;
            this.cmdProcess.Text = "Process";
            this.cmdProcess.ToolTip = null;
            this.cmdProcess.Click += new System.EventHandler(this.cmdProcess_Click);
            // 
            // progressbar
            // 
            this.progressbar.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right));
            this.progressbar.Location = new System.Drawing.Point(88, 24);
            this.progressbar.Name = "progressbar";
            this.progressbar.Size = new System.Drawing.Size(156, 16);
            this.progressbar.TabIndex = 0;
            // 
            // cmdMore
            // 
            this.cmdMore.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.cmdMore.FlatStyle = FlatStyle.System;
            this.cmdMore.Location = new System.Drawing.Point(564, 20);
            this.cmdMore.Name = "cmdMore";
            this.cmdMore.Size = new System.Drawing.Size(72, 23);
            this.cmdMore.TabIndex = 6;
            this.cmdMore.Text = "More >>";
            this.cmdMore.ToolTip = "Show advanced options";
            this.cmdMore.Click += new System.EventHandler(this.cmdMore_Click);
            // 
            // grpAdvancedOptions
            // 
            this.grpAdvancedOptions.Controls.Add(this.editStrobeControls);
            this.grpAdvancedOptions.Dock = DockStyle.Bottom;
            this.grpAdvancedOptions.FlatStyle = FlatStyle.System;
            this.grpAdvancedOptions.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.grpAdvancedOptions.Location = new System.Drawing.Point(0, 368);
            this.grpAdvancedOptions.Name = "grpAdvancedOptions";
            this.grpAdvancedOptions.Size = new System.Drawing.Size(640, 104);
            this.grpAdvancedOptions.TabIndex = 5;
            this.grpAdvancedOptions.TabStop = false;
            this.grpAdvancedOptions.Text = "Advanced options";
            this.grpAdvancedOptions.Visible = false;
            // 
            // grpOptions
            // 
            this.grpOptions.Controls.Add(this.cmdProcess);
            this.grpOptions.Controls.Add(this.progressbar);
            this.grpOptions.Controls.Add(this.lblStatus);
            this.grpOptions.Controls.Add(this.cmdMore);
            this.grpOptions.Dock = DockStyle.Bottom;
            this.grpOptions.FlatStyle = FlatStyle.System;
            this.grpOptions.Location = new System.Drawing.Point(0, 472);
            this.grpOptions.Name = "grpOptions";
            this.grpOptions.Size = new System.Drawing.Size(640, 48);
            this.grpOptions.TabIndex = 6;
            this.grpOptions.TabStop = false;
            this.grpOptions.Text = "Options";
            // 
            // grpOutput
            // 
            this.grpOutput.Controls.Add(this.pictureviewer);
            this.grpOutput.Dock = DockStyle.Fill;
            this.grpOutput.FlatStyle = FlatStyle.System;
            this.grpOutput.Location = new System.Drawing.Point(0, 0);
            this.grpOutput.Name = "grpOutput";
            this.grpOutput.Size = new System.Drawing.Size(640, 368);
            this.grpOutput.TabIndex = 7;
            this.grpOutput.TabStop = false;
            this.grpOutput.Text = "Output";
            // 
            // pictureviewer
            // 
            this.pictureviewer.AllowDrop = true;
            this.pictureviewer.Dock = DockStyle.Fill;
            this.pictureviewer.HelpTopic = null;
            this.pictureviewer.Image = null;
            this.pictureviewer.IsDirty = false;
            this.pictureviewer.Location = new System.Drawing.Point(3, 16);
            this.pictureviewer.Name = "pictureviewer";
            this.pictureviewer.ShowGradient = false;
            this.pictureviewer.Size = new System.Drawing.Size(634, 349);
            this.pictureviewer.TabIndex = 2;
            this.pictureviewer.ZoomLevel = 1.0F;
            // 
            // editStrobeControls
            // 
            this.editStrobeControls.Dock = DockStyle.Fill;
            this.editStrobeControls.HelpTopic = null;
            this.editStrobeControls.IsDirty = false;
            this.editStrobeControls.Location = new System.Drawing.Point(3, 16);
            this.editStrobeControls.Name = "editStrobeControls";
            this.editStrobeControls.ShowGradient = false;
            this.editStrobeControls.Size = new System.Drawing.Size(634, 85);
            this.editStrobeControls.TabIndex = 0;
            // 
            // EditStrobeSimple
            // 
            this.Controls.Add(this.grpOutput);
            this.Controls.Add(this.grpAdvancedOptions);
            this.Controls.Add(this.grpOptions);
            this.Name = "EditStrobeSimple";
            this.Size = new System.Drawing.Size(640, 520);
            this.grpAdvancedOptions.ResumeLayout(false);
            this.grpOptions.ResumeLayout(false);
            this.grpOutput.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion

		private void cmdProcess_Click(object sender, System.EventArgs e)
		{
			Process();
		}

		private void cmdMore_Click(object sender, System.EventArgs e)
		{
			// Layout is suspended so the docked groups are rearranged once, after the visibility
			// change and the button text update.
			this.SuspendLayout();
			grpAdvancedOptions.Visible = !grpAdvancedOptions.Visible;
			if(grpAdvancedOptions.Visible)
			{
				cmdMore.Text	= "Less <<";
				cmdMore.ToolTip	= "Hide advanced options";
			}
			else
			{
				cmdMore.Text	= "More >>";
				cmdMore.ToolTip	= "Show advanced options";
			}
			this.ResumeLayout();
		}
	}
}
