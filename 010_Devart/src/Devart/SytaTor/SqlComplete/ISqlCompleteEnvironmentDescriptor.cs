using System;
using System.Collections.Generic;
using System.Drawing;

namespace Devart.SytaTor
{
	/// <summary>
	/// What SQL completion needs of an editor's host: the provider (FactoryId), the editor's scope
	/// and the scopes whose names it may offer, the connection, and at a caret position the default
	/// owners of unqualified names and the script's state.
	/// </summary>
	public interface ISqlCompleteEnvironmentDescriptor
	{
		Guid FactoryId { get; }

		string ActiveScope { get; }

		IList<string> LegalScopes { get; }

		IDataConnectionSupport ConnectionSupport { get; }

		IDefaultNameMap GetDefaultOwners(Point caretPosition);

		ISqlScriptState GetScriptState(Point caretPosition);
	}
}
