/*
 * Requests a token balance by a nullable license id.
 */
namespace Devart.SytaTor.Copilot.Client.Admin;

public class TokenBalanceRequest
{
    public string? LicenseId { get; set; }
}
