/*
 * License number and consent flag used for login, logout and license checks.
 */
namespace Devart.SytaTor.Copilot.Client
{
    public class LogInRequest
    {
        public string LicenseNumber { get; set; }
        public bool UserConsent { get; set; }
    }
}
