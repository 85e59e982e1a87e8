using System.Collections.Generic;
using System.Linq;

namespace Devart.SytaTor
{
	/// <summary>
	/// A script read as its statements.
	/// </summary>
	public interface IDbScript
	{
		IList<ISqlStatement> Statements { get; }
	}

	/// <summary>
	/// A script split as the SQL document runs it (SqlScriptSplitter).
	/// </summary>
	public class SqlScript : IDbScript
	{
		public SqlScript(string text)
		{
			Statements = SqlScriptSplitter.Split(text).Cast<ISqlStatement>().ToList();
		}

		public IList<ISqlStatement> Statements { get; }
	}
}
