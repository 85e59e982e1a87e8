// Stand-in for the licence server (HTTP and net.tcp activation), which can't be had here. It refuses
// every activation: HttpLicenseClient answers each request with the refusal, without a network call;
// LicenseServiceStandIn is a net.tcp service (contract ILicenseService) that does the same wherever it
// is hosted.
using System.ServiceModel;

namespace Licensing
{
    public class HttpLicenseClient
    {
        public HttpLicenseClient(string address)
        {
            Address = address;
        }

        public string Address { get; }

        public byte[] beh(byte[] request) => LicenseServiceStandIn.Refusal;
    }

    [ServiceContract]
    public interface ILicenseService
    {
        [OperationContract]
        byte[] EIGwTGOrLkVIf0FnPhJw9iR(byte[] request);
    }

    public class LicenseServiceStandIn : ILicenseService
    {
        /// <summary>
        /// A reply whose first byte is 1 refuses the activation.
        /// </summary>
        public static byte[] Refusal => new byte[] { 1 };

        public byte[] EIGwTGOrLkVIf0FnPhJw9iR(byte[] request) => Refusal;
    }
}
