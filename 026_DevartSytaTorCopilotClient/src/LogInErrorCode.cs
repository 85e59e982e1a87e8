/*
 * Lists the reasons a login can fail.
 */
namespace Devart.SytaTor.Copilot.Client {
    /// <summary>
    /// Values are implicit and run from 0 in order, so InternalError is the default; reordering the
    /// members renumbers them.
    /// </summary>
    public enum LogInErrorCode {
        InternalError,
        InvalidLicenseNumber,
        SubscriptionExpiredLicenseNumber,
        TrialExpiredLicenseNumber,
        ActivationServiceConnectionFailure,
        TrialStartFailure,
        TrialStartNotAllowed,
        ServerConnectionFailure
    }
}
