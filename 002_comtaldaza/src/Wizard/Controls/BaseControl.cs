using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Themes;
using System.Drawing.Drawing2D;

namespace com.taldaza.Wizard.Controls
{
	/// <summary>
	/// Summary description for BaseControl.
	/// </summary>
	public class BaseControl : System.Windows.Forms.UserControl
	{
		public event PropertyChangedEventHandler PropertyChanged;
		private string uriHelp;
		public string HelpTopic
		{
			get{return uriHelp;}
			set{uriHelp=value;}
		}

		private bool dirty = false;
		public bool IsDirty
		{
			get{return dirty;}
			set{dirty= value;}
		}
		private bool _showGradient = false;
		public bool ShowGradient
		{
			get{return _showGradient;}
			set{_showGradient = value;}
		}
		
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="BaseControl"/> class.
		/// </summary>
		public BaseControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The control subscribes its own virtual handler, so subclasses get change notices by
			// overriding OnPropertyChanged. It also means PropertyChanged is non-null after
			// construction unless the handler is removed.
			PropertyChanged += new PropertyChangedEventHandler(OnPropertyChanged);
		}
		
		/// <summary>
		/// Notifies the property changed.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
		protected void NotifyPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// This guards against invoking the event with no subscribers.
			if(PropertyChanged == null)return;
			PropertyChanged(sender,e);
		}

		/// <summary>
		/// Enables the double buffering.
		/// </summary>
		protected void EnableDoubleBuffering()
		{
			// Double buffering with all painting in WM_PAINT skips the separate background erase,
			// which reduces flicker. Subclasses must call this themselves.
			SetStyle(ControlStyles.DoubleBuffer | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint,true);
			UpdateStyles();
		}

		/// <summary>
		/// Raises the paint background event.
		/// </summary>
		/// <param name="e">A <see cref="T:System.Windows.Forms.PaintEventArgs"/> that contains the event data.</param>
		protected override void OnPaintBackground(PaintEventArgs e)
		{

			/* ThemeManagement
			 * If Theme Management is Enabled in the Startup Project
			 * The Parent Form Background Texture Must be Drawn By The Children */
			
			if(System.Windows.Forms.Themes.UxTheme.IsThemeDialogTextureEnabled(Parent) && !DesignMode)
			{
				UxTheme.DrawThemeParentBackground(this,e.Graphics, new Rectangle(0,0,Width,Height));
			}
			else
			{
				base.OnPaintBackground (e);
				
				// The gradient runs left to right from the window colour to the highlight colour
				// and covers the default background.
				if (ShowGradient)
				{
					LinearGradientBrush mybrush = new LinearGradientBrush(
						ClientRectangle,
						SystemColors.Window,
						SystemColors.Highlight,
						LinearGradientMode.Horizontal);

					e.Graphics.FillRectangle(mybrush,ClientRectangle);
					mybrush.Dispose();
				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// BaseControl
			// 
			this.Name = "BaseControl";
			this.Size = new System.Drawing.Size(296, 48);

		}
		#endregion

		/// <summary>
		/// Called when [property changed].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
		protected virtual void OnPropertyChanged(object sender,PropertyChangedEventArgs e)
		{
		}
	}
}
