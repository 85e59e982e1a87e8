/*
 * Upgrades saved Oracle data-generation project XML to the current document version. NeedConvert
 * first defers to the base converter and then, for documents at version 5.0 or lower, looks for
 * generator options stored under the shared type names or Oracle synchronization options carrying
 * DropKeys. Convert runs the base upgrade when it is needed, stamps the current version, renames
 * each shared xsi:type to its Oracle-specific options class and adds the elements those options
 * expect. Both methods register the same xsi prefix, which every XPath query here relies on.
 */
using System.Xml.Linq;
using System.Xml.XPath;
using Devart.SytaTor.DataGeneration;
using Devart.SytaTor.DataGeneration.Options;
using Devart.SytaTor.DataGeneration.Oracle.Options;
using Devart.SytaTor.DataGeneration.Serialization;
using Devart.Shell;
using System;
using System.Xml;

namespace Devart.SytaTor.DataGeneration.Oracle
{
    internal sealed class OracleDocumentConverter : DgDocumentConverter
    {
        public OracleDocumentConverter(IIocContainer iocContainer) : base(iocContainer)
        {
        }

        public override bool NeedConvert(XDocument doc)
        {
            if (base.NeedConvert(doc))
                return true;

            // The version is read from the root's Version attribute; a document above 5.0 is
            // converted only if the base converter asks for it.
            if (Version.Parse(doc.Root.Attribute("Version").Value) <= new Version(5, 0))
            {
                var manager = new XmlNamespaceManager(new NameTable());
                manager.AddNamespace("xsi", "http://www.w3.org/2001/XMLSchema-instance");

                // Any one legacy marker is enough; the checks stop at the first match, left to
                // right.
                return HasFilesFolderGeneratorOptions(doc, manager) || HasTextFileGeneratorOptions(doc, manager) || HasShuffledTextGeneratorOptions(doc, manager) || HasDatabaseTableValuesGeneratorOptions(doc, manager) || HasXmlGeneratorOptions(doc, manager) || HasSynchronizationOptionsToConvert(doc, manager);
            }

            return false;
        }

        public override void Convert(XDocument doc)
        {
            // Calls the base check directly, so the shared upgrade runs only when the base
            // converter needs it, whatever the Oracle-specific checks found.
            if (base.NeedConvert(doc))
                base.Convert(doc);

            var manager = new XmlNamespaceManager(new NameTable());
            manager.AddNamespace("xsi", "http://www.w3.org/2001/XMLSchema-instance");

            // The renaming below does not look at the version, so Convert rewrites matching
            // elements whatever version the document had.
            doc.Root.SetAttributeValue("Version", DocSerializeModel.DgenVersion);

            foreach (var generatorOptions in doc.Root.XPathSelectElements("//GeneratorOptions[@xsi:type='FilesFolderGeneratorOptions']", manager))
            {
                // The XPath matched on xsi:type, but the rename goes through the first attribute;
                // an element whose first attribute holds another value is skipped, so this relies
                // on xsi:type being written first.
                if (!generatorOptions.HasAttributes ||
                    generatorOptions.FirstAttribute.Value != "FilesFolderGeneratorOptions")
                    continue;
                generatorOptions.FirstAttribute.Value = nameof(OracleFilesFolderGeneratorOptions);
            }

            foreach (var generatorOptions in doc.Root.XPathSelectElements("//GeneratorOptions[@xsi:type='TextFileGeneratorOptions']", manager))
            {
                if (!generatorOptions.HasAttributes ||
                    generatorOptions.FirstAttribute.Value != "TextFileGeneratorOptions")
                    continue;
                generatorOptions.FirstAttribute.Value = nameof(OracleTextFileGeneratorOptions);
            }

            foreach (var generatorOptions in doc.Root.XPathSelectElements("//GeneratorOptions[@xsi:type='ShuffledTextGeneratorOptions']", manager))
            {
                if (!generatorOptions.HasAttributes ||
                    generatorOptions.FirstAttribute.Value != "ShuffledTextGeneratorOptions")
                    continue;
                generatorOptions.FirstAttribute.Value = nameof(OracleShuffledTextGeneratorOptions);
            }

            foreach (var generatorOptions in doc.Root.XPathSelectElements("//GeneratorOptions[@xsi:type='XmlGeneratorOptions']", manager))
            {
                if (!generatorOptions.HasAttributes ||
                    generatorOptions.FirstAttribute.Value != "XmlGeneratorOptions")
                    continue;
                generatorOptions.FirstAttribute.Value = nameof(OracleXmlGeneratorOptions);
            }

            foreach (var generatorOptions in doc.Root.XPathSelectElements("//GeneratorOptions[@xsi:type='DatabaseTableValuesGeneratorOptions']", manager))
            {
                if (!generatorOptions.HasAttributes ||
                    generatorOptions.FirstAttribute.Value != "DatabaseTableValuesGeneratorOptions")
                    continue;
                // Besides the rename, these options gain an IsTable element set to true.
                generatorOptions.FirstAttribute.Value = nameof(OracleDatabaseTableValuesGeneratorOptions);
                generatorOptions.Add(new XElement("IsTable", "true"));
            }

            // Only the first matching synchronization options element is examined; when it has
            // DropKeys, a DropCheckConstraints element set to true is appended.
            var syncOptions = doc.Root.XPathSelectElement("//SynchronizationOptions[@xsi:type='OracleDataSynchronizationOptions']", manager);
            if (syncOptions != null && syncOptions.Element("DropKeys") != null)
            {
                syncOptions.Add(new XElement("DropCheckConstraints", "true"));
            }
        }

        private bool HasFilesFolderGeneratorOptions(XDocument doc, XmlNamespaceManager manager) => doc.Root.XPathSelectElement("//GeneratorOptions[@xsi:type='FilesFolderGeneratorOptions']", manager) != null;

        private bool HasTextFileGeneratorOptions(XDocument doc, XmlNamespaceManager manager) => doc.Root.XPathSelectElement("//GeneratorOptions[@xsi:type='TextFileGeneratorOptions']", manager) != null;

        private bool HasShuffledTextGeneratorOptions(XDocument doc, XmlNamespaceManager manager) => doc.Root.XPathSelectElement("//GeneratorOptions[@xsi:type='ShuffledTextGeneratorOptions']", manager) != null;

        private bool HasXmlGeneratorOptions(XDocument doc, XmlNamespaceManager manager) => doc.Root.XPathSelectElement("//GeneratorOptions[@xsi:type='XmlGeneratorOptions']", manager) != null;

        private bool HasDatabaseTableValuesGeneratorOptions(XDocument doc, XmlNamespaceManager manager) => doc.Root.XPathSelectElement("//GeneratorOptions[@xsi:type='DatabaseTableValuesGeneratorOptions']", manager) != null;

        /// <summary>
        /// Repeats the condition Convert uses before adding DropCheckConstraints, so the two must
        /// change together.
        /// </summary>
        private bool HasSynchronizationOptionsToConvert(XDocument doc, XmlNamespaceManager manager)
        {
            var syncOptions = doc.Root.XPathSelectElement("//SynchronizationOptions[@xsi:type='OracleDataSynchronizationOptions']", manager);
            return syncOptions != null && syncOptions.Element("DropKeys") != null;
        }
    }
}
