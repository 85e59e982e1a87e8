using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Devart.Shell;

namespace Devart.SytaTor
{
	/// <summary>
	/// Writes the command line of a console command from its parameters: the program (under Mono,
	/// mono "program"), then each attribute named, as /name, /name:value or /name:"value" (a value
	/// with a space is always quoted); an attribute without a value is left out. The connection is
	/// the base's, the rest the command's (AppendAttributeText).
	/// </summary>
	public class ConnectableCommandLineGenerator
	{
		public ConnectableCommandLineGenerator(IIocContainer container, ConnectableCommandLineParameters parameters)
		{
			Container = container;
			Parameters = parameters;
		}

		public IIocContainer Container { get; }

		public ConnectableCommandLineParameters Parameters { get; }

		public string Generate(IEnumerable<string> attributeNames)
		{
			var sb = new StringBuilder((Devart.Windows.Environment.OperatingSystem.Local.Emulation == Devart.Windows.Environment.Emulation.Mono ? "mono " : string.Empty)
				+ "\"" + Application.ExecutablePath + "\"");
			foreach (string attributeName in attributeNames)
			{
				AppendAttributeText(sb, attributeName);
			}
			return sb.ToString();
		}

		protected virtual void AppendAttributeText(StringBuilder sb, string attributeName)
		{
			if (attributeName == "connection")
			{
				AppendFormatedAttributeText(sb, attributeName, Parameters.ConnectionString, true, false, false);
			}
		}

		/// <summary>
		/// A null value writes the name alone; an empty one nothing, unless allowEmpty.
		/// </summary>
		protected void AppendFormatedAttributeText(StringBuilder sb, string attributeName, string value, bool quoted, bool allowEmpty, bool lowerCase)
		{
			if (value == null)
			{
				sb.Append(" /").Append(attributeName);
				return;
			}
			if (value.Length == 0 && !allowEmpty)
			{
				return;
			}
			if (lowerCase)
			{
				value = value.ToLowerInvariant();
			}
			sb.Append(" /").Append(attributeName).Append(':');
			sb.Append(quoted || value.Length == 0 || value.IndexOf(' ') >= 0 ? "\"" + value + "\"" : value);
		}

		protected void AppendFileAttributeText(StringBuilder sb, string attributeName)
		{
			AppendFormatedAttributeText(sb, attributeName, GetFileAttributeValue(attributeName) ?? string.Empty, true, false, false);
		}

		/// <summary>
		/// The path of a file attribute's file.
		/// </summary>
		protected virtual string GetFileAttributeValue(string optionName)
		{
			return null;
		}
	}
}
