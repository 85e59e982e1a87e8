using System;

namespace ResourceHelpers
{
    /// <summary>
    /// Stand-in for the obfuscator's metadata-token resolver, which finds the type whose assembly holds
    /// the embedded licence key. Neither is in this build: it throws, and the key store stays unloaded.
    /// </summary>
    internal static class HandleResolver
    {
        internal static RuntimeTypeHandle e53w34m968awCm9P85taUZe(int token) => throw new NotSupportedException("The licence key resource is not in this build.");
    }
}
