namespace Devart.Shell
{
    /// <summary>
    /// The product's licence as the parts ask for it.
    /// </summary>
    public interface ILicenseInfo
    {
        /// <summary>
        /// True when a licence is granted; otherwise false, or a LicenseException with throwOnFailure.
        /// </summary>
        bool ValidateLicense(bool throwOnFailure);

        bool IsTrial();
    }
}
