/*
 * Declares a sealed attribute that can be applied to classes, members, delegates, enums, events,
 * interfaces and structs; it carries two public flags, no logic, and is excluded from coverage.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace RefitInternalGenerated
{
    [ExcludeFromCodeCoverage]
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Constructor | AttributeTargets.Delegate | AttributeTargets.Enum | AttributeTargets.Event | AttributeTargets.Field | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Struct)]
    internal sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers;

        public bool Conditional;
    }
}
