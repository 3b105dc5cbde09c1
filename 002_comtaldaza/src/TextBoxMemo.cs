using System.Xml;using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;namespace com.taldaza.Wizard.Controls {
/// <summary>
/// Multi-line memo field with a vertical scrollbar and a default 400 by 100 size.
/// </summary>
public class TextBoxMemo : TextBox {

        #region Constructors
        public TextBoxMemo() {
			InitializeComponent();
        }

        /// <summary>
        /// Construct a TextBoxMemo with the specified name.
        /// </summary>
        /// <param name="name">The name of the TextBoxMemo instance.</param>
        public TextBoxMemo(string name) : base(name) {
			InitializeComponent();
        }

        /// <summary>
        /// Construct a new TextBoxMemo for the passed node.
        /// </summary>
        public TextBoxMemo(XmlElement node) : base(node) {
			InitializeComponent();
        }
        #endregion Constructors

		/// <summary>
		/// Each constructor calls this after its base constructor, so these memo settings override
		/// any values the base applied from the name or XML node.
		/// </summary>
		private void InitializeComponent()
		{
			base.MaxLength = 32765;
			base.Multiline = true;
			base.ScrollBars = ScrollBars.Vertical;
			base.Size = new Size(400, 100);
		}
    }
}
