using System.Drawing;

namespace Devart.Shell
{
    /// <summary>
    /// The lines of an editor's text (from 0); places are Points, X the character in the line and
    /// Y the line.
    /// </summary>
    public interface IStringListEx
    {
        int Count { get; }

        string this[int index] { get; }

        /// <summary>
        /// The column a place shows at, tabs counted up to their next stop.
        /// </summary>
        int GetColumnPosition(Point position);

        /// <summary>
        /// The text from start up to end, the lines joined with line feeds.
        /// </summary>
        string GetTextFragment(Point start, Point end);
    }
}
