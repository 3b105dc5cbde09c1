/*
 * Lists an enum's items once Type is set, showing each item's Description and selecting by its
 * Value; SetValue selects an entry by enum value or by name.
 */
using System;
using System.Windows.Forms;

using com.taldaza.Common;

namespace com.taldaza.Wizard.Controls {
	public class DropDownListEnum : DropDownList {

		private Type _type;
		public Type Type {
			get {
				return _type;
			}
			set {
				_type = value;
				// A null or non-enum type leaves the current binding unchanged.
				InitializeDropDownList();
			}
		}

		public DropDownListEnum() {
			InitializeComponent();
		}

		public void SetValue( Enum value ) {
			SelectedValue = value;
		}

		public void SetValue( string name ) {
			// Resolves the name through the current Type, so Type must be set first.
			Enum value = EnumConverter.GetValueFromName( _type, name );
			SelectedValue = value;
		}

		private void InitializeDropDownList() {
			if( _type == null ) return;
			if( !_type.IsEnum ) return;
			DataSource = EnumConverter.GetEnumItems( _type );
			DisplayMember = "Description";
			ValueMember = "Value";
		}

		private void InitializeComponent() {
			BackColor = System.Drawing.Color.WhiteSmoke;
			DropDownStyle = ComboBoxStyle.DropDownList;
			Size = new System.Drawing.Size( 300, 20 );
		}
	}
}
