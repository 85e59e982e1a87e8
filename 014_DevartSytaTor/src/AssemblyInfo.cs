using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyVersion("2025.3.61")]
