using System.Collections.Generic;
using System.Linq;
using Devart.Shell;

namespace Devart.SytaTor.Documenter
{
	/// <summary>
	/// The provider's helpers of the documentation model: the databases to document, the
	/// objects of a documentation object by kind, the text of loading a database, the options of
	/// the objects' scripts.
	/// </summary>
	public class DocModelUtils
	{
		public DocModelUtils(IIocContainer container)
		{
			Container = container;
		}

		public IIocContainer Container { get; }

		public virtual string DatabaseLoading => DocumenterSR.DatabaseLoading;

		/// <summary>
		/// The options of the scripts in a document (the provider's own).
		/// </summary>
		public virtual void TuneDocModelSqlScriptOption(ISchemaComparisonOptions options)
		{
		}

		/// <summary>
		/// The databases of the root's servers: all of them (each is included), or only those
		/// already included.
		/// </summary>
		public IEnumerable<IDocModel> GetDatabasesForDocumentation(DocModel root, bool onlyIncluded)
		{
			var databases = new List<IDocModel>();
			foreach (IDocModel server in root.GetMemberValue<IEnumerable<IDocModel>>("Servers") ?? Enumerable.Empty<IDocModel>())
			{
				foreach (IDocModel database in server.GetMemberValue<IEnumerable<IDocModel>>("Databases") ?? Enumerable.Empty<IDocModel>())
				{
					if (onlyIncluded && !database.Included)
						continue;
					server.Included = database.Included = true;
					databases.Add(database);
				}
			}
			return databases;
		}

		/// <summary>
		/// Adds the objects under the documentation object (in its sections, at any depth) to the
		/// lists of their kinds.
		/// </summary>
		public static void ExtractCollections(IDictionary<string, IList<IDocModel>> collections, IDocModel docModel)
		{
			foreach (IProperty member in docModel.Members)
			{
				if (!(member.Value is IEnumerable<IDocModel> items))
					continue;
				foreach (IDocModel item in items)
				{
					if (!collections.TryGetValue(item.ObjectType, out IList<IDocModel> list))
						collections[item.ObjectType] = list = new List<IDocModel>();
					list.Add(item);
					ExtractCollections(collections, item);
				}
			}
		}
	}
}
