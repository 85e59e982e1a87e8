/*
 * Extends the schema comparison command-line settings editor with an Oracle "schemas" attribute
 * for mapping schemas. Every override checks the attribute key, answers for "schemas" and
 * delegates all other keys to SchemaComparisonCmdEditorBuilder. The attribute is added via
 * BuildAdditionalConnectionAttributesModel and named by OracleCompareRes. It is edited through a
 * button-edit model and counts as enabled once a schemas map is set. BuilderModel, created in
 * InitializeModel, is shared state read by the dependency checker, the value model and the
 * enabled-status rule.
 */
using System.Collections.Generic;

using CompareEditorModels;

using Devart.SytaTor.Compare.CommadLineSettingsEditor;
using Devart.SytaTor.Compare.ConsoleMode;
using Devart.SytaTor.Oracle;
using Devart.SytaTor.Resources.Oracle;
using Devart.SytaTor.UI.CommandLineSettingsEditor;
using Devart.SytaTor.UI.CommandLineSettingsEditor.Interfaces;
using Devart.SytaTor.UI.CommandLineSettingsEditor.Models;

using Devart.Shell;

using CompareRes = Devart.SytaTor.CompareRes;

namespace Devart.SytaTor.Compare.CommandLineSettingsEditor.Oracle
{
	/// <summary>
	/// The <see cref="CmdEditorBuilderModel"/> object for schemas comparison.
	/// </summary>
	public class OracleSchemaComparisonCmdEditorBuilder : SchemaComparisonCmdEditorBuilder
	{
		/// <summary>
		/// The constructor of the OracleSchemaComparisonCmdEditorBuilder class.
		/// </summary>
		/// <param name="container">The Shell container.</param>
		/// <param name="parameters">The command-line parameters.</param>
		public OracleSchemaComparisonCmdEditorBuilder(IIocContainer container, CompareCommandLineParameters parameters)
			: base(container, parameters)
		{
		}

		/// <summary>
		/// Adds the schemas attribute model to the connection attribute list built by the base
		/// class.
		/// </summary>
		protected override void BuildAdditionalConnectionAttributesModel(IList<CmdAttributeModel> result)
		{
			result.Add(GetAttributeModel("schemas", null, false, true));
		}

		/// <summary>
		/// The schemas checker depends on the connection state. It passes only if both providers
		/// exist and are valid and both "source" and "target" are marked enabled in BuilderModel.
		/// </summary>
		protected override AttributeDependencyChecker GetAttributeDependencyCheker(string attributeKey)
		{
			return attributeKey switch
			{
				"schemas" => (parameters =>
				{
					var p = parameters as CompareCommandLineParameters;
					// Providers are tested for null before IsValid is read. Each key is tested
					// with ContainsKey before the indexer, so a missing entry short-circuits to
					// false.
					return p.SourceProvider != null && p.TargetProvider != null &&
					       p.SourceProvider.IsValid && p.TargetProvider.IsValid &&
					       BuilderModel.AttributesToEnabledStatus.ContainsKey("source") &&
					       BuilderModel.AttributesToEnabledStatus["source"] &&
					       BuilderModel.AttributesToEnabledStatus.ContainsKey("target") &&
					       BuilderModel.AttributesToEnabledStatus["target"];
				}),
				_ => base.GetAttributeDependencyCheker(attributeKey)
			};
		}

		/// <summary>
		/// The schemas input state is fixed at false.
		/// </summary>
		protected override bool GetAttributeInputState(string attributeKey)
		{
			return attributeKey switch
			{
				"schemas" => false,
				_ => base.GetAttributeInputState(attributeKey)
			};
		}

		protected override string GetAttributeName(string attributeKey)
		{
			return attributeKey switch
			{
				"schemas" => OracleCompareRes.ComparisonCommandLineSettingsEditor_SchemasMapping,
				_ => base.GetAttributeName(attributeKey)
			};
		}

		/// <summary>
		/// A button-edit model wraps BuilderModel with a schemas-map converter for this value.
		/// </summary>
		protected override CmdAttributeValueModel GetAttributeValueModel(string attributeKey)
		{
			return attributeKey switch
			{
				"schemas" => new CmdAttributeButtonEditValueModel(BuilderModel, new SchemasMapAttributeDialogValueConverter()),
				_ => base.GetAttributeValueModel(attributeKey)
			};
		}

		/// <summary>
		/// The parameters must be CompareCommandLineParameters, or the cast throws.
		/// </summary>
		protected override void InitializeModel(BaseCommandLineParameters parameters)
		{
			BuilderModel = new ComparisonOptionsEditor(Container, (CompareCommandLineParameters)parameters);
		}

		/// <summary>
		/// The enabled status for "schemas" follows whether SchemasMap has been assigned.
		/// </summary>
		protected override bool GetAttributeEnabledStatus(string attributeKey)
		{
			return attributeKey switch
			{
				"schemas" => ((CompareCommandLineParameters)BuilderModel.Parameters).SchemasMap != null,
				_ => base.GetAttributeEnabledStatus(attributeKey)
			};
		}
	}
}
