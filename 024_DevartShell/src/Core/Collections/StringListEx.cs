/*
 * Holds a text as a list of lines and maps positions in it, where a Point's X is a character index
 * and Y a line index.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

namespace Devart.Shell.Core.Collections
{
    /// <summary>
    /// The lines of a text; Text joins them with line feeds and splits a text into them.
    /// </summary>
    public class StringListEx : List<string>, IStringListEx
    {
        private const int TabSize = 4;

        public string Text
        {
            get { return string.Join("\n", this); }
            set
            {
                Clear();
                // Example: a, CRLF, b, LF gives the lines a, b and an empty last line; a lone CR
                // is kept as it is, and null or empty text gives one empty line.
                AddRange((value ?? string.Empty).Replace("\r\n", "\n").Split('\n'));
            }
        }

        /// <summary>
        /// Expands tabs to stops every four columns: in "a", tab, "b" with X 2, the a gives column
        /// 1 and the tab moves on to 4, so 4 is returned. Positions past the line's end, or on a
        /// missing line, count one column each.
        /// </summary>
        public int GetColumnPosition(Point position)
        {
            string line = position.Y >= 0 && position.Y < Count ? this[position.Y] : string.Empty;
            int column = 0;
            for (int i = 0; i < position.X; i++)
            {
                if (i < line.Length && line[i] == '\t')
                {
                    column += TabSize - column % TabSize;
                }
                else
                {
                    column++;
                }
            }
            return column;
        }

        /// <summary>
        /// Start is inclusive and end.X exclusive, and an X past a line's end is clipped. With
        /// lines abc and defg, start (1,0) and end (2,1) give "bc", a line feed, then "de".
        /// </summary>
        public string GetTextFragment(Point start, Point end)
        {
            var text = new StringBuilder();
            int last = Math.Min(end.Y, Count - 1);
            for (int y = Math.Max(start.Y, 0); y <= last; y++)
            {
                string line = this[y];
                int from = y == start.Y ? Math.Min(start.X, line.Length) : 0;
                int to = y == end.Y ? Math.Min(end.X, line.Length) : line.Length;
                if (y > start.Y)
                {
                    text.Append('\n');
                }
                if (to > from)
                {
                    text.Append(line, from, to - from);
                }
            }
            return text.ToString();
        }
    }
}
