using System;
using Devart.SytaTor.ExecutionListener.ExecutionWarnings;

namespace Devart.SytaTor.ExecutionListener.Interfaces
{
	/// <summary>
	/// What a warnings parser gets: the script's text, the provider and rule category it is parsed
	/// for, and the options that tell which rules are on.
	/// </summary>
	public interface IParsingContext
	{
		ExecutionWarningsOptions Options { get; }

		Guid ProviderId { get; }

		Guid CategoryId { get; }

		string Text { get; }
	}
}
