namespace Devart.Shell.Common.Utils
{
    /// <summary>
    /// The result of FileUtils.ValidatePath. Ok, FileNotFound and Canceled are other names of
    /// FileNameAssumed, FileNotExist and Cancelled.
    /// </summary>
    public enum ValidatePathResult
    {
        /// <summary>
        /// A new file in an existing folder.
        /// </summary>
        Valid,

        /// <summary>
        /// The file exists.
        /// </summary>
        FileNameAssumed,

        /// <summary>
        /// No file can be had of that name (see ValidatePath).
        /// </summary>
        FileNotExist,

        /// <summary>
        /// The user cancelled a question about the name (ValidatePath itself asks none).
        /// </summary>
        Cancelled,

        Ok = FileNameAssumed,
        FileNotFound = FileNotExist,
        Canceled = Cancelled
    }
}
