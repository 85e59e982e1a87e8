using System.Globalization;
using Devart.Shell;
using Devart.SytaTor.SqlComplete.Core.Features.Common.Options;

namespace Devart.SytaTor.SqlComplete.Core.Features.Common.Formatter
{
	/// <summary>
	/// Gives inserted words the case the completion options ask for.
	/// </summary>
	public class SqlCompleteFormatter
	{
		public SqlCompleteFormatter(IOptionGroup options)
		{
			Options = options;
		}

		public IOptionGroup Options { get; }

		/// <summary>
		/// Pascal case capitalizes each part between underscores and lowers the rest.
		/// </summary>
		public string FormatWordCase(string word, TextCase textCase)
		{
			if (string.IsNullOrEmpty(word))
			{
				return word;
			}
			switch (textCase)
			{
				case TextCase.Upper:
					return word.ToUpper(CultureInfo.InvariantCulture);
				case TextCase.Lower:
					return word.ToLower(CultureInfo.InvariantCulture);
				case TextCase.Pascal:
					char[] chars = word.ToLower(CultureInfo.InvariantCulture).ToCharArray();
					for (int i = 0; i < chars.Length; i++)
					{
						if (i == 0 || chars[i - 1] == '_')
						{
							chars[i] = char.ToUpper(chars[i], CultureInfo.InvariantCulture);
						}
					}
					return new string(chars);
				default:
					return word;
			}
		}
	}
}
