using System;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32.SafeHandles;

namespace Interop
{
	/// <summary>
	/// The Win32 calls and shell COM interfaces used by the compare controls. The window and hook
	/// calls of the same class are in NativeMethods2.cs.
	/// </summary>
	internal partial class NativeMethods
	{
		/// <summary>
		/// Class-long index of the window class style, for SetClassLong.
		/// </summary>
		private const int GCL_STYLE = -26;

		/// <summary>
		/// True where the Win32 libraries these calls go to exist. Elsewhere (Mono on Linux) the
		/// callers take the Windows Forms way instead.
		/// </summary>
		public static readonly bool IsWindows = Environment.OSVersion.Platform == PlatformID.Win32NT;

		#region Windows and messages

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern int SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern int GetClassName(int hWnd, StringBuilder lpClassName, int nMaxCount);

		[DllImport("user32.dll")]
		public static extern int IsWindowVisible(IntPtr hWnd);

		/// <summary>
		/// lParam is passed on to each callback call; returning false from the callback stops the
		/// enumeration.
		/// </summary>
		public delegate bool WindowEnumProc(IntPtr hWnd, ref object lParam);

		[DllImport("user32.dll")]
		public static extern bool EnumThreadWindows(int dwThreadId, WindowEnumProc lpfn, ref object lParam);

		[DllImport("kernel32.dll")]
		public static extern int GetCurrentThreadId();

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		private static extern uint SetClassLong(IntPtr hWnd, int nIndex, uint dwNewLong);

		/// <summary>
		/// Replaces the class style of the window's class, so every window of that class is
		/// affected. Returns the previous style.
		/// </summary>
		public static uint SetClassStyle(IntPtr hWnd, uint style)
		{
			return SetClassLong(hWnd, GCL_STYLE, style);
		}

		[DllImport("user32.dll")]
		public static extern bool GetComboBoxInfo(IntPtr hWnd, ref NativeStructures.NativeDeviceRange pcbi);

		[DllImport("user32.dll")]
		public static extern IntPtr BeginPaint(IntPtr hWnd, ref NativeStructures.NativeIconInfo lpPaint);

		[DllImport("user32.dll")]
		public static extern bool EndPaint(IntPtr hWnd, ref NativeStructures.NativeIconInfo lpPaint);

		#endregion

		#region Menus

		[DllImport("user32.dll", EntryPoint = "CreatePopupMenu")]
		public static extern IntPtr SPCreatePopupMenu();

		[DllImport("user32.dll", EntryPoint = "DestroyMenu")]
		public static extern bool SPDestroyPopupMenu(IntPtr hMenu);

		[DllImport("user32.dll")]
		public static extern int GetMenuItemCount(IntPtr hMenu);

		/// <summary>
		/// Returns -1 for an item that opens a sub-menu or has no command.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "GetMenuItemID")]
		public static extern int GetCommandIDAtIndex(IntPtr hMenu, int nPos);

		[DllImport("user32.dll", EntryPoint = "GetMenuString", CharSet = CharSet.Auto)]
		public static extern int GetMenuStringAtIndex(IntPtr hMenu, int uIDItem, StringBuilder lpString, int nMaxCount, int uFlag);

		[DllImport("user32.dll", EntryPoint = "GetMenuState")]
		public static extern int GetMenuFlagsAtIndex(IntPtr hMenu, int uId, int uFlags);

		[DllImport("user32.dll", EntryPoint = "GetSubMenu")]
		public static extern IntPtr GetSubMenuAtIndex(IntPtr hMenu, int nPos);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern bool GetMenuItemInfo(IntPtr hMenu, int uItem, bool fByPosition, ref NativeStructures.NativeStartupInfo lpmii);

		[DllImport("gdi32.dll", CharSet = CharSet.Auto)]
		public static extern int GetObject(IntPtr hgdiobj, int cbBuffer, ref NativeStructures.NativeKeyState lpvObject);

		#endregion

		#region Files

