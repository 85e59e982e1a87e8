using Devart.Shell;
using Devart.SytaTor.LanguageService;

namespace Devart.SytaTor.SqlComplete.Core
{
	/// <summary>
	/// The block words of the Oracle provider's syntax schema, for the root container (the schema
	/// is registered in the provider's container only).
	/// </summary>
	internal class ProviderSyntaxSchemaWrapper : SyntaxSchemaWrapper
	{
		public ProviderSyntaxSchemaWrapper()
			: base(ServiceManager.GetContainer(SytaTor.Constants.OracleProviderId).Resolve<ISyntaxSchema>())
		{
		}
	}
}
