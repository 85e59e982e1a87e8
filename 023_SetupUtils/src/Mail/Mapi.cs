/*
 * Interop layouts of the Simple MAPI message, recipient and attachment structures. Field order
 * must match the native layout, and strings marshal as ANSI pointers. MapiMessage refers to
 * recipients and files only through an IntPtr plus a count, so those descriptor arrays are placed
 * in unmanaged memory separately.
 */
using System;
using System.Runtime.InteropServices;

namespace SetupUtils.Mail {
	struct MapiRecipDesc {
		public uint ulReserved;
		public uint ulRecipClass;
		[MarshalAs(UnmanagedType.LPStr)]
		public string lpszName;
		[MarshalAs(UnmanagedType.LPStr)]
		public string lpszAddress;
		public UInt32 ulEIDSize;
		public IntPtr lpEntryID;
	}

	// Files attached to a message need to be enumerated in a MapiFileDesc
	// structure.
	struct MapiFileDesc {
		public uint ulReserved;
		public uint flFlags;
		public uint nPosition;
		[MarshalAs(UnmanagedType.LPStr)]
		public string lpszPathName;
		[MarshalAs(UnmanagedType.LPStr)]
		public string lpszFileName;
		public IntPtr lpFileType;
	}

	// Use this structure to create e-mail message
	public struct MapiMessage {
		public uint ulReserved;
		[MarshalAs(UnmanagedType.LPStr)]
		public string lpszSubject;
		[MarshalAs(UnmanagedType.LPStr)]
		public string lpszNoteText;
		[MarshalAs(UnmanagedType.LPStr)]
		public string lpszMessageType;
		[MarshalAs(UnmanagedType.LPStr)]
		public string lpszDateReceived;
		[MarshalAs(UnmanagedType.LPStr)]
		public string lpszConversationID;
		public uint flFlags;
		/// <summary>
		/// Points to a single MapiRecipDesc describing the sender.
		/// </summary>
		public IntPtr lpOriginator;
		public uint nRecipCount;
		public IntPtr lpRecips;
		public uint nFileCount;
		public IntPtr lpFiles;
	}
}
