using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Devart.Shell;
using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Contexts;
using Devart.SytaTor.SqlComplete.Core.Features.Common.Formatter;
using Devart.SytaTor.SqlComplete.Core.Features.Common.Options;

namespace Devart.SytaTor.SqlComplete.Core.Features.Common.Generators
{
	/// <summary>
	/// The text a chosen completion item inserts: a keyword in the keyword case, a declaration's
	/// name quoted where it must be and cased by the options.
	/// </summary>
	public class NameGenerator
	{
		private static readonly Regex PlainIdentifier = new Regex(@"^[A-Za-z][A-Za-z0-9_$#]*$");

		protected readonly IIocContainer container;
		protected readonly SqlCompleteOptionGroup options;
		protected readonly SqlCompleteFormatter formatter;
		protected readonly AliasGenerator aliasGenerator;

		public NameGenerator(IIocContainer container)
		{
			this.container = container;
			options = new SqlCompleteOptionGroup(container);
			formatter = new SqlCompleteFormatter(options);
			aliasGenerator = new AliasGenerator();
		}

		public CompletionResult Generate(ICompletionItem item, GenerationSettings settings)
		{
			IDeclaration declaration = item as IDeclaration;
			string text = declaration != null
				? GenerateDeclarationInternal(declaration, settings)
				: formatter.FormatWordCase(item.Name, options.TextCase_Keyword);
			return new CompletionResult(text, text == null ? 0 : text.Length);
		}

		protected virtual string GenerateDeclarationInternal(IDeclaration declaration, GenerationSettings settings)
		{
			return Generate(settings, GetValidateOptionsByDeclaration(declaration), new NamePart(declaration));
		}

		/// <summary>
		/// The parts joined by dots, each quoted or cased as validateOptions says.
		/// </summary>
		protected string Generate(GenerationSettings settings, ValidateOptions validateOptions, params NamePart[] parts)
		{
			StringBuilder text = new StringBuilder();
			foreach (NamePart part in parts)
			{
				if (text.Length > 0)
				{
					text.Append('.');
				}
				text.Append(FormatPart(part, validateOptions));
			}
			return text.ToString();
		}

		private string FormatPart(NamePart part, ValidateOptions validateOptions)
		{
			string name = part.Name ?? string.Empty;
			bool quote = part.IsQuoted;
			if (!quote && (validateOptions & ValidateOptions.QuoteIfNeeded) != 0 && !PlainIdentifier.IsMatch(name))
			{
				quote = true;
			}
			if (!quote && (validateOptions & ValidateOptions.CaseSensitive) != 0 && name != name.ToUpperInvariant())
			{
				quote = true;
			}
			if (quote)
			{
				return "\"" + name.Replace("\"", "\"\"") + "\"";
			}
			if ((validateOptions & ValidateOptions.ApplyCase) != 0)
			{
				return formatter.FormatWordCase(name, options.TextCase_Identifier);
			}
			return name;
		}

		/// <summary>
		/// A dictionary name is case-sensitive: anything but upper case is quoted. A script name
		/// is kept as it was written unless it is no plain identifier.
		/// </summary>
		protected ValidateOptions GetValidateOptionsByDeclaration(IDeclaration declaration)
		{
			bool fromScript = declaration.Properties != null && declaration.Properties.IsPropertySupported("ScriptMoniker");
			if (fromScript)
			{
				return ValidateOptions.QuoteIfNeeded;
			}
			return ValidateOptions.QuoteIfNeeded | ValidateOptions.CaseSensitive | ValidateOptions.ApplyCase;
		}

		/// <summary>
		/// A name is qualified only when the user has typed no qualifier ("InputName") yet.
		/// </summary>
		protected bool NeedFullName(GenerationSettings settings)
		{
			return settings == null || settings.GetValue<IList<string>>("InputName").IsNullOrEmpty();
		}

		protected bool IsVariableOrParameter(BitSet type)
		{
			BitSet kinds = DeclarationType.Variable | DeclarationType.Constant | DeclarationType.Parameter |
				DeclarationType.CursorVariable | DeclarationType.CursorParameter | DeclarationType.TableVariable;
			return type != null && (type & kinds) != 0;
		}

		/// <summary>
		/// A property of the context ("CodeContext") the name is generated for; the default when
		/// there is none.
		/// </summary>
		protected T GetContextProperty<T>(GenerationSettings settings, string key)
		{
			ICodeContext context = settings == null ? null : settings.GetValue<ICodeContext>("CodeContext");
			if (context == null)
			{
				return default(T);
			}
			return context.GetProperty<T>(key);
		}
	}
}
