namespace Devart.Shell.Compare
{
	/// <summary>
	/// Specifies the type of a compared item.
	/// </summary>
	public enum ComparedItemType
	{
		/// <summary>
		/// No valid item, as in <see cref="ComparedItemInfo.Empty"/>.
		/// </summary>
		None,

		/// <summary>
		/// An ordinary item given by its file name.
		/// </summary>
		Common
	}
}
