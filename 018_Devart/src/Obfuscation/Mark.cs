/*
 * Mark counts SomeMethod calls in counter, which starts at zero.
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
