/*
 * Lets the user build a Font from an installed family, a list of sizes and bold, italic and
 * underline toggles, and hands it out through Value and the ValueChanged delegate. Any change in
 * the dropdowns or toolbar calls SetState, which rebuilds the font from the controls and raises
 * ValueChanged. Setting Value goes the other way and copies the font's name and size into the
 * dropdowns. The constructor must fill the lists and subscribe ValueChanged before the first
 * SetState, since SetValues invokes it without a null check.
 */
namespace com.taldaza.Wizard.Controls
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Xml;
	using com.taldaza.Wizard;

	public class FontSelector : BaseControl
	{
		/// <summary>
		/// A public delegate field rather than an event, so outside code can also assign it
		/// outright, which replaces the OnValueChanged subscription.
		/// </summary>
		public ValueChangedDelegate ValueChanged;

		private DropDownList ddlFontSize;
		private Label label1;
		private Label label2;
		private System.Windows.Forms.ToolBar toolbar;
		private System.Windows.Forms.ToolBarButton cmdFontBold;
		private System.Windows.Forms.ToolBarButton cmdFontUnderline;
		private DropDownList ddlFontFamily;
		private System.Windows.Forms.ToolBarButton cmdFontItalic;
		private System.Drawing.Font _font;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public FontSelector()
		{
			InitializeComponent();
			InitializeControls();
			SetState();
		}

		private void InitializeControls()
		{
			System.Drawing.Text.InstalledFontCollection fonts = new System.Drawing.Text.InstalledFontCollection();
			System.Drawing.FontFamily[] fontfams = fonts.Families;

			for (int i = 0; i < fontfams.Length; i++)
			{
				this.ddlFontFamily.Items.Add(fontfams[i].Name);
			}

			if (this.ddlFontFamily.Items.Count > 0)
			{
				this.ddlFontFamily.SelectedIndex = 0;
			}

			this.ddlFontSize.Items.Add("8");
			this.ddlFontSize.Items.Add("10");
			this.ddlFontSize.Items.Add("12");
			this.ddlFontSize.Items.Add("14");
			this.ddlFontSize.Items.Add("18");
			this.ddlFontSize.Items.Add("24");
			this.ddlFontSize.Items.Add("36");
			// Index 2 selects "12" as the starting size. These selections happen before the change
			// handlers below are attached, so they trigger no rebuild.
			this.ddlFontSize.SelectedIndex = 2;

			this.toolbar.ImageList = Global.IconFactory.GetGeneralImageList();
			this.cmdFontBold.ImageIndex = Global.IconFactory.GetGeneralImageIndex("font-bold");
			this.cmdFontItalic.ImageIndex = Global.IconFactory.GetGeneralImageIndex("font-italic");
			this.cmdFontUnderline.ImageIndex = Global.IconFactory.GetGeneralImageIndex("font-underline");

			this.ddlFontFamily.SelectedIndexChanged += new EventHandler(this.ddlFontFamily_SelectedIndexChanged);
			this.ddlFontSize.SelectedIndexChanged += new EventHandler(this.ddlFontSize_SelectedIndexChanged);
			this.toolbar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolbar_ButtonClick);

			this.ValueChanged += new ValueChangedDelegate(OnValueChanged);
		}

		public Font Value
		{
			get
			{
				return _font;
			}
			set
			{
				_font = value;
				GetValues();
			}
		}

		private void SetState()
		{
			SetValues();
		}

		/// <summary>
		/// Copies only the name and size into the dropdowns; the style toggles keep their state,
		/// and a null font leaves the controls untouched.
		/// </summary>
		private void GetValues()
		{
			if (this._font == null)
			{
				return;
			}

			System.Drawing.Font font = this._font;
			this.ddlFontFamily.Text = font.Name;
			this.ddlFontSize.Text = font.Size.ToString();

		}

		/// <summary>
		/// Example: family F, size "12", with Bold and Italic pushed, gives new Font(F, 12, Bold |
		/// Italic). A size that is not a whole number, such as "10.5", returns early, keeping the
		/// previous font and raising nothing.
		/// </summary>
		private void SetValues()
		{
			string fontfamily = this.ddlFontFamily.Text;
			int fontsize;
			if (!int.TryParse(this.ddlFontSize.Text, out fontsize))
			{
				return;
			}
			System.Drawing.FontStyle fontstyle = System.Drawing.FontStyle.Regular;

			if (this.cmdFontBold.Pushed)
				fontstyle |= FontStyle.Bold;

			if (this.cmdFontItalic.Pushed)
				fontstyle |= FontStyle.Italic;

			if (this.cmdFontUnderline.Pushed)
				fontstyle |= FontStyle.Underline;

			this._font = new System.Drawing.Font(fontfamily, fontsize, fontstyle);

			ValueChanged(this, null);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.ddlFontFamily = new DropDownList();
			this.ddlFontSize = new DropDownList();
			this.label1 = new Label();
			this.label2 = new Label();
			this.toolbar = new System.Windows.Forms.ToolBar();
			this.cmdFontBold = new System.Windows.Forms.ToolBarButton();
			this.cmdFontItalic = new System.Windows.Forms.ToolBarButton();
			this.cmdFontUnderline = new System.Windows.Forms.ToolBarButton();
			this.SuspendLayout();
			// 
			// ddlFontFamily
			// 
			this.ddlFontFamily.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ddlFontFamily.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ddlFontFamily.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlFontFamily.Filter = "";
			this.ddlFontFamily.Location = new System.Drawing.Point(0, 16);
			this.ddlFontFamily.Name = "ddlFontFamily";
			this.ddlFontFamily.Size = new System.Drawing.Size(176, 21);
			this.ddlFontFamily.TabIndex = 0;
			this.ddlFontFamily.XmlElement = null;
			// 
			// ddlFontSize
			// 
			this.ddlFontSize.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ddlFontSize.Filter = "";
			this.ddlFontSize.Location = new System.Drawing.Point(0, 56);
			this.ddlFontSize.Name = "ddlFontSize";
			this.ddlFontSize.Size = new System.Drawing.Size(48, 21);
			this.ddlFontSize.TabIndex = 1;
			this.ddlFontSize.XmlElement = null;
			this.ddlFontSize.Validated += new EventHandler(this.ddlFontSize_Validated);
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(172, 14);
			this.label1.TabIndex = 3;
			this.label1.Text = "Font";
			// 
			// label2
			// 
			this.label2.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.label2.Location = new System.Drawing.Point(0, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(44, 14);
			this.label2.TabIndex = 4;
			this.label2.Text = "Size";
			// 
			// toolbar
			// 
			this.toolbar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolbar.AutoSize = false;
			this.toolbar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					   this.cmdFontBold,
																					   this.cmdFontItalic,
																					   this.cmdFontUnderline});
			this.toolbar.ButtonSize = new System.Drawing.Size(36, 36);
			this.toolbar.Divider = false;
			this.toolbar.Dock = System.Windows.Forms.DockStyle.None;
			this.toolbar.DropDownArrows = true;
			this.toolbar.Location = new System.Drawing.Point(52, 56);
			this.toolbar.Name = "toolbar";
			this.toolbar.ShowToolTips = true;
			this.toolbar.Size = new System.Drawing.Size(100, 26);
			this.toolbar.TabIndex = 19;
			// 
			// cmdFontBold
			// 
			this.cmdFontBold.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.cmdFontBold.ToolTipText = "Bold";
			// 
			// cmdFontItalic
			// 
			this.cmdFontItalic.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.cmdFontItalic.ToolTipText = "Italic";
			// 
			// cmdFontUnderline
			// 
			this.cmdFontUnderline.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.cmdFontUnderline.ToolTipText = "Underline";
			// 
			// FontSelector
			// 
			this.Controls.Add(this.toolbar);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.ddlFontSize);
			this.Controls.Add(this.ddlFontFamily);
			this.Name = "FontSelector";
			this.Size = new System.Drawing.Size(176, 80);
			this.ResumeLayout(false);

		}
		#endregion

		private void ddlFontFamily_SelectedIndexChanged(object sender, EventArgs e)
		{
			SetState();
		}

		private void ddlFontSize_SelectedIndexChanged(object sender, EventArgs e)
		{
			SetState();
		}

		private void ddlFontSize_Validated(object sender, EventArgs e)
		{
			SetState();
		}

		private void toolbar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			SetState();
		}


		/// <summary>
		/// Empty hook subscribed in InitializeControls; subclasses can override it to react to each
		/// new font.
		/// </summary>
		protected virtual void OnValueChanged(object sender, EventArgs e)
		{

		}
	}
}
