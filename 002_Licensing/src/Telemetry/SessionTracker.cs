using System;

namespace Telemetry
{
    /// <summary>
    /// The licence check's session: GetLicense marks it requested and Complete ends it;
    /// RaiseLicenseChanged tells LicenseChanged's handlers that the licence was found invalid or
    /// rejected.
    /// </summary>
    internal static class SessionTracker
    {
        internal static bool LicenseRequested;

        internal static event Action LicenseChanged;

        internal static void Complete()
        {
            LicenseRequested = false;
        }

        internal static void RaiseLicenseChanged()
        {
            LicenseChanged?.Invoke();
        }
    }
}
