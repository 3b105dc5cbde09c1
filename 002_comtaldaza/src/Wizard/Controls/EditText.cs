/*
 * Wraps a single text box as an edit control whose XmlElement, Value and ValueAttribute properties
 * read and write straight through to that text box. The text box's PropertyChanged events are
 * passed on through NotifyPropertyChanged, so the containing control learns of changes made in the
 * box.
 */
namespace com.taldaza.Wizard.Controls
{
	#region Namespace Imports
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Xml;
	#endregion

	#region EditText
	/// <summary>
	/// Summary description for EditText.
	/// </summary>
	public class EditText : EditControl, IControlXml
	{
		#region Variables
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Public, so other code can reach the inner text box directly as well as through the
		/// wrapping properties.
		/// </summary>
		public TextBox txtValue;
		#endregion

		private string filter="";

		#region Constructors
		public EditText()
		{
			InitializeComponent();
			InitializeControl();
		}

		public EditText(XmlElement value)
		{
			InitializeComponent();
			InitializeControl();
			// Assigned after InitializeControl, so a PropertyChanged raised while the element is
			// set is already forwarded.
			XmlElement=value;
		}

		private void InitializeControl()
		{
			// Give container change notification
			txtValue.PropertyChanged+=new PropertyChangedEventHandler(OnTextPropertyChanged);
		}
		#endregion

		#region Public Properties
		public XmlElement XmlElement
		{
			// Holds no element of its own; the text box's XmlElement is the single place it is
			// stored.
			get {return this.txtValue.XmlElement;}
			set {this.txtValue.XmlElement=value;}
		}

		public string Value
		{
			get {return this.txtValue.Text;}
			set {this.txtValue.Text=value;}
		}
		#endregion
		
	
		#region ControlBase implements IControlXml
		public void LoadFromXml()
		{
		}



		public void SaveToXml()
		{
		}
		#endregion

		public string Filter
		{
			// Only stores and returns the string it is given.
			get {return filter;}
			set {filter=value;}
		}

		public string ValueAttribute
		{
			// Passed straight to the text box, which keeps the value.
			get {return this.txtValue.ValueAttribute;}
			set	{this.txtValue.ValueAttribute=value;}
		}

		#region Dispose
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
			base.Dispose( disposing );
		}		
		#endregion
		 

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.txtValue = new TextBox();
			this.SuspendLayout();
			// 
			// txtValue
			// 
			this.txtValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right));
			this.txtValue.BackColor = System.Drawing.Color.WhiteSmoke;
			this.txtValue.Location = new System.Drawing.Point(0, 16);
			this.txtValue.MaxLength = 255;
			this.txtValue.Name = "txtValue";
			this.txtValue.Size = new System.Drawing.Size(300, 20);
			this.txtValue.TabIndex = 1;
			this.txtValue.Text = "";
			// 
			// EditText
			// 
			this.Controls.Add(this.txtValue);
			this.Name = "EditText";
			this.Size = new System.Drawing.Size(304, 40);
			this.Controls.SetChildIndex(this.txtValue, 0);
			this.ResumeLayout(false);

		}
		#endregion

		#region Event Handlers
		private void OnTextPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Forwards the original sender, so listeners see the text box rather than this control
			// as the source.
			NotifyPropertyChanged(sender, e);
		}
		#endregion
	}
	#endregion
}
