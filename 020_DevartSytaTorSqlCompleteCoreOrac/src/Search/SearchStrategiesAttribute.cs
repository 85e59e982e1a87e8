/*
 * Marker attribute with two public boolean fields, Local and Public. It can be applied to types,
 * members, delegates and fields, and is excluded from code coverage.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Devart.SytaTor.SqlComplete.Core.Oracle.Search
{
	[ExcludeFromCodeCoverage]
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Constructor | AttributeTargets.Delegate |
		AttributeTargets.Enum | AttributeTargets.Event | AttributeTargets.Field | AttributeTargets.Interface |
		AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Struct)]
	sealed class SearchStrategiesAttribute : Attribute
	{
		public bool Local;
		public bool Public;
	}
}
