using System;
using System.ComponentModel;
using System.ServiceModel;
using Devart.Shell;
using LicenseResults;
using Licensing;
using Xunit;

namespace SytaTor.Tests.Licensing
{
    public class LicensingTests
    {
        [Fact]
        public void WithoutLicence_ValidateLicenseRefuses()
        {
            var productInfo = ServiceManager.Shell.ProductInfo;
            Assert.Throws<LicenseException>(() => productInfo.ValidateLicense(true));
            Assert.False(productInfo.ValidateLicense(false));
            Assert.True(productInfo.IsTrial());
            // The engine's own refusal leaves its check marked running, so later requests get its
            // placeholder licence: that is no licence either.
            Assert.Throws<LicenseException>(() => LicenseManager.Validate(typeof(ProductInfo), productInfo));
            Assert.False(productInfo.ValidateLicense(false));
        }

        [Fact]
        public void LicenceActivation_EndsAsABadLicence_BeforeTheServerIsAsked()
        {
            var server = new MachineLicenseProvider.DriveScanState { bbh = "net.tcp://127.0.0.1:1/licence" };
            var status = LicenseStatus.Valid;
            // The request carries the machine code, whose hash, format and separator are hidden.
            Assert.False(MachineLicenseProvider.TryActivateViaTcp(new byte[32], new byte[16], server, new MachineLicenseProvider.DriveScanState(), ref status, false, false, out _, SecurityMode.None, null));
            Assert.Equal(LicenseStatus.Invalid, status);
        }
    }
}
