using System;
#if !CLR2
using System.Diagnostics.CodeAnalysis;

#endif
namespace Devart.SytaTor.SecurityManager.Oracle
{
	/// <summary>
	/// Specifies the minimal .Net Framework version required for the marked type to function properly.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Enum |
		AttributeTargets.Constructor | AttributeTargets.Event | AttributeTargets.Field | AttributeTargets.Method |
		AttributeTargets.Property | AttributeTargets.Interface | AttributeTargets.Struct | AttributeTargets.Delegate)]
#if !CLR2
	[ExcludeFromCodeCoverage]
#endif
	internal sealed class FrameworkSupportAttribute : Attribute
	{
		/// <summary> 
		/// Specifies whether this type is supported on the .Net Framework 3.5 platform.
		/// </summary>
		public bool IsDotNet35Supported;
		/// <summary> 
		/// Specifies whether this type is supported on the .Net Framework 2.0 platform.
		/// </summary>
		public bool IsDotNet20Supported;
	}
}
