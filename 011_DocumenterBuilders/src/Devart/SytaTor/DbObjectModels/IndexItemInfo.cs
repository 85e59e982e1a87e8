namespace Devart.SytaTor.DbObjectModels
{
	/// <summary>
	/// What an index says of one of its items: the sort direction (ASC or DESC, as the catalog's
	/// DESCEND gives it) and, for an item that is an expression rather than a column, its text.
	/// </summary>
	public class IndexItemInfo
	{
		public IndexItemInfo(string expression, string direction, bool isExpression)
		{
			Expression = expression;
			Direction = direction;
			IsExpression = isExpression;
		}

		public string Expression { get; set; }

		public string Direction { get; set; }

		public bool IsExpression { get; set; }
	}
}
