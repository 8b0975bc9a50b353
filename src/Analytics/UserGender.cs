/*
 * Gender values with explicit codes: None 0, Male 1, Female 2.
 */
namespace Analytics
{
	public enum UserGender
	{
		None = 0,
		Male = 1,
		Female = 2
	}
}
