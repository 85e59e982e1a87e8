using Devart.SytaTor;

namespace Devart.SytaTor.DataGeneration.Oracle
{
	/// <summary>
	/// A fetcher of the children (columns) of one kind of root object: the roots are looked up by
	/// name in the kind's collection, from where the last one was found.
	/// </summary>
	internal abstract class ColumnsFetcherBase : ChildObjectFetcher
	{
		private ModelCursor roots;

		protected ColumnsFetcherBase(DbObjectType type, string name) : base(type, name)
		{
		}

		public override void BeforeFetch()
		{
			base.BeforeFetch();
			// The cursor starts at the collection's first model on each fetch.
			roots = new ModelCursor(Context.GetCollection(this, objectType));
		}

		protected override IDbObjectModel FindRootModel(string rootName)
		{
			return FindByName(roots.Models, rootName, ref roots.Position);
		}

		/// <summary>
		/// The text without what stands in parentheses: "TIMESTAMP(6) WITH TIME ZONE" gives
		/// "TIMESTAMP WITH TIME ZONE".
		/// </summary>
		internal static string RemoveParenthesizedText(string text)
		{
			string result = string.Empty;
			string[] parts = text.Split('(', ')');
			// Splitting on both brackets leaves the text outside them at the even indexes.
			for (int i = 0; i < parts.Length; i += 2)
			{
				result += parts[i];
			}
			return result;
		}
	}
}
