/*
 * Turns a smart tag's declarations into completion text through NameGenerator. The constructor
 * resolves the code formatter from the provider container of the environment and NameGenerator
 * from the root container. GenerateText uses only the first declaration and returns null when
 * there is none; the base version never reads smartTagType. CreateGenerationSettings hands the
 * generator the environment's default owners at the caret, the code context, the typed qualifier
 * and the statement's local declarations.
 */
using System.Collections.Generic;
using System.Linq;
using Devart.Shell;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Features.Common.Generators;

namespace Devart.SytaTor.SqlComplete.Core.Features.SmartTag
{
	/// <summary>
	/// Writes the text of a smart tag; a type no language knows gives the name of its first
	/// declaration.
	/// </summary>
	public class SmartTagTextGenerator
	{
		protected readonly IStringListEx lines;
		protected readonly ICodeFormatter formatter;
		private readonly ISqlCompleteEnvironmentDescriptor environment;

		public SmartTagTextGenerator(IIocContainer container, IStringListEx lines, ISqlCompleteEnvironmentDescriptor environment)
		{
			Container = container;
			this.lines = lines;
			this.environment = environment;
			// The environment is dereferenced here, so it may not be null.
			formatter = container[environment.FactoryId].Resolve<ICodeFormatter>();
			NameGenerator = container.Resolve<NameGenerator>();
		}

		protected IIocContainer Container { get; }

		protected NameGenerator NameGenerator { get; }

		public virtual CompletionResult GenerateText(int smartTagType, IEnumerable<IDeclaration> declarations, EntireContext context)
		{
			IDeclaration declaration = declarations.FirstOrDefault();
			if (declaration == null)
			{
				return null;
			}
			return NameGenerator.Generate(declaration, CreateGenerationSettings(context));
		}

		protected GenerationSettings CreateGenerationSettings(EntireContext context)
		{
			var settings = new GenerationSettings();
			// Default owners are taken at the context's caret position, so names can be generated
			// relative to the schema in force there.
			settings.SetValue("DefaultOwners", environment.GetDefaultOwners(context.Position));
			settings.SetValue("CodeContext", context.CodeContext);
			settings.SetValue("InputName", context.InputName);
			settings.SetValue("LocalDeclarations", context.LocalDeclarations);
			return settings;
		}
	}
}
