/*
 * Declares an attribute with two boolean flags that can be placed on classes, structs, enums,
 * interfaces, delegates and most kinds of members, and excludes it from code coverage.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace ObfuscationMarkers
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Interface | AttributeTargets.Delegate)]
    [ExcludeFromCodeCoverage]
    sealed class MarkerAttribute : Attribute
    {
        public bool FirstFlag;
        public bool SecondFlag;
    }
}
