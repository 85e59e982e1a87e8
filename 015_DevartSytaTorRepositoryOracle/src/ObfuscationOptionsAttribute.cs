/*
 * Declares an internal sealed attribute, excluded from code coverage, that can be applied to
 * types, methods, properties, events and fields. It carries two public boolean fields, FirstOption
 * and SecondOption, which are false unless set.
 */
using System;

namespace Devart.SytaTor.Repository.Oracle
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Constructor | AttributeTargets.Delegate | AttributeTargets.Enum | AttributeTargets.Event | AttributeTargets.Field | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Struct)]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal sealed class ObfuscationOptionsAttribute : Attribute
    {
        public bool
            FirstOption,
            SecondOption;
    }
}
