using System;

namespace Devart.Shell.Common.Utils
{
    /// <summary>
    /// How FileUtils.ValidatePath checks a file name.
    /// </summary>
    [Flags]
    public enum ValidatePathOptions
    {
        None = 0,

        /// <summary>
        /// The name may not be empty (it never may).
        /// </summary>
        NotEmpty = 1,

        /// <summary>
        /// The file's folder must exist (as it always must: the callers write the file, or read
        /// it when it is there).
        /// </summary>
        FileMustExist = 2,

        /// <summary>
        /// The file is looked up in the folder given, whether it exists or not.
        /// </summary>
        LookupFile = 4
    }
}
