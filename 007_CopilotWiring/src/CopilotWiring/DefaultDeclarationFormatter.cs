/*
 * Exposes the base DeclarationFormatter behaviour unchanged as a concrete type registered as
 * IDeclarationFormatter.
 */
using Devart.SytaTor.Copilot.Metadata;
using Devart.SytaTor.DeclarationRepository;
using System.Diagnostics.CodeAnalysis;

namespace CopilotWiring
{
	internal sealed class DefaultDeclarationFormatter : DeclarationFormatter
	{
	}
}
