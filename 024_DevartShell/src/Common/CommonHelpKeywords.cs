using System.Collections;
using System.Collections.Generic;

namespace Devart.Shell.Common
{
    /// <summary>
    /// The help topics of the parts' keywords: a topic number in the help file, and a page name
    /// of the web help. A keyword added again takes the later topic.
    /// </summary>
    public static class CommonHelpKeywords
    {
        private static readonly Hashtable keywords = new Hashtable();
        private static readonly Dictionary<string, string> webKeywords = new Dictionary<string, string>();

        public static void AddKeywordTable(Hashtable table)
        {
            lock (keywords)
            {
                foreach (DictionaryEntry entry in table)
                {
                    keywords[entry.Key] = entry.Value;
                }
            }
        }

        public static void AddWebKeywordTable(Dictionary<string, string> table)
        {
            lock (webKeywords)
            {
                foreach (KeyValuePair<string, string> entry in table)
                {
                    webKeywords[entry.Key] = entry.Value;
                }
            }
        }
    }
}
