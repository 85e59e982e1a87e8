using System;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// What a provider's comparison commands are registered under: their command group, the prefix of
	/// their contexts and the provider whose documents they open.
	/// </summary>
	public abstract class CompareUIConsts
	{
		public abstract string CommandGroup { get; }

		public abstract string ContextPrefix { get; }

		public abstract Guid ProviderId { get; }
	}
}
