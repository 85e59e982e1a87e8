using System;
using System.IO;
using System.CodeDom.Compiler;
using CefResolver;
using Obfuscation;

namespace Obfuscation
{
	public class Mark
	{
		internal int count;

		public Mark()
		{
			
		}

		public void SomeMethod()
		{
			// Each call raises count by one, and count starts at zero.
			count++;
		}
	}
}
namespace CefResolver
{
	/// <summary>
	/// Contains static methods to enhance Assembly-Class implementation.
	/// </summary>
	static class AssemblyExtensions
	{
		/// <summary>
		/// Resolves a full path to CEF directory depends on <see cref="Environment.Is64BitProcess"/> and assembly location.
		/// </summary>
		/// <param name="assembly">Extending assembly</param>
		/// <returns>Full path of the CEF directory.</returns>
		public static string ResolveCefDirectory(this System.Reflection.Assembly assembly)
		{
			// Picks the "x64" or "x86" subfolder by process bitness. For example, an assembly in
			// C:\App running 64-bit resolves to C:\App\x64\Cef.
			var fullName = Path.Combine(Path.GetDirectoryName(assembly.Location), Environment.Is64BitProcess ? "x64" : "x86", "Cef");

			// Fails early with the resolved path in the message, so that a missing folder is
			// reported here rather than later during CEF start-up.
			if (!Directory.Exists(fullName))
			{
				throw new DirectoryNotFoundException(
					$"CEF directory '{fullName}' does not exists. Ensure that assembly '{assembly.Location}' placed in a root directory or use GetEntryAssembly instead.");
			}
			
			return fullName;
		}
	}
}
