/*
 * Holds a static facade over shell services, plus two serializable types that describe code
 * signatures. Each Integration property reads ServiceManager again on every access, so nothing is
 * cached and results follow the current shell state. CodeSignatures converts itself to and from
 * XML through XmlSerializer, with TypeSignature entries nested in its list.
 */
using System;
using System.Windows.Forms;
using Devart.Shell;
using System.Collections.Generic;
using System.ComponentModel.Design;

namespace Devart.SytaTor.Documenter
{
	public static class Integration
	{
		/// <summary>
		/// Can be set from outside but read only inside this class, where Container passes it to
		/// ServiceManager.GetContainer.
		/// </summary>
		public static Guid Provider { private get; set; }
		public static bool IsUnloading => ServiceManager.IsUnloading;
		public static bool IsTrial => ServiceManager.Shell.ProductInfo.IsTrial();
		public static IProductInfo ProductInfo => ServiceManager.Shell.ProductInfo;
		public static IErrorListService ErrorList => ServiceManager.ErrorList;
		public static IDataConnectionService ConnectionService => ServiceManager.GetService<IDataConnectionService>();
		public static IMessageService Messages => ServiceManager.Messages;
		public static IWindowService Windows => ServiceManager.Windows;
		public static IWin32Window MainWindow => ServiceManager.MainWindow;
		public static IDocumentService Documents => ServiceManager.Documents;
		public static IImageRepository Images => ServiceManager.Images;
		public static IDispatcher SyncInvoke => ServiceManager.SyncInvoke;
		public static IOptionService Options => ServiceManager.Options;
		public static IVisualStyleService VisualStyle => ServiceManager.VisualStyle;
		public static ICategoryService Categories => ServiceManager.GetService<ICategoryService>();
		public static ICommandService Commands => ServiceManager.Commands;
		public static IShortcutManager Shortcuts => ServiceManager.Shortcuts;
		/// <summary>
		/// Checks registration first and returns null when no IExplorerService is registered. The
		/// cast requires the shell container to implement IIocContainerBuilder as well.
		/// </summary>
		public static IExplorerService ExplorerService => ((IIocContainerBuilder)ServiceManager.Container).IsRegistered<IExplorerService>() ? ServiceManager.Container.Resolve<IExplorerService>() : null;
		public static IIocContainer Container => ServiceManager.GetContainer(Provider);
	}

	[Serializable]
	public class TypeSignature
	{
		/// <summary>
		/// All four lists start empty, so a new signature has no null lists, though the public
		/// setters can replace them.
		/// </summary>
		public TypeSignature()
		{
			InheritInterfaces = new List<string>();
			InheritObjects = new List<string>();
			Methods = new List<string>();
			Properties = new List<string>();
		}

		public string TypeName { get; set; }
		public string Name { get; set; }
        public List<string> InheritInterfaces { get; set; }

        public List<string> InheritObjects { get; set; }

        public List<string> Methods { get; set; }

        public List<string> Properties { get; set; }
    }

    [Serializable]
    public class CodeSignatures
	{
		/// <summary>
		/// ExceptionMessages is left null here, unlike the other two lists.
		/// </summary>
		public CodeSignatures()
		{
            ReferenceAssemblies = new List<string>();
            TypeSignatureList = new List<TypeSignature>();
        }

        public List<string> ReferenceAssemblies { get; set; }

        public List<TypeSignature> TypeSignatureList { get; set; }

        public List<string> ExceptionMessages { get; set; }

        /// <summary>
        /// ToString returns the whole object as XML text rather than a short description;
        /// FromString turns that text back into an object.
        /// </summary>
        public override string ToString()
        {
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(CodeSignatures));
            using (System.IO.StringWriter sw = new System.IO.StringWriter())
            {
                serializer.Serialize(sw, this);
                return sw.ToString();
            }
        }

        public static CodeSignatures FromString(string code)
        {
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(CodeSignatures));
            using (System.IO.StringReader sw = new System.IO.StringReader(code))
            {
                // XmlSerializer throws InvalidOperationException when the text is not valid XML
                // for this type.
                return (CodeSignatures)serializer.Deserialize(sw);
            }
        }
    }
}
