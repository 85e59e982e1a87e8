/*
 * Registers an object with a text cache under a moniker when constructed. After that, it produces
 * the object's cached text whenever it is converted to string, either implicitly or through
 * ToString.
 */
using Devart.Shell;

namespace Devart.SytaTor.Documenter.IntegrationSupport
{
	class LinkFormatter
	{
		private ITextCache cache;
		private object obj;

		public LinkFormatter(ITextCache cache, object obj, string moniker)
		{
			this.cache = cache;
			this.obj = obj;
			this.cache.AddObject(obj, moniker);
		}

		public static implicit operator string(LinkFormatter value)
		{
			return value.ToString();
		}

		public override string ToString()
		{
			return cache.GetObjectText(obj);
		}
	}
}
