using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Devart.Shell;

namespace Devart.SytaTor.ExecutionListener.ExecutionWarnings
{
	/// <summary>
	/// The rules of each provider: every exported type that carries [Rule], on unless the Execution
	/// Warnings page switched it off. The switches are kept in the settings file's
	/// "ExecutionWarnings" section, a Rule element for each rule.
	/// </summary>
	public class ExecutionWarningsOptions
	{
		public static ExecutionWarningsOptions Current { get; } = new ExecutionWarningsOptions();

		public IList<RuleDefinition> GetDefinitions(Guid providerId)
		{
			XElement saved = SettingsFile.Read("ExecutionWarnings");
			return ServiceManager.Exports.Where(t => Attribute.IsDefined(t, typeof(RuleAttribute))).Select(t => new RuleDefinition(t)).Select(d =>
			{
				d.Enabled = (bool?)saved?.Elements("Rule").FirstOrDefault(e => (string)e.Attribute("Name") == d.Name)?.Attribute("Enabled") ?? true;
				return d;
			}).ToList();
		}

		public IEnumerable<RuleDefinition> GetActiveDefinitions(Guid providerId, Guid categoryId)
		{
			return GetDefinitions(providerId).Where(d => d.Enabled && d.CategoryId == categoryId);
		}

		public void Save(IEnumerable<RuleDefinition> definitions)
		{
			XElement section = SettingsFile.Read("ExecutionWarnings") ?? new XElement("ExecutionWarnings");
			foreach (RuleDefinition definition in definitions)
			{
				section.Elements("Rule").Where(e => (string)e.Attribute("Name") == definition.Name).Remove();
				section.Add(new XElement("Rule", new XAttribute("Name", definition.Name), new XAttribute("Enabled", definition.Enabled)));
			}
			SettingsFile.Write(section);
		}
	}
}
