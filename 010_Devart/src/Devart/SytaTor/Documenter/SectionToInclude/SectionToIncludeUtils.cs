using System.Collections.Generic;
using System.Linq;

namespace Devart.SytaTor.Documenter.SectionToInclude
{
	/// <summary>
	/// Gives a documentation's objects and sections their Included flags from what is to be
	/// included; what it doesn't name is included, but the databases, which are documented only
	/// when chosen.
	/// </summary>
	public static class SectionToIncludeUtils
	{
		/// <summary>
		/// The model and the objects under it (but databases).
		/// </summary>
		public static void ApplyObjectsIncluded(IDocModel model, IIncludedSection section)
		{
			if (model == null)
			{
				return;
			}
			model.Included = section.IsIncluded(UidHelper.CreateUid(model)) ?? true;
			foreach (IDocModel item in Objects(model).Where(i => i.ObjectType != "Database"))
			{
				ApplyObjectsIncluded(item, section);
			}
		}

		/// <summary>
		/// The server's databases: each is included only when the section says so.
		/// </summary>
		public static void ApplyDatabaseObjectsIncluded(IDocModel server, IIncludedSection section)
		{
			foreach (IDocModel database in server.GetMemberValue<IEnumerable<IDocModel>>("Databases") ?? Enumerable.Empty<IDocModel>())
			{
				database.Included = section.IsIncluded(UidHelper.CreateUid(database)) ?? false;
			}
		}

		/// <summary>
		/// The sections of the model and of the objects under it, under the owner's.
		/// </summary>
		public static void ApplyPropertiesIncluded(IDocModel owner, IDocModel model, IIncludedSection section)
		{
			string uid = UidHelper.CreateUid(model);
			foreach (IProperty member in model.Members.Concat(model.Properties))
			{
				if (member is IIncludable includable)
				{
					includable.Included = section.IsIncluded(uid + "." + member.Name) ?? includable.Included;
				}
			}
			foreach (IDocModel item in Objects(model))
			{
				ApplyPropertiesIncluded(model, item, section);
			}
		}

		/// <summary>
		/// The objects right under the model: its sections' and, a collection's, its own.
		/// </summary>
		public static IEnumerable<IDocModel> Objects(IDocModel model)
		{
			return model.Members.Select(m => m.Value).OfType<IEnumerable<IDocModel>>().SelectMany(items => items)
				.Concat(model as IEnumerable<IDocModel> ?? Enumerable.Empty<IDocModel>()).Distinct();
		}
	}
}
