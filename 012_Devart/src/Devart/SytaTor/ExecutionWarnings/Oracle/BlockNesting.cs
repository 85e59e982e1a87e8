using System;
using Devart.SytaTor.LanguageService.Lexer;

namespace Devart.SytaTor.ExecutionWarnings.Oracle
{
	/// <summary>
	/// The BEGIN … END and CASE … END nesting of the tokens a detector is given. An END closes
	/// unless IF or LOOP follows it; END CASE closes a CASE.
	/// </summary>
	internal class BlockNesting
	{
		private bool endPending;

		public int Depth { get; private set; }

		public void Begin()
		{
			Depth++;
		}

		/// <summary>
		/// Takes the next token; true when it shows that the END before it closed a block.
		/// </summary>
		public bool Next(IToken token)
		{
			bool closed = endPending && !DetectorBase.IsWord(token, "IF") && !token.IsLoop();
			bool endCase = endPending && DetectorBase.IsWord(token, "CASE");
			if (closed)
			{
				Depth = Math.Max(0, Depth - 1);
			}
			endPending = DetectorBase.IsWord(token, "END");
			if (DetectorBase.IsWord(token, "CASE") && !endCase)
			{
				Depth++;
			}
			return closed;
		}

		/// <summary>
		/// At the end of the text: true when a last END closed the outermost block.
		/// </summary>
		public bool End()
		{
			bool closed = endPending && Depth <= 1;
			Reset();
			return closed;
		}

		public void Reset()
		{
			Depth = 0;
			endPending = false;
		}
	}
}
