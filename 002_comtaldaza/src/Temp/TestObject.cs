/*
 * Stores a number and a text description as properties of a business object. Each setter keeps a
 * value that differs from the current one and then calls the base class's SetPropertyChanged,
 * passing itself and the running setter's method info.
 */
using com.taldaza.Wizard;

namespace com.taldaza.Temp
{
	/// <summary>
	/// <para>The TestObject object class.</para> 
	/// </summary>
	public class TestObject : BusinessObject
	{
		// Variables.
		private double _value = 0.0;
		private string _description2 = string.Empty;

		/// <summary>
		/// <para>TestObject object class public properties.</para>
		/// </summary>
		public double Value
		{
			get { return _value; }
			set 
			{ 
				// An equal value returns early, so no change is reported.
				if(_value == value)
				{
					return;
				}
				else
				{	
					_value = value; 
					SetPropertyChanged(this, System.Reflection.MethodInfo.GetCurrentMethod()); 
				}
			}
		}

		public string Description2
		{
			get { return _description2; }
			set 
			{ 
				// String equality compares contents, so assigning the same text reports nothing.
				if(_description2 == value)
				{
					return;
				}
				else
				{	
					_description2 = value; 
					SetPropertyChanged(this, System.Reflection.MethodInfo.GetCurrentMethod()); 
				}
			}
		}
	}
}
