/*
 * Holds an internal counter that each SomeMethod call raises by one.
 */
namespace Obfuscation
{
	public class Mark
	{
		internal int counter;

		public Mark()
		{
		}

		public void SomeMethod()
		{
			counter++;
		}
	}
}
