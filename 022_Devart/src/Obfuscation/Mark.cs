/*
 * SomeMethod increments the internal counter x, which starts at zero.
 */
namespace Obfuscation
{
    public class Mark
    {
        internal int x = 0;

        public void SomeMethod()
        {
            x++;
        }
    }
}
