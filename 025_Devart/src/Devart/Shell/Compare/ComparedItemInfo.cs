using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Devart.Shell.Compare
{
	/// <summary>
	/// Specifies information about compared entitiy.
	/// </summary>
	public struct ComparedItemInfo
	{
        /// <summary>
        /// Readonly only fixes which list a copy points to; struct copies share this one list, so
        /// adding a block through any copy shows in all of them.
        /// </summary>
        private readonly List<ConflictBlock> m_conflictBlocks;
		private ComparedItemType m_type;
		[MarshalAs(UnmanagedType.BStr)]
		private string m_fileName;
		[MarshalAs(UnmanagedType.BStr)]
		private string m_title;
		[MarshalAs(UnmanagedType.BStr)]
		private string m_langExt;
		[MarshalAs(UnmanagedType.BStr)]
		private string m_originalFilePath;
		[MarshalAs(UnmanagedType.BStr)]
		private string m_repositoryFilePath;
		[MarshalAs(UnmanagedType.BStr)]
		private string m_revision;
		private int m_initialLine;
        private bool m_isTempFile;

		/// <summary>
		/// Creates a <see cref="ComparedItemInfo"/> structure with type of <see cref="ComparedItemType"/> enumeration.
		/// </summary>
		/// <param name="fileName">A file name.</param>
		public ComparedItemInfo(string fileName)
			: this(ComparedItemType.Common, fileName, string.Empty,
			string.Empty, false)
		{
		}
		/// <summary>
		/// Creates a <see cref="ComparedItemInfo"/> structure with file name and type of <see cref="ComparedItemType"/> enumeration.
		/// </summary>
		/// <param name="type">Type of item <see cref="ComparedItemType"/> enumeration.</param>
		/// <param name="fileName">A file name.</param>
		public ComparedItemInfo(ComparedItemType type, string fileName)
			: this(type, fileName, string.Empty, string.Empty, false)
		{
		}

		/// <summary>
		/// Creates a <see cref="ComparedItemInfo"/> structure with title, type of <see cref="ComparedItemType"/> enumeration, file name and language extension.
		/// </summary>
		/// <param name="type">Type of item <see cref="ComparedItemType"/> enumeration.</param>
		/// <param name="fileName">A file name.</param>
		/// <param name="title">A title of a compared item.</param>
		/// <param name="langExt">A language extension.</param>
		/// <param name="isTempFile">Show whether a file is temporary or not.</param>
		public ComparedItemInfo(ComparedItemType type, string fileName,
			string title, string langExt, bool isTempFile)
		{
			m_type = type;
			m_fileName = fileName;
			m_title = title;
			m_langExt = langExt;
            m_isTempFile = isTempFile;

			// Paths and revision start empty rather than null, so callers can read them without a
			// null check.
			m_originalFilePath = string.Empty;
			m_repositoryFilePath = string.Empty;
			m_revision = string.Empty;
			// -1 means no start line was given; any value set later makes the file display from
			// that line.
			m_initialLine = -1;
            m_conflictBlocks = new List<ConflictBlock>();
		}
		/// <summary>
		/// Gets a <see cref="ComparedItemInfo"/> which doesn't specify a valid item.
		/// </summary>
		public static ComparedItemInfo Empty
		{
			get
			{
				// A new instance each call, so a caller changing the returned value cannot alter
				// what later calls return.
				return new ComparedItemInfo(ComparedItemType.None, string.Empty,
					string.Empty, string.Empty, false);
			}
		}
        /// <summary>
        /// Gets or sets type of a <see cref="ComparedItemInfo"/>.
        /// </summary>
		public ComparedItemType Type
		{
			get { return m_type; }
			set { m_type = value; }
		}

        /// <summary>
        /// Gets or sets a file name.
        /// </summary>
		public string FileName
		{
			get { return m_fileName; }
			set { m_fileName = value; }
		}

        /// <summary>
        /// Gets or sets a title.
        /// </summary>
		public string Title
		{
			get { return m_title; }
			set { m_title = value; }
		}
        /// <summary>
        /// Gets or sets a language extension.
        /// </summary>
		public string LangExt
		{
			get { return m_langExt; }
			set { m_langExt = value; }
		}
        /// <summary>
        /// Gets or sets a path to original file.
        /// </summary>
		public string OriginalFilePath
		{
			get { return m_originalFilePath; }
			set { m_originalFilePath = value; }
		}
        /// <summary>
        /// Gets or sets a path to repository file.
        /// </summary>
		public string RepositoryFilePath
		{
			get { return m_repositoryFilePath; }
			set { m_repositoryFilePath = value; }
		}
        /// <summary>
        /// Gets or sets a revision.
        /// </summary>
		public string Revision
		{
			get { return m_revision; }
			set { m_revision = value; }
		}
        /// <summary>
        /// Gets or sets a value indicating whether a file is temporary or not.
        /// </summary>
		public bool IsTempFile
		{
			get { return m_isTempFile; }
			set { m_isTempFile = value; }
		}
        /// <summary>
        /// Gets or sets initial line. 
        /// </summary>
		/// <remarks>
		/// If <see cref="InitialLine"/> property is set, the file will be displayed from the specified line.
		/// </remarks>
		public int InitialLine
		{
			get { return m_initialLine; }
			set { m_initialLine = value; }
		}
        /// <summary>
        /// Gets a list of conflict blocks in the item.
        /// </summary>
		public List<ConflictBlock> ConflictBlocks
		{
			get { return m_conflictBlocks; }
		}

		/// <summary>
        /// Calculates equality when compraing two instances of <see cref="ComparedItemInfo"/>.
		/// </summary>
        /// <param name="first">First instance of <see cref="ComparedItemInfo"/>.</param>
        /// <param name="second">Second instance of <see cref="ComparedItemInfo"/>.</param>
        /// <returns>True if instances are equal, otherwise returns False.</returns>
        public static bool operator ==(ComparedItemInfo first, ComparedItemInfo second)
        {
            // Equality looks only at Type and FileName, so two items differing in title, revision,
            // paths or conflict blocks still compare equal.
            return first.Equals(second);
        }
        /// <summary>
        /// Calculates inequality when comparing two instances of <see cref="ComparedItemInfo"/>.
        /// </summary>
        /// <param name="first">First instance of <see cref="ComparedItemInfo"/>.</param>
        /// <param name="second">Second instance of <see cref="ComparedItemInfo"/>.</param>
        /// <returns>False if instances are equal, otherwise returns True.</returns>
        public static bool operator !=(
            ComparedItemInfo first, ComparedItemInfo second)
        {
            return !(first == second);
        }
		/// <summary>
		/// Calculates whether the specified object is equal to the current object or not.
		/// </summary>
		/// <param name="obj">Specified object.</param>
		/// <returns>True if the specified object is equal to the current object, otherwise returns False.</returns>
		public override bool Equals(object obj)
		{
			// Any boxed object that is not a ComparedItemInfo, including null, is unequal.
			if (!(obj is ComparedItemInfo))
				return false;

			ComparedItemInfo info = (ComparedItemInfo) obj;
			// FileName is compared with string equality, which is ordinal and case-sensitive, so
			// paths differing only in letter case are unequal.
			if (info.Type == this.Type && info.FileName == this.FileName)
				return true;

			return false;
		}

		/// <summary>
		/// Gets hash code for the current instance of <see cref="ComparedItemInfo"/>.
		/// </summary>
		/// <returns>Hash code of the current instance.</returns>
		public override int GetHashCode()
		{
			// Built from the same two fields as Equals, so equal items always hash alike. A null
			// FileName throws here, even though Equals accepts it.
			return this.Type.GetHashCode() ^ this.FileName.GetHashCode();
		}
	}
}
