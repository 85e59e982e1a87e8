/*
 * Declares a sealed attribute, itself excluded from code coverage, that can mark classes, structs,
 * enums, interfaces, delegates and most member kinds, and that carries two public bool flags.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Devart.SytaTor.CompileManager
{
    [ExcludeFromCodeCoverage]
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Interface | AttributeTargets.Delegate)]
    sealed class ExcludeCodeCoverageAttribute : Attribute
    {
        public bool NoFilterOUT;
        public bool DontExcludeMe;
    }
}
