using System;
using System.IO;
using System.Xml.Linq;

namespace Devart.Shell
{
    /// <summary>
    /// The program's settings file: one XML file in the user's application-data folder, with a
    /// section (an element under the root) for each service that keeps settings.
    /// </summary>
    public static class SettingsFile
    {
        public static string FileName { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SytaTor", "settings.xml");

        /// <summary>
        /// null when the file or the section is not there yet.
        /// </summary>
        public static XElement Read(string section)
        {
            return File.Exists(FileName) ? XDocument.Load(FileName).Root.Element(section) : null;
        }

        /// <summary>
        /// Replaces the section of the same name and keeps the others.
        /// </summary>
        public static void Write(XElement section)
        {
            XDocument document = File.Exists(FileName) ? XDocument.Load(FileName) : new XDocument(new XElement("Settings"));
            document.Root.Element(section.Name)?.Remove();
            document.Root.Add(section);
            Directory.CreateDirectory(Path.GetDirectoryName(FileName));
            document.Save(FileName);
        }
    }
}
