using System.Runtime.CompilerServices;

// The tests reach the licence engine's internals.
[assembly: InternalsVisibleTo("SytaTor.Tests")]
