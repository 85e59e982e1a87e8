using System;
using System.ComponentModel;
using System.Net;
using System.Net.Sockets;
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
        public void MachineCode_HasItsTwentyNineCharacterForm()
        {
            string code = MachineLicenseProvider.axc(true, true, true, true, true, true, true);
            Assert.Matches("^[0-9A-F]{4}(-[0-9A-F]{4}){5}$", code);
            Assert.Equal(code, MachineLicenseProvider.axc(true, true, true, true, true, true, true));
            // The fifth flag (the licence's bbn) chooses the first group.
            Assert.StartsWith("0000-", MachineLicenseProvider.axc(true, true, true, true, false, true, true));
        }

        [Fact]
        public void LicenceServerStandInsRefusal_EndsAsRejectedLicence()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string address = $"net.tcp://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}/licence";
            listener.Stop();
            var host = new ServiceHost(typeof(LicenseServiceStandIn), new Uri(address));
            host.AddServiceEndpoint(typeof(ILicenseService), new NetTcpBinding(SecurityMode.None), "");
            host.Open();
            try
            {
                var server = new MachineLicenseProvider.DriveScanState { bbh = address };
                var status = LicenseStatus.Valid;
                Assert.False(MachineLicenseProvider.TryActivateViaTcp(new byte[32], new byte[16], server, new MachineLicenseProvider.DriveScanState(), ref status, false, false, out _, SecurityMode.None, null));
                Assert.Equal(LicenseStatus.Rejected, status);
            }
            finally
            {
                host.Close();
                // Mono's WCF client leaves an ambient transaction on this thread, which later
                // SQLite connections of other tests on it would join and never commit.
                System.Transactions.Transaction.Current = null;
            }
        }
    }
}
