using System;
using System.Xml.Linq;
using Devart.Shell;

namespace Devart.SytaTor.DataGeneration
{
	/// <summary>
	/// Brings a .dgen document of an older version to the current one before it is read. Here that
	/// is raising its version; a provider's converter also renames its options.
	/// </summary>
	public class DgDocumentConverter
	{
		public DgDocumentConverter(IIocContainer container)
		{
			Container = container;
		}

		protected IIocContainer Container { get; }

		/// <summary>
		/// Whether the document is older than DgenVersion (or gives no version).
		/// </summary>
		public virtual bool NeedConvert(XDocument doc)
		{
			Version version;
			string text = doc.Root?.Attribute("Version")?.Value;
			if (text == null || !Version.TryParse(text, out version))
			{
				return true;
			}
			if (version > Version.Parse(DocSerializeModel.DgenVersion))
			{
				throw new NotSupportedException(string.Format(DataGenerationEngineSR.DocumentVersionNotSupported, text));
			}
			return version < Version.Parse(DocSerializeModel.DgenVersion);
		}

		public virtual void Convert(XDocument doc)
		{
			doc.Root.SetAttributeValue("Version", DocSerializeModel.DgenVersion);
		}
	}
}
