/*
 * Keeps texts attached to objects without keeping the objects alive: ConditionalWeakTable drops an
 * entry once its key object is collected. Model texts are stored per model in int-numbered slots,
 * while other objects get a single text each, set by AddObject.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Devart.SytaTor
{
	/// <summary>
	/// The texts in memory, for as long as their models live.
	/// </summary>
	public class TextCache : ITextCache
	{
		public TextCache()
		{
		}

		/// <summary>
		/// The cache of the product's documents.
		/// </summary>
		public TextCache(Devart.Shell.ProductInfo productInfo)
		{
		}

		private readonly ConditionalWeakTable<IDbObjectModel, Dictionary<int, string>> texts = new ConditionalWeakTable<IDbObjectModel, Dictionary<int, string>>();
		private readonly ConditionalWeakTable<object, string> objectTexts = new ConditionalWeakTable<object, string>();

		public void SetText(IDbObjectModel model, int slot, string text)
		{
			// Creates the model's slot dictionary on first use; the lock guards concurrent writes
			// and reads of the same model's slots.
			Dictionary<int, string> slots = texts.GetOrCreateValue(model);
			lock (slots)
				slots[slot] = text;
		}

		public string GetText(IDbObjectModel model, int slot)
		{
			// A model that was never given a text yields null.
			if (!texts.TryGetValue(model, out Dictionary<int, string> slots))
				return null;
			lock (slots)
				return slots.TryGetValue(slot, out string text) ? text : null;
		}

		public void AddObject(object obj, string moniker)
		{
			// ConditionalWeakTable.Add throws on an existing key, so the old text is removed
			// first; calling again therefore replaces the text.
			objectTexts.Remove(obj);
			objectTexts.Add(obj, moniker);
		}

		public string GetObjectText(object obj) => objectTexts.TryGetValue(obj, out string text) ? text : null;
	}
}
