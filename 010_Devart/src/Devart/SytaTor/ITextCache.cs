namespace Devart.SytaTor
{
	/// <summary>
	/// Keeps the long texts of models (source, queries, scripts) apart from them, each under its
	/// model and a slot number.
	/// </summary>
	public interface ITextCache
	{
		void SetText(IDbObjectModel model, int slot, string text);

		/// <summary>
		/// The text kept for the model in the slot, or null.
		/// </summary>
		string GetText(IDbObjectModel model, int slot);

		/// <summary>
		/// Keeps an object's text (a link's), its moniker.
		/// </summary>
		void AddObject(object obj, string moniker);

		/// <summary>
		/// The text kept for the object, or null.
		/// </summary>
		string GetObjectText(object obj);
	}

	public static class TextCacheExtensions
	{
		/// <summary>
		/// Keeps the text in the cache, which becomes the model's.
		/// </summary>
		public static void SetCachedString(this IDbObjectModel model, int slot, string text, ITextCache cache)
		{
			model.TextCache = cache;
			cache.SetText(model, slot, text);
		}

		public static string GetCachedString(this IDbObjectModel model, int slot, ITextCache cache) => cache.GetText(model, slot);
	}
}
