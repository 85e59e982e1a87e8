using System;
using System.IO;

namespace Devart.Shell.Compare
{
	/// <summary>
	/// Represents a conflict block.
	/// </summary>
    public sealed class ConflictBlock
    {
        private readonly Guid m_id;
        private readonly int m_startLine;
        private readonly int m_lineCount;
        private readonly int m_hash;

        /// <summary>
        /// Creates a new instance of the <see cref="ConflictBlock"/> class.
        /// </summary>
        /// <param name="id">Block identifier.</param>
        /// <param name="startLine">Start line.</param>
        /// <param name="lineCount">Line count.</param>
        /// <param name="hash">Hash code.</param>
        public ConflictBlock(Guid id, int startLine, int lineCount, int hash)
        {
            m_id = id;
            m_startLine = startLine;
            m_lineCount = lineCount;
            m_hash = hash;
        }

        /// <summary>
        /// Gets unique block identifier.
        /// </summary>
        public Guid Id
        {
            get { return m_id; }
        }

        /// <summary>
        /// Gets block start line.
        /// </summary>
        public int StartLine
        {
            get { return m_startLine; }
        }

        /// <summary>
        /// Gets block line count.
        /// </summary>
        public int LineCount
        {
            get { return m_lineCount; }
        }

        /// <summary>
        /// Gets end line.
        /// </summary>
        public int EndLine
        {
            // Exclusive end: start 10 with 3 lines gives 13, one past the last line, 12, of the
            // block.
            get { return m_startLine + m_lineCount; }
        }

        /// <summary>
        /// Gets hash code of the block.
        /// </summary>
        public int Hash
        {
            get { return m_hash; }
        }

        /// <summary>
        /// Reads a conflict block using a <see cref="BinaryReader"/>.
        /// </summary>
        /// <param name="reader">Instance of the <see cref="BinaryReader"/> class.</param>
        /// <returns>The conflict block that was read.</returns>
        public static ConflictBlock Read(BinaryReader reader)
        {
            // The layout is a 16-byte GUID then three Int32 values, 28 bytes in all; it must match
            // Write field for field and in order.
            Guid id = new Guid(reader.ReadBytes(16));
            int startLine = reader.ReadInt32();
            int lineCount = reader.ReadInt32();
            int hash = reader.ReadInt32();

            return new ConflictBlock(id, startLine, lineCount, hash);
        }

        /// <summary>
        /// Writes a conflict block using a <see cref="BinaryWriter"/>.
        /// </summary>
        /// <param name="writer">Instance of the <see cref="BinaryWriter"/> class.</param>
        public void Write(BinaryWriter writer)
        {
            // The byte form of the GUID has a fixed length of 16, so Read can take exactly 16
            // bytes back with no length prefix.
            writer.Write(this.Id.ToByteArray());
            // Fields are written in the same order Read expects; reordering them breaks reading of
            // blocks saved earlier.
            writer.Write(this.StartLine);
            writer.Write(this.LineCount);
            writer.Write(this.Hash);
        }
    }
}
