/*
 * Contract for objects that can be switched to a given culture.
 */
using System.Globalization;

namespace Devart.Shell.Integration.Interfaces
{
    public interface ILocalizable
    {
        void Localize(CultureInfo lang);
    }
}
