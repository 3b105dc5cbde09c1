/*
 * Shows an exception in a modal error dialog with a short message and a collapsed details report,
 * and logs that report when the dialog is built. The exception constructor fills the label and the
 * read-only text box, then passes the whole report to Global.Borg.LogError. The More button calls
 * Toggle, which grows the form to reveal the report plus the Copy and E-mail buttons, or shrinks
 * it back.
 */
namespace com.taldaza.Wizard.Forms
{
    using com.taldaza.Wizard;
    using com.taldaza.Wizard.Controls;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;

    public class FormError : Form
    {
        private com.taldaza.Wizard.Controls.Button cmdIgnore;
        private com.taldaza.Wizard.Controls.Button cmdMoreInfo;
        private com.taldaza.Wizard.Controls.Button cmdAbort;
        private System.ComponentModel.Container components = null;
        private com.taldaza.Wizard.Controls.Panel panel1;
        private com.taldaza.Wizard.Controls.Label lblMessage;
        private TextBoxMemo txtMoreInfo;
        private System.Windows.Forms.Label label1;
        private com.taldaza.Wizard.Controls.Button cmdCopy;
        private com.taldaza.Wizard.Controls.Button cmdEmail;

        public FormError()
        {
            this.InitializeComponent();
            // The designer turns AutoScroll on. The text box sits at y 128, just below the
            // 128-pixel panel, so turning AutoScroll off keeps a scrollbar from exposing it while
            // collapsed.
            this.panel1.AutoScroll = false;
        }

        public FormError(Exception e)
        {
            this.InitializeComponent();
            this.panel1.AutoScroll = false;
            string newLine = Environment.NewLine;
            string message = "If you are unable to find the cause, please contact us at support@vendor.example with the following information:" + newLine + newLine;
            message = message + e.Message;
            this.lblMessage.Text = message;
            this.txtMoreInfo.AppendText(e.Message + newLine + newLine);
            this.txtMoreInfo.AppendText("Product: " + Application.ProductName + " version " + Application.ProductVersion + newLine);
            this.txtMoreInfo.AppendText("Environment: " + Environment.Version + newLine + newLine);
            // With an inner exception, only the inner stack trace is added, with no heading, and
            // the outer trace is left out.
            if (e.InnerException != null)
            {
                this.txtMoreInfo.AppendText(e.InnerException.StackTrace);
            }
            else
            {
                this.txtMoreInfo.AppendText("StackTrace:" + newLine + e.StackTrace);
            }
            // Logging happens in the constructor, so the report is recorded even if the dialog is
            // never shown.
            Global.Borg.LogError("DORTEBEX/Wizard Error - " + this.txtMoreInfo.Text);
        }
        private void cmdAbort_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it, and ShowDialog returns Abort.
            base.DialogResult = DialogResult.Abort;
        }

        private void cmdCopy_Click(object sender, EventArgs e)
        {
            this.txtMoreInfo.SelectAll();
            this.txtMoreInfo.Copy();
        }

        private void cmdEmail_Click(object sender, EventArgs e)
        {
            string text = "Are you sure you want to send a copy of this error by e-mail?";
            if (Global.ShowYesNoQuestion(text) == DialogResult.Yes)
            {
                // The mailto body only asks the user to paste, so the full report is put on the
                // clipboard first.
                this.txtMoreInfo.SelectAll();
                this.txtMoreInfo.Copy();
                string subject = "Error Report - " + Application.ProductName + " version " + Application.ProductVersion;
                string body = "Note: paste a copy of the detailed error report (Ctrl-v)...";
                string mailto = string.Format("mailto:support@vendor.example?subject={0}&body={1}", subject, body);
                // Process.Start on a mailto string opens the default mail handler.
                Process.Start(mailto);
            }
        }

