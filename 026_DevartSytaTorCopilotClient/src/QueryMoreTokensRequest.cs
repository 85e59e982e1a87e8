/*
 * License number and email sent when requesting more tokens.
 */
namespace Devart.SytaTor.Copilot.Client
{
    public class QueryMoreTokensRequest
    {
        public string LicenseNumber { get; set; }
        public string Email { get; set; }
    }
}
