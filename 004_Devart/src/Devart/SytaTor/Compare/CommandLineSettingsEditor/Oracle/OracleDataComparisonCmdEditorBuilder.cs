/*
 * Adds an Oracle "schemas" attribute to the data comparison command-line settings editor. Each
 * override switches on the attribute key. It handles "schemas" itself and hands every other key to
 * the base builder. The schemas row is labelled from OracleCompareRes and edited through a
 * button-edit value model. It is enabled only when a schemas map exists, and its dependency check
 * needs valid, enabled source and target connections. InitializeModel must set BuilderModel first,
 * because the checker, value model and enabled-status override all read it.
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
	/// The <see cref="CmdEditorBuilderModel"/> object for schemas data comparison.
	/// </summary>
	public class OracleDataComparisonCmdEditorBuilder : DataComparisonCmdEditorBuilder
	{
		/// <summary>
		/// The constructor of the OracleDataComparisonCmdEditorBuilder class.
		/// </summary>
		/// <param name="container">The Shell container.</param>
		/// <param name="parameters">The command-line parameters.</param>
		public OracleDataComparisonCmdEditorBuilder(IIocContainer container, CompareCommandLineParameters parameters)
			: base(container, parameters)
		{
		}

		/// <summary>
		/// Appends the single schemas attribute model to the connection attributes the base builder
		/// collects.
		/// </summary>
		protected override void BuildAdditionalConnectionAttributesModel(IList<CmdAttributeModel> result)
		{
			result.Add(GetAttributeModel("schemas", null, false, true));
		}

		/// <summary>
		/// For "schemas", the returned checker yields true only when both providers are non-null
		/// and valid and the "source" and "target" entries are recorded as enabled.
		/// </summary>
		protected override AttributeDependencyChecker GetAttributeDependencyCheker(string attributeKey)
		{
			return attributeKey switch
			{
				"schemas" => parameters =>
				{
					var p = parameters as CompareCommandLineParameters;
					// Each ContainsKey check comes before its indexer read. An unrecorded source
					// or target entry therefore makes the result false instead of being looked up.
					return p.SourceProvider != null && p.TargetProvider != null &&
					       p.SourceProvider.IsValid && p.TargetProvider.IsValid &&
					       BuilderModel.AttributesToEnabledStatus.ContainsKey("source") &&
					       BuilderModel.AttributesToEnabledStatus["source"] &&
					       BuilderModel.AttributesToEnabledStatus.ContainsKey("target") &&
					       BuilderModel.AttributesToEnabledStatus["target"];
				},
				_ => base.GetAttributeDependencyCheker(attributeKey)
			};
		}

		/// <summary>
		/// Reports false for "schemas"; every other key uses the base rule.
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
		/// The schemas value is bound to BuilderModel and passed through
		/// SchemasMapAttributeDialogValueConverter.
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
		/// The cast throws InvalidCastException unless parameters is a
		/// CompareCommandLineParameters.
		/// </summary>
		protected override void InitializeModel(BaseCommandLineParameters parameters)
		{
			BuilderModel = new ComparisonOptionsEditor(Container, (CompareCommandLineParameters)parameters);
		}

		/// <summary>
		/// Schemas is enabled only when SchemasMap is non-null, so with no map the row is reported
		/// as disabled.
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
