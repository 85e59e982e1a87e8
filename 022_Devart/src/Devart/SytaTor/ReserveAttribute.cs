/*
 * Declares an internal sealed attribute with two settable boolean fields, usable on types,
 * constructors, methods, properties, fields, events, interfaces and delegates.
 */
using System;

namespace Devart.SytaTor
{
  [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Constructor |
    AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Interface |
    AttributeTargets.Delegate)]
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal sealed class ReserveAttribute : Attribute
  {
    public bool Options;
    public bool Flags;
  }
}