        private void cmdIgnore_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.Cancel;
        }
        private void cmdMoreInfo_Click(object sender, EventArgs e)
        {
            this.Toggle();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormError));
            this.cmdIgnore = new com.taldaza.Wizard.Controls.Button();
            this.cmdMoreInfo = new com.taldaza.Wizard.Controls.Button();
            this.cmdAbort = new com.taldaza.Wizard.Controls.Button();
            this.panel1 = new com.taldaza.Wizard.Controls.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.txtMoreInfo = new com.taldaza.Wizard.Controls.TextBoxMemo();
            this.lblMessage = new com.taldaza.Wizard.Controls.Label();
            this.cmdCopy = new com.taldaza.Wizard.Controls.Button();
            this.cmdEmail = new com.taldaza.Wizard.Controls.Button();
            this.panel1.SuspendLayout();
            base.SuspendLayout();
            this.cmdIgnore.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.cmdIgnore.DialogResult = DialogResult.Cancel;
            this.cmdIgnore.FlatStyle = FlatStyle.System;
            this.cmdIgnore.Location = new Point(0x58, 0x8a);
            this.cmdIgnore.Name = "cmdIgnore";
            this.cmdIgnore.TabIndex = 2;
            this.cmdIgnore.Text = "&Ignore";
            this.cmdIgnore.ToolTip = null;
            this.cmdIgnore.Click += new EventHandler(this.cmdIgnore_Click);
            this.cmdMoreInfo.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdMoreInfo.FlatStyle = FlatStyle.System;
            this.cmdMoreInfo.Location = new Point(0x196, 0x8a);
            this.cmdMoreInfo.Name = "cmdMoreInfo";
            this.cmdMoreInfo.TabIndex = 5;
            this.cmdMoreInfo.Text = "&More >>";
            this.cmdMoreInfo.ToolTip = null;
            this.cmdMoreInfo.Click += new EventHandler(this.cmdMoreInfo_Click);
            this.cmdAbort.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.cmdAbort.FlatStyle = FlatStyle.System;
            this.cmdAbort.Location = new Point(8, 0x8a);
            this.cmdAbort.Name = "cmdAbort";
            this.cmdAbort.TabIndex = 1;
            this.cmdAbort.Text = "&Abort";
            this.cmdAbort.ToolTip = null;
            this.cmdAbort.Click += new EventHandler(this.cmdAbort_Click);
            this.panel1.AutoScroll = true;
            this.panel1.BackColor = SystemColors.ControlLightLight;
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.txtMoreInfo);
            this.panel1.Controls.Add(this.lblMessage);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(0x1ee, 0x80);
            this.panel1.TabIndex = 0;
            this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label1.Font = new Font("Arial", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label1.Location = new Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x1ac, 0x17);
            this.label1.TabIndex = 2;
            this.label1.Text = "DORTEBEX/Wizard encountered the following problem...";
            this.txtMoreInfo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtMoreInfo.BackColor = Color.WhiteSmoke;
            this.txtMoreInfo.Filter = "";
            this.txtMoreInfo.Location = new Point(8, 0x80);
            this.txtMoreInfo.MaxLength = 0x7ffd;
            this.txtMoreInfo.Multiline = true;
            this.txtMoreInfo.Name = "txtMoreInfo";
            this.txtMoreInfo.ReadOnly = true;
            this.txtMoreInfo.ScrollBars = ScrollBars.Vertical;
            this.txtMoreInfo.Size = new Size(480, 0xd8);
            this.txtMoreInfo.TabIndex = 0;
            this.txtMoreInfo.Text = "";
            this.txtMoreInfo.ValueAttribute = "value";
            this.txtMoreInfo.XmlElement = null;
            this.lblMessage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblMessage.ForeColor = SystemColors.ControlDarkDark;
            this.lblMessage.Location = new Point(8, 0x20);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(480, 80);
            this.lblMessage.TabIndex = 0;
            this.lblMessage.Text = "Message";
            this.cmdCopy.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdCopy.FlatStyle = FlatStyle.System;
            this.cmdCopy.Location = new Point(0xf6, 0x8a);
            this.cmdCopy.Name = "cmdCopy";
            this.cmdCopy.TabIndex = 3;
            this.cmdCopy.Text = "&Copy";
            this.cmdCopy.ToolTip = "Copy the details of this error message to the clipboard";
            this.cmdCopy.Visible = false;
            this.cmdCopy.Click += new EventHandler(this.cmdCopy_Click);
            this.cmdEmail.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdEmail.FlatStyle = FlatStyle.System;
            this.cmdEmail.Location = new Point(0x146, 0x8a);
            this.cmdEmail.Name = "cmdEmail";
            this.cmdEmail.TabIndex = 4;
            this.cmdEmail.Text = "&E-mail";
            this.cmdEmail.ToolTip = "Send a detailed error report by e-mail";
            this.cmdEmail.Visible = false;
            this.cmdEmail.Click += new EventHandler(this.cmdEmail_Click);
            base.AcceptButton = this.cmdMoreInfo;
            this.AutoScaleBaseSize = new Size(5, 13);
            this.BackColor = Color.Firebrick;
            base.CancelButton = this.cmdIgnore;
            base.ClientSize = new Size(0x1ee, 0xa8);
            base.Controls.Add(this.cmdEmail);
            base.Controls.Add(this.cmdCopy);
            base.Controls.Add(this.panel1);
            base.Controls.Add(this.cmdAbort);
            base.Controls.Add(this.cmdMoreInfo);
            base.Controls.Add(this.cmdIgnore);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Icon = (Icon)resources.GetObject("$this.Icon");
            base.Name = "FormError";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "DORTEBEX/Wizard - Exception";
            this.panel1.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        private void Toggle()
        {
            // A height of 422 means expanded. Any other height, including the initial one, counts
            // as collapsed, so the first click expands.
            if (base.Height == 0x1a6)
            {
                base.Height = 200;
                this.panel1.Height = 0x80;
                this.cmdMoreInfo.Text = "&More >>";
                this.cmdCopy.Visible = false;
                this.cmdEmail.Visible = false;
            }
            else
            {
                base.Height = 0x1a6;
                // The panel grows to 352. The text box starts at y 128 and is 216 tall, so it ends
                // at 344 and fits inside.
                this.panel1.Height = 0x160;
                this.cmdMoreInfo.Text = "<< &Less";
                this.cmdCopy.Visible = true;
                this.cmdEmail.Visible = true;
            }
        }
    }
}
