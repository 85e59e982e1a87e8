namespace Devart.ComponentModel
{
	/// <summary>
	/// A hash code of several values (a null counts as 0).
	/// </summary>
	public static class HashCodeBuilder
	{
		public static int BuildHashCode(params object[] values)
		{
			unchecked
			{
				int hash = 17;
				foreach (object value in values)
					hash = hash * 31 + (value?.GetHashCode() ?? 0);
				return hash;
			}
		}
	}
}
