namespace Devart.SytaTor.DbObjectModels
{
	/// <summary>
	/// The kinds of index, as the catalog's INDEX_TYPE names them. The readers call them by two
	/// sets of names (Normal or Default, IotTop or IOT, …): each pair is one kind.
	/// </summary>
	public enum IndexTypes
	{
		Normal,
		Default = Normal,
		FunctionBasedNormal,
		Bitmap,
		FunctionBasedBitmap,
		BitmapFunctionBased = FunctionBasedBitmap,
		Domain,
		DomainIndex = Domain,
		IotTop,
		IOT = IotTop,
		Lob,
		LOB = Lob
	}
}
