using System.Collections.Generic;
using System.Linq;
using System.Text;
using Devart.Shell;
using Devart.Shell.Common.OptionGroup;
using Devart.SytaTor.Compare.MetadataProviders;

namespace Devart.SytaTor.Compare.ConsoleMode
{
	/// <summary>
	/// Writes a comparison's (or a snapshot's) command line: the command as /name; /source and
	/// /target as a database side's connection string or a snapshot's name; /schemas as
	/// source:target pairs of the included schemas joined with ";"; /compoptions and /syncoptions
	/// as name=value pairs of the options that differ from their defaults; /database and /file of
	/// a snapshot.
	/// </summary>
	public class CompareCommandLineGenerator : ConnectableCommandLineGenerator
	{
		private static readonly string[] Commands = { "schemacompare", "datacompare", "snapshot" };

		public CompareCommandLineGenerator(IIocContainer container, BaseCommandLineParameters parameters)
			: base(container, parameters)
		{
		}

		public new BaseCommandLineParameters Parameters => (BaseCommandLineParameters)base.Parameters;

		/// <summary>
		/// The line of the attributes, with the program first when the parameters ask for it.
		/// </summary>
		public string GetCommandLineText(IEnumerable<string> attributeNames)
		{
			if (Parameters.NeedAssemblyName)
			{
				return Generate(attributeNames);
			}
			var sb = new StringBuilder();
			foreach (string attributeName in attributeNames)
			{
				AppendAttributeText(sb, attributeName);
			}
			return sb.ToString().Trim();
		}

		protected override void AppendAttributeText(StringBuilder sb, string attributeName)
		{
			var compare = Parameters as CompareCommandLineParameters;
			var snapshot = Parameters as SnapshotCommandLineParameters;
			if (Commands.Contains(attributeName))
			{
				AppendFormatedAttributeText(sb, attributeName, null, false, false, false);
			}
			else if (compare != null && attributeName == "source")
			{
				AppendFormatedAttributeText(sb, attributeName, GetProviderText(compare.SourceProvider), true, false, false);
			}
			else if (compare != null && attributeName == "target")
			{
				AppendFormatedAttributeText(sb, attributeName, GetProviderText(compare.TargetProvider), true, false, false);
			}
			else if (compare != null && attributeName == "schemas")
			{
				string map = compare.SchemasMap == null ? string.Empty : string.Join(";", compare.SchemasMap.Values.Where(l => l.Count > 0 && l[0].Included).Select(l => l[0].SourceSchema + ":" + l[0].TargetSchema));
				AppendFormatedAttributeText(sb, attributeName, map, false, false, false);
			}
			else if (compare != null && attributeName == "compoptions")
			{
				AppendFormatedAttributeText(sb, attributeName, GetOptionsText(compare.ComparisonOptions, compare.DefaultComparisonOptions), true, false, false);
			}
			else if (compare != null && attributeName == "syncoptions")
			{
				AppendFormatedAttributeText(sb, attributeName, GetOptionsText(compare.SynchronizationOptions, compare.DefaultSynchronizationOptions), true, false, false);
			}
			else if (snapshot != null && attributeName == "database")
			{
				AppendFormatedAttributeText(sb, attributeName, snapshot.DatabaseName ?? string.Empty, false, false, false);
			}
			else if (snapshot != null && attributeName == "file")
			{
				AppendFileAttributeText(sb, attributeName);
			}
			else
			{
				base.AppendAttributeText(sb, attributeName);
			}
		}

		protected override string GetFileAttributeValue(string optionName)
		{
			return optionName == "file" ? (Parameters as SnapshotCommandLineParameters)?.FileName : base.GetFileAttributeValue(optionName);
		}

		private static string GetProviderText(IMetadataProvider provider)
		{
			if (provider is DatabaseMetadataProvider database)
			{
				return database.ConnectionSupport?.ConnectionString ?? string.Empty;
			}
			return provider?.DisplayName ?? string.Empty;
		}

		/// <summary>
		/// name=value;… of the group's options whose values differ from the defaults' (the group's
		/// own defaults without them).
		/// </summary>
		private static string GetOptionsText(IOptionGroup options, IOptionGroup defaults)
		{
			if (options == null)
			{
				return string.Empty;
			}
			var changed = new List<string>();
			foreach (OptionInfo option in OptionGroupInfo.FromType(options.GetType()).Options)
			{
				object value = options.GetValue(option.Id);
				object defaultValue = defaults != null ? defaults.GetValue(option.Id) : options.GetDefaultValue(option.Id);
				if (!Equals(value ?? string.Empty, defaultValue ?? string.Empty))
				{
					changed.Add(option.Id + "=" + value);
				}
			}
			return string.Join(";", changed);
		}
	}
}
