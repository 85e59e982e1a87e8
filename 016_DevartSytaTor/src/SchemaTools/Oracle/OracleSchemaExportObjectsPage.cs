/*
 * Makes the Oracle export object list show each object's bare Name.
 */
using Devart.Shell;

namespace Devart.SytaTor.SchemaTools.Oracle
{
	internal class OracleSchemaExportObjectsPage : SchemaExportObjectsPage
	{
		public OracleSchemaExportObjectsPage(IWizard wizard)
			: base(wizard)
		{
			this.objectSelectControl.GetObjectNameFunc = obj => obj.Name;
		}
	}
}
