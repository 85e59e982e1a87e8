/*
 * Fetches the small shell icon for a file path through SHGetFileInfo and returns it as a Bitmap.
 * It returns null when the shell reports no icon.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;


namespace Devart.Shell.Compare.TreeViewEx
{
	public class IconUtil
	{
		#region Structs
		/// <summary>
		/// Field order and the fixed string sizes must match the native SHFILEINFO layout, because
		/// Marshal.SizeOf of this struct is passed as the buffer size.
		/// </summary>
		struct ShellFileInfo
		{
			public IntPtr IconHandle;
			public int IconIndex;
			public uint Attributes;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
			public string DisplayName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
			public string TypeName;
		};
		#endregion

		#region Externs
		[DllImport("shell32.dll")]
		private static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref ShellFileInfo psfi, int cbfileInfo, uint uFlags);
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		private static extern bool DestroyIcon(IntPtr hIcon);
		#endregion

		#region Methods
		public static Bitmap GetIcon(string filename)
		{
			ShellFileInfo info = new ShellFileInfo();
			IntPtr found = SHGetFileInfo(filename, 0, ref info, Marshal.SizeOf(info),
				0x000000100 /*SHGFI_ICON*/ |
				0x000000001 /*SHGFI_SMALLICON*/
				);
			if (found == IntPtr.Zero || info.IconHandle == IntPtr.Zero)
				return null;
			// ToBitmap makes a managed copy, so the icon handle that SHGFI_ICON hands to the
			// caller can be destroyed right after.
			Bitmap result = Icon.FromHandle(info.IconHandle).ToBitmap();
			DestroyIcon(info.IconHandle);
			return result;
		}
		#endregion

	}
}
