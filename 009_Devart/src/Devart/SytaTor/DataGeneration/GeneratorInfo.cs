using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Devart.Shell;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Options;

namespace Devart.SytaTor.DataGeneration
{
	/// <summary>
	/// A registered generator: its Guid (how documents name it), its class and the classes of its
	/// options, editor and preview formatter, and its texts.
	/// </summary>
	public class GeneratorInfo
	{
		public GeneratorInfo(Type type)
		{
			Type = type;
			Guid = new Guid(type.GetCustomAttribute<GuidAttribute>(false).Value);
			OptionsType = type.GetCustomAttribute<DgOptionsTypeAttribute>(true)?.OptionsType;
			PreviewFormatterType = type.GetCustomAttribute<DgPreviewFormatterAttribute>(true)?.FormatterType;
			var view = type.GetCustomAttribute<DgOptionViewAttribute>(true);
			ViewType = view?.ViewType;
			ViewModelType = view?.ViewModelType;
			GeneratedTypes = type.GetCustomAttributes<DgGeneratedTypeAttribute>(true).Select(a => a.TypeName).ToArray();
			MatchPatterns = type.GetCustomAttributes<DgMatchPatternAttribute>(true).ToArray();
			var info = type.GetCustomAttribute<DgInfoAttribute>(true);
			IsBaseGenerator = info?.IsBaseGenerator ?? false;
			Name = GetText(info?.ResourceSource, info?.Name) ?? type.Name;
			Description = GetText(info?.ResourceSource, info?.Description);
		}

		public Guid Guid { get; }

		public Type Type { get; }

		public Type OptionsType { get; }

		public string Name { get; }

		public string Description { get; }

		public bool IsBaseGenerator { get; }

		public Type ViewType { get; }

		public Type ViewModelType { get; }

		public Type PreviewFormatterType { get; }

		/// <summary>
		/// The column types (DgGeneratedType) the generator names; empty when it names none.
		/// </summary>
		public string[] GeneratedTypes { get; }

		public DgMatchPatternAttribute[] MatchPatterns { get; }

		/// <summary>
		/// Options for the column: made by their (container, column) constructor, else by the
		/// (column, settings) one, else by the (container) or the parameterless one; then given the
		/// column.
		/// </summary>
		public IGeneratorOptions CreateOptions(IIocContainer container, DgColumn column, DgSettings settings)
		{
			if (OptionsType == null)
			{
				return null;
			}
			object options;
			ConstructorInfo constructor;
			if ((constructor = OptionsType.GetConstructor(new[] { typeof(IIocContainer), typeof(DgColumn) })) != null)
			{
				options = constructor.Invoke(new object[] { container, column });
			}
			else if ((constructor = OptionsType.GetConstructor(new[] { typeof(DgColumn), typeof(DgSettings) })) != null)
			{
				options = constructor.Invoke(new object[] { column, settings });
			}
			else if ((constructor = OptionsType.GetConstructor(new[] { typeof(IIocContainer) })) != null)
			{
				options = constructor.Invoke(new object[] { container });
			}
			else if ((constructor = OptionsType.GetConstructor(Type.EmptyTypes)) != null)
			{
				options = constructor.Invoke(null);
			}
			else
			{
				throw new InvalidOperationException(string.Format(DataGenerationEngineSR.NoOptionsConstructor, OptionsType.Name, column?.Name));
			}
			var generatorOptions = options as GeneratorOptions;
			if (generatorOptions != null)
			{
				if (generatorOptions.Container == null)
				{
					generatorOptions.Container = container;
				}
				generatorOptions.Assign(column, settings);
			}
			return (IGeneratorOptions)options;
		}

		public IDataGenerator CreateGenerator(IGeneratorOptions options)
		{
			// A generator takes its options by the interface or by their own class.
			ConstructorInfo constructor = Type.GetConstructors().First(c => c.GetParameters().Length == 1 &&
				(options == null || c.GetParameters()[0].ParameterType.IsInstanceOfType(options)));
			return (IDataGenerator)constructor.Invoke(new object[] { options });
		}

		public override string ToString()
		{
			return Name;
		}

		/// <summary>
		/// The resource class's text of the key; the key itself without a resource class or such a
		/// text.
		/// </summary>
		private static string GetText(Type resourceSource, string key)
		{
			if (key == null || resourceSource == null)
			{
				return key;
			}
			PropertyInfo property = resourceSource.GetProperty(key, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
			return property?.GetValue(null) as string ?? key;
		}
	}
}
