using System;
using System.Reflection;
using System.Security.Cryptography;

namespace ResourceStrings
{
    /// <summary>
    /// Stand-in for the obfuscator's hidden-string and resource helper. The licence engine's strings,
    /// and the cipher, hash and assembly lookups this helper hands out, are hidden and not decoded in
    /// this build: every member throws, so each path that needs one ends as the engine ends on a bad
    /// licence.
    /// </summary>
    internal static class StringDecoder
    {
        internal static string GetString(int id) => throw Hidden();

        internal static string GetString2(int id) => throw Hidden();

        internal static string ard(int id) => throw Hidden();

        internal static SymmetricAlgorithm ara() => throw Hidden();

        internal static SymmetricAlgorithm CreateCipher() => throw Hidden();

        internal static byte[] arb(byte[] data) => throw Hidden();

        internal static byte[] ComputeHash(byte[] data) => throw Hidden();

        internal static object GetAssemblyLocation(Assembly assembly) => throw Hidden();

        private static Exception Hidden() => new NotSupportedException("The licence engine's hidden strings are not decoded in this build.");
    }
}
