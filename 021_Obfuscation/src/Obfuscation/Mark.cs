/*
 * Counts calls to SomeMethod on each instance, starting from zero, in a field other code in the
 * assembly can read.
 */
namespace Obfuscation
{
    using DevExpress.XtraBars.Docking;
    using DevExpress.XtraEditors;

    public class Mark
    {
        internal int count;

        public void SomeMethod()
        {
            count = count + 1;
        }
    }
}
