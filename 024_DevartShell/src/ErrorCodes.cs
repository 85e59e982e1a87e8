namespace Devart.Shell
{
    /// <summary>
    /// The console's exit codes; command-line providers return them from their int methods.
    /// </summary>
    public static class ErrorCodes
    {
        public const int Success = 0;
        public const int CtrlBreak = 1;
        public const int UsageError = 2;
        public const int IllegalArgumentDuplication = 3;
        public const int UnsatisfiedAgrumentDependency = 4;
        public const int InvalidArgumentValue = 5;
        public const int TrialExpired = 6;
        public const int ProjectFileCorrupted = 7;
        public const int ServerConnectionFail = 8;
        public const int ResourceUnavailable = 9;
        public const int NoObjectToPerformOperation = 10;
    }
}
