/*
 * Declares a general callback type that takes no arguments and returns nothing.
 */
namespace com.taldaza.Wizard
{
	public delegate void DelegateGeneral();
}
