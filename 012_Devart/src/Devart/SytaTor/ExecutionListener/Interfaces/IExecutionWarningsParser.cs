namespace Devart.SytaTor.ExecutionListener.Interfaces
{
	/// <summary>
	/// A provider's parser of execution warnings. Parse runs the rules that are on over the text
	/// and throws ExecutionWarningException at the first warning.
	/// </summary>
	public interface IExecutionWarningsParser
	{
		void Parse(IParsingContext context);
	}
}
