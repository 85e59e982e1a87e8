/*
 * Maps Oracle-specific image identifiers to SVG file names for HTML output, e.g. MaterializedView
 * to mview.svg, and passes every other identifier to the base HtmlImageProvider.
 */
using Devart.SytaTor.Documenter;

namespace DocumenterBuilders
{
	internal class OracleHtmlImageProvider : HtmlImageProvider
	{
		public override string GetImage(string imageId)
		{
			string key;

			switch (imageId)
			{
				case "ObjectType":
					key = "objecttype.svg";
					break;
				case "CollectionType":
					// CollectionType reuses the array-type image.
					key = "arraytype.svg";
					break;
				case "Profile":
					key = "profile.svg";
					break;
                case "MaterializedView":
                    key = "mview.svg";
                    break;
                case "MaterializedViewLog":
                    key = "mviewlog.svg";
                    break;
                default:
					key = base.GetImage(imageId);
					break;
			}

			return key;
		}
	}
}
