using System.Collections.Generic;
using System.Linq;
using Devart.Shell;
using Devart.SytaTor.Compare.ConsoleMode;
using Devart.SytaTor.UI.CommandLineSettingsEditor;
using Devart.SytaTor.UI.CommandLineSettingsEditor.Models;

namespace Devart.SytaTor.Compare.CommandLineSettingsEditor
{
	/// <summary>
	/// The "save as command line" editor of a comparison: the attributes of its model (the
	/// connection attributes first, those the provider adds right after them, each once), each
	/// written when the parameters give it a value and what it depends on is written.
	/// </summary>
	public abstract class ComparisonCmdEditorBuilder : CmdEditorBuilder
	{
		protected ComparisonCmdEditorBuilder(IIocContainer container, CompareCommandLineParameters parameters)
			: base(container, parameters)
		{
			InitializeModel(parameters);
		}

		public CmdEditorBuilderModel BuilderModel { get; protected set; }

		protected CompareCommandLineParameters CompareParameters => (CompareCommandLineParameters)Parameters;

		public override string MainAttributeName => CompareParameters.ComparisonType == ComparisonType.Schemas ? "schemacompare" : "datacompare";

		protected override IEnumerable<string> AttributeKeys => BuilderModel.AttributeKeys.Where(k => k != MainAttributeName);

		protected override ConnectableCommandLineGenerator CreateGenerator()
		{
			return new CompareCommandLineGenerator(Container, CompareParameters);
		}

		protected virtual void InitializeModel(BaseCommandLineParameters parameters)
		{
			BuilderModel = new ComparisonCmdEditorModel(Container, (CompareCommandLineParameters)parameters);
		}

		protected override IList<CmdAttributeModel> BuildAttributesModel()
		{
			var result = new List<CmdAttributeModel>();
			BuilderModel.AttributesToEnabledStatus.Clear();
			BuilderModel.AttributeValues.Clear();
			foreach (string key in AttributeKeys.Where(k => result.All(a => a.AttributeKey != k)))
			{
				result.Add(GetAttributeModel(key, null, false, !GetAttributeInputState(key)));
				if (key == "target")
				{
					BuildAdditionalConnectionAttributesModel(result);
				}
			}
			return result;
		}

		/// <summary>
		/// Adds the provider's attributes after the connection ones.
		/// </summary>
		protected virtual void BuildAdditionalConnectionAttributesModel(IList<CmdAttributeModel> result)
		{
		}

		/// <summary>
		/// The attribute, written when it is required or the parameters give it (and what it
		/// depends on allows it); one edited through a value editor gets it.
		/// </summary>
		protected CmdAttributeModel GetAttributeModel(string attributeKey, string toolTip, bool required, bool hasValueEditor)
		{
			AttributeDependencyChecker checker = GetAttributeDependencyCheker(attributeKey);
			bool enabled = (required || GetAttributeEnabledStatus(attributeKey)) && (checker == null || checker(Parameters));
			BuilderModel.AttributesToEnabledStatus[attributeKey] = enabled;
			if (hasValueEditor)
			{
				CmdAttributeValueModel value = GetAttributeValueModel(attributeKey);
				if (value != null)
				{
					BuilderModel.AttributeValues[attributeKey] = value;
				}
			}
			return new CmdAttributeModel(attributeKey, GetAttributeName(attributeKey), enabled) { CustomAttributeToolTip = toolTip };
		}

		protected virtual AttributeDependencyChecker GetAttributeDependencyCheker(string attributeKey)
		{
			return null;
		}

		/// <summary>
		/// Whether the attribute's value is typed in (else a value editor gives it).
		/// </summary>
		protected virtual bool GetAttributeInputState(string attributeKey)
		{
			return true;
		}

		protected virtual CmdAttributeValueModel GetAttributeValueModel(string attributeKey)
		{
			return null;
		}

		/// <summary>
		/// Whether the parameters give the attribute a value.
		/// </summary>
		protected virtual bool GetAttributeEnabledStatus(string attributeKey)
		{
			switch (attributeKey)
			{
				case "source":
					return CompareParameters.SourceProvider != null;
				case "target":
					return CompareParameters.TargetProvider != null;
				case "compoptions":
					return CompareParameters.ComparisonOptions != null;
				case "syncoptions":
					return CompareParameters.SynchronizationOptions != null;
				default:
					return false;
			}
		}
	}
}
