using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Devart.Shell
{
    /// <summary>
    /// The files opened and saved last, newest first, as many as Environment › General's recent
    /// list count (Shell.MruItemsCount); kept in the settings file's "RecentFiles" section. Open
    /// opens one again; the module that opens files sets it.
    /// </summary>
    public static class RecentFiles
    {
        public static Action<string> Open { get; set; }

        private static int Count => (int)ServiceManager.Options.GetValue("Shell", "MruItemsCount");

        public static IList<string> Items =>
            (SettingsFile.Read("RecentFiles")?.Elements("File").Select(e => e.Value) ?? Enumerable.Empty<string>()).Take(Count).ToList();

        public static void Add(string fileName)
        {
            IEnumerable<string> files = new[] { fileName }.Concat(Items.Where(f => f != fileName)).Take(Count);
            SettingsFile.Write(new XElement("RecentFiles", files.Select(f => new XElement("File", f))));
        }
    }
}
