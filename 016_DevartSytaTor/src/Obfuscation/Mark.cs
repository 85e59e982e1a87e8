/*
 * Keeps a counter that SomeMethod raises by one on each call.
 */
namespace Obfuscation
{
    public class Mark
    {
        internal int counter;

        public void SomeMethod()
        {
            counter++;
        }
    }
}
