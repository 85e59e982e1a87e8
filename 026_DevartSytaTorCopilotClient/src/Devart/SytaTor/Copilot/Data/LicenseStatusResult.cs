/*
 * Holds a single settable IsValid flag, false until something sets it.
 */
namespace Devart.SytaTor.Copilot.Data
{
    public class LicenseStatusResult
    {
        public bool IsValid { get; set; }
    }
}
