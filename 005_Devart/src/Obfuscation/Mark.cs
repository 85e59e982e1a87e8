/*
 * Increments the internal count field once per SomeMethod call.
 */
namespace Obfuscation
{
	public class Mark
	{
		internal int count;

		public void SomeMethod()
		{
			count++;
		}
	}
}
