using Devart.Data.Oracle;

namespace Devart.SytaTor.SchemaTools
{
	/// <summary>
	/// A BFILE's locator as an INSERT writes it: BFILENAME('directory', 'file').
	/// </summary>
	public class BFileName
	{
		public BFileName(OracleBFile file)
		{
			DirectoryAlias = file.DirectoryName;
			FileName = file.FileName;
		}

		public string DirectoryAlias { get; }

		public string FileName { get; }

		public override string ToString()
		{
			return "BFILENAME('" + DirectoryAlias?.Replace("'", "''") + "', '" + FileName?.Replace("'", "''") + "')";
		}
	}
}
