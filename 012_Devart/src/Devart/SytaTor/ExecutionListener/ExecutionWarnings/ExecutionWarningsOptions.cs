using System;
using System.Collections.Generic;
using System.Linq;
using Devart.Shell;

namespace Devart.SytaTor.ExecutionListener.ExecutionWarnings
{
	/// <summary>
	/// The rules of each provider: every exported type that carries [Rule], on until switched off.
	/// </summary>
	public class ExecutionWarningsOptions
	{
		private readonly Dictionary<Guid, List<RuleDefinition>> definitions = new Dictionary<Guid, List<RuleDefinition>>();

		public static ExecutionWarningsOptions Current { get; } = new ExecutionWarningsOptions();

		public IList<RuleDefinition> GetDefinitions(Guid providerId)
		{
			lock (definitions)
			{
				List<RuleDefinition> list;
				if (!definitions.TryGetValue(providerId, out list))
				{
					list = ServiceManager.Exports.Where(t => Attribute.IsDefined(t, typeof(RuleAttribute))).Select(t => new RuleDefinition(t)).ToList();
					definitions.Add(providerId, list);
				}
				return list;
			}
		}

		public IEnumerable<RuleDefinition> GetActiveDefinitions(Guid providerId, Guid categoryId)
		{
			return GetDefinitions(providerId).Where(d => d.Enabled && d.CategoryId == categoryId);
		}
	}
}
