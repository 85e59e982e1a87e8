/*
 * Counts calls: each SomeMethod call adds one to Counter.
 */
namespace Obfuscation
{
	public class Mark
	{
		internal int Counter;
		public void SomeMethod()
		{
			Counter++;
		}
	}
}
