using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Features.Common;

namespace Devart.SytaTor.SqlComplete.Core.Contexts
{
	/// <summary>
	/// A data type: the system types and the user types, with their owners.
	/// </summary>
	public class DataTypeContext : CodeContext
	{
		private SyntaxSchemaWrapper syntaxSchemaWrapper;

		public DataTypeContext(CodeContexts id)
			: base(id, DeclarationType.SystemDataType | DeclarationType.Sql92DataType | DeclarationType.UserDataType,
				DeclarationType.Package | DeclarationType.Database)
		{
		}

		/// <summary>
		/// The block words of the Oracle provider's syntax schema.
		/// </summary>
		protected SyntaxSchemaWrapper SyntaxSchemaWrapper
		{
			get
			{
				if (syntaxSchemaWrapper == null)
				{
					syntaxSchemaWrapper = new SyntaxSchemaWrapper(
						Devart.Shell.ServiceManager.GetContainer(SytaTor.Constants.OracleProviderId).Resolve<LanguageService.ISyntaxSchema>());
				}
				return syntaxSchemaWrapper;
			}
		}

		public override bool IsKeywordAllowed(KeywordItem item)
		{
			return base.IsKeywordAllowed(item) || !ExcludeDataType(item);
		}

		/// <summary>
		/// Whether a keyword is left out as not naming a data type.
		/// </summary>
		protected virtual bool ExcludeDataType(KeywordItem item)
		{
			return !ContextKeywords.DataType.Contains(item.Text);
		}
	}
}
