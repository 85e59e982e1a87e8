using System.Collections.Generic;

namespace Devart.Shell.Core.Collections
{
    /// <summary>
    /// The lines of a text; Text joins them with line feeds and splits a text into them.
    /// </summary>
    public class StringListEx : List<string>
    {
        public string Text
        {
            get { return string.Join("\n", this); }
            set
            {
                Clear();
                AddRange((value ?? string.Empty).Replace("\r\n", "\n").Split('\n'));
            }
        }
    }
}
