/*
 * Link label with a hover underline and a changeable tooltip. It paints the parent's themed dialog
 * texture behind itself as Label does, and when built from an XML node it shows the node's inner
 * text.
 */
namespace com.taldaza.Wizard.Controls
{
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Xml;
	using System.Windows.Forms.Themes;
	using com.taldaza.Wizard;

	public class LinkLabel : System.Windows.Forms.LinkLabel
	{

		public string ToolTip
		{
			get
			{
				return this.toolTip;
			}
			set
			{
				// The tooltip is registered with toolTipper only here, and only when the text
				// differs. The default text in the field is therefore not shown until ToolTip is
				// assigned another value.
				if (this.toolTip != value)
				{
					this.toolTip = value;
					this.toolTipper.SetToolTip(this, this.toolTip);
					this.Invalidate();
				}
			}
		}
		private string toolTip = "Click for more information";

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolTip toolTipper;

		public LinkLabel()
		{
			InitializeComponent();
			InitializeControl();
		}

		public LinkLabel(XmlNode node)
		{
			// Text is set before InitializeComponent, which does not touch Text, so the node's
			// text stays.
			this.Text = node.InnerText;
			InitializeComponent();
			InitializeControl();
		}

		private void InitializeControl()
		{
		}

		protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs pevent)
		{
			if (UxTheme.IsThemeDialogTextureEnabled(this.Parent) && !this.DesignMode)
			{
				UxTheme.DrawThemeParentBackground(this, pevent.Graphics, new Rectangle(0, 0, this.Width, this.Height));
			}
			else
			{
				base.OnPaintBackground (pevent);
			}
		}


		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.toolTipper = new System.Windows.Forms.ToolTip(this.components);
			this.toolTipper.AutoPopDelay = 5000;
			this.toolTipper.InitialDelay = 500;
			this.toolTipper.ReshowDelay = 500;
			this.toolTipper.ShowAlways = true;
			this.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.Size = new System.Drawing.Size(40, 14);
		}
		#endregion

	}
}
