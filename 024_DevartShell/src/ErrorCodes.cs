namespace Devart.Shell
{
    /// <summary>
    /// The console's exit codes.
    /// </summary>
    public enum ErrorCodes
    {
        Success,
        CtrlBreak,
        UsageError,
        IllegalArgumentDuplication,
        UnsatisfiedAgrumentDependency,
        InvalidArgumentValue,
        TrialExpired,
        ProjectFileCorrupted,
        ServerConnectionFail,
        ResourceUnavailable,
        NoObjectToPerformOperation
    }
}
