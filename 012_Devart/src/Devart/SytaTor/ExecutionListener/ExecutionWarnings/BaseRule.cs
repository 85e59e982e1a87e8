using Devart.SytaTor.ExecutionListener.Interfaces;

namespace Devart.SytaTor.ExecutionListener.ExecutionWarnings
{
	/// <summary>
	/// A rule made for one parse of one text.
	/// </summary>
	public abstract class BaseRule
	{
		protected BaseRule(IParsingContext context)
		{
			Context = context;
		}

		public IParsingContext Context { get; }
	}
}
