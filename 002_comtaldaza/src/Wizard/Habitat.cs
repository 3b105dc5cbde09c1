namespace com.taldaza.Wizard
{
	/// <summary>
	/// Shared object that Global creates with the other services; nothing reads from it.
	/// </summary>
	public class Habitat
	{
		public Habitat()
		{
		}
	}
}
