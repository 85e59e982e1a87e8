// The namespace of the shell's Visual Studio integration, which the comparison's controls import;
// the program runs stand-alone (IdeType.Standalone), so it holds nothing.
namespace Devart.Shell.Integration.VisualStudio
{
}