		[DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern SafeFileHandle CreateFile(string lpFileName, uint dwDesiredAccess, uint dwShareMode, IntPtr lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);

		[DllImport("kernel32.dll", SetLastError = true)]
		public static extern bool GetFileInformationByHandle(SafeFileHandle hFile, out NativeStructures.NativeFileTimes lpFileInformation);

		[DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern IntPtr FindFirstFile(string lpFileName, out NativeStructures.NativeFileInfoData lpFindFileData);

		[DllImport("kernel32.dll", SetLastError = true)]
		public static extern bool FindClose(IntPtr hFindFile);

		#endregion

		#region Shell

		[DllImport("shell32.dll")]
		public static extern int SHGetDesktopFolder(out IntPtr ppshf);

		[DllImport("shlwapi.dll", CharSet = CharSet.Auto)]
		public static extern int StrRetToBuf(IntPtr pstr, IntPtr pidl, StringBuilder pszBuf, int cchBuf);

		/// <summary>
		/// The shell folder interface (IShellFolder). A COM vtable is matched by position, so the
		/// methods keep the native order, including those the callers do not use.
		/// </summary>
		[ComImport]
		[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
		[Guid("000214E6-0000-0000-C000-000000000046")]
		public interface IItemFolder
		{
			[PreserveSig]
			int ParseDisplayName(IntPtr hwnd, IntPtr pbc, [MarshalAs(UnmanagedType.LPWStr)] string pszDisplayName, ref uint pchEaten, out IntPtr ppidl, ref int pdwAttributes);

			[PreserveSig]
			int EnumObjects(IntPtr hwnd, int grfFlags, out IntPtr ppenumIDList);

			[PreserveSig]
			int BindToObject(IntPtr pidl, IntPtr pbc, ref Guid riid, out IntPtr ppv);

			[PreserveSig]
			int BindToStorage(IntPtr pidl, IntPtr pbc, ref Guid riid, out IntPtr ppv);

			[PreserveSig]
			int CompareIDs(IntPtr lParam, IntPtr pidl1, IntPtr pidl2);

			[PreserveSig]
			int CreateViewObject(IntPtr hwndOwner, ref Guid riid, out IntPtr ppv);

			[PreserveSig]
			int GetAttributesOf(uint cidl, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] IntPtr[] apidl, ref uint rgfInOut);

			[PreserveSig]
			int GetUIObjectOf(IntPtr hwndOwner, uint cidl, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] IntPtr[] apidl, ref Guid riid, IntPtr rgfReserved, out IntPtr ppv);

			/// <summary>
			/// pName points to a caller-allocated STRRET.
			/// </summary>
			[PreserveSig]
			int GetDisplayNameOf(IntPtr pidl, uint uFlags, IntPtr pName);
		}

		/// <summary>
		/// The shell context menu interface (IContextMenu).
		/// </summary>
		[ComImport]
		[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
		[Guid("000214E4-0000-0000-C000-000000000046")]
		public interface IShellMenu
		{
			/// <summary>
			/// On success the code part of the result is the number of command IDs used.
			/// </summary>
			[PreserveSig]
			int QueryContextMenu(IntPtr hmenu, uint indexMenu, uint idCmdFirst, uint idCmdLast, uint uFlags);

			[PreserveSig]
			int InvokeCommand(ref NativeStructures.NativeEnumInfo pici);
		}

		/// <summary>
		/// The context menu interface that also takes menu messages (IContextMenu2). A COM interface
		/// repeats the methods it inherits, in their order, before its own.
		/// </summary>
		[ComImport]
		[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
		[Guid("000214F4-0000-0000-C000-000000000046")]
		public interface IShellMenuCallback
		{
			[PreserveSig]
			int QueryContextMenu(IntPtr hmenu, uint indexMenu, uint idCmdFirst, uint idCmdLast, uint uFlags);

			[PreserveSig]
			int InvokeCommand(ref NativeStructures.NativeEnumInfo pici);

			[PreserveSig]
			int GetCommandString(UIntPtr idCmd, uint uType, IntPtr pReserved, StringBuilder pszName, uint cchMax);

			[PreserveSig]
			int HandleMenuMsg(uint uMsg, IntPtr wParam, IntPtr lParam);
		}

		#endregion

		/// <summary>
		/// A hook installed by SetWindowsHookEx; disposing it removes the hook.
		/// </summary>
		public sealed class HookHandle : SafeHandleZeroOrMinusOneIsInvalid
		{
			public HookHandle()
				: base(true)
			{
			}

			protected override bool ReleaseHandle()
			{
				return UnhookWindowsHookEx(handle);
			}
		}

		/// <summary>
		/// Embedded in NativeStructures.NativeNotifyIconData; nothing reads or writes it.
		/// </summary>
		public struct NotifyIconExtra
		{
		}
	}
}
