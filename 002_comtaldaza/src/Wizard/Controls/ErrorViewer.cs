/*
 * Shows an exception's message in a bold label, with a link below it. Clicking the link throws an
 * exception that wraps the stored one, so the error leaves the click handler and goes up to the
 * caller. The exception is set through the Exception property, either directly or by the second
 * constructor.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace com.taldaza.Wizard.Controls
{
	/// <summary>
	/// Displays the message of an exception.
	/// </summary>
	public class ErrorViewer : BaseControl
	{
		private Exception _exception = null;
		private LinkLabel urlMoreInfo;
		private Label lblMessage;

		/// <summary>
		/// Gets or sets the exception displayed
		/// </summary>
		public Exception Exception
		{
			get{return _exception;}
			set
			{
				// A null value is ignored, so the earlier exception and its message stay on
				// screen.
				if (value == null)
					return;
				_exception = value;
				lblMessage.Text = _exception.Message;
			}
		}

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Initializes a new <see cref="ErrorViewer"/>
		/// </summary>
		public ErrorViewer()
		{
			InitializeComponent();
			// Clears the designer's "Label" text so an empty viewer shows nothing.
			lblMessage.Text = string.Empty;
		}

		/// <summary>
		/// Initializes a new <see cref="ErrorViewer"/> for the specified exception
		/// </summary>
		/// <param name="e"></param>
		public ErrorViewer(Exception e)
		{
			InitializeComponent();
			Exception = e;
		}

		/// <summary>
		/// Called when the object is disposed
		/// </summary>
		/// <param name="disposing"></param>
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
			this.urlMoreInfo = new LinkLabel();
			this.lblMessage = new Label();
			this.SuspendLayout();
			// 
			// urlMoreInfo
			// 
			this.urlMoreInfo.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right);
			this.urlMoreInfo.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.urlMoreInfo.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.urlMoreInfo.Location = new System.Drawing.Point(16, 128);
			this.urlMoreInfo.Name = "urlMoreInfo";
			this.urlMoreInfo.Size = new System.Drawing.Size(360, 14);
			this.urlMoreInfo.TabIndex = 0;
			this.urlMoreInfo.TabStop = true;
			this.urlMoreInfo.Text = "More information...";
			this.urlMoreInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.urlMoreInfo.ToolTip = "Click for more information";
			this.urlMoreInfo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.urlMoreInfo_LinkClicked);
			// 
			// lblMessage
			// 
			this.lblMessage.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.lblMessage.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblMessage.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblMessage.Location = new System.Drawing.Point(24, 24);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(352, 88);
			this.lblMessage.TabIndex = 1;
			this.lblMessage.Text = "Label";
			this.lblMessage.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// ErrorViewer
			// 
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.urlMoreInfo);
			this.Name = "ErrorDisplay";
			this.Size = new System.Drawing.Size(400, 150);
			this.ResumeLayout(false);

		}
		#endregion

		private void urlMoreInfo_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// With no exception stored, an ApplicationException is thrown instead. Otherwise a new
			// Exception with the same message is thrown, with the stored one as its inner
			// exception.
			if (_exception == null)
				throw new System.ApplicationException("No more information available about this error");
			throw new Exception(_exception.Message, _exception);
		}
	}
}
