using System.ComponentModel;
using Licensing;

namespace Devart.Shell
{
    /// <summary>
    /// The product's licence, through the licence engine. Without a licence it refuses and the
    /// program runs as a trial.
    /// </summary>
    [LicenseProvider(typeof(MachineLicenseProvider))]
    public class ProductInfo : IProductInfo
    {
        public bool ValidateLicense(bool throwOnFailure)
        {
            // An empty key is the engine's placeholder for a check already running, not a licence.
            bool valid = LicenseManager.IsValid(typeof(ProductInfo), this, out License license) && license.LicenseKey.Length > 0;
            license?.Dispose();
            if (!valid && throwOnFailure)
                throw new LicenseException(typeof(ProductInfo), this);
            return valid;
        }

        public bool IsTrial() => !ValidateLicense(false);
    }
}
