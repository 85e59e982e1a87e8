/*
 * P/Invoke declarations from user32 for reading and writing window longs, positioning windows and
 * installing Windows hooks. Also defines classes with sequential layout for hook data.
 * SetWindowsHookEx returns a HookHandle and CallNextHookEx takes one, while UnhookWindowsHookEx
 * takes a raw IntPtr.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Interop
{
	internal partial class NativeMethods
	{
		[DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
		public static extern IntPtr GetWindowLong(IntPtr hWnd, int nIndex);
		[DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
		public static extern IntPtr SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);
		[DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, ExactSpelling = true)]
		public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, uint flags);


		/// <summary>
		/// The delegate passed to SetWindowsHookEx must stay referenced for as long as the hook is
		/// installed. Otherwise the garbage collector can reclaim it while native code still calls
		/// it.
		/// </summary>
		public delegate int HookProcedure(int nCode, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		public static extern HookHandle SetWindowsHookEx(int idHook, HookProcedure callback, IntPtr hInstance, int threadId);
		[DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		public static extern bool UnhookWindowsHookEx(IntPtr idHook);
		[DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		public static extern int CallNextHookEx(HookHandle idHook, int nCode, IntPtr wParam, IntPtr lParam);



		#region Structs
		/// <summary>
		/// These are declared as classes rather than structs, so passing one to a native call
		/// passes a pointer to its data. Sequential layout keeps the fields in declaration order.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public class NativePoint
		{
			public Int32 X;
			public Int32 Y;
		}

		[StructLayout(LayoutKind.Sequential)]
		public class MouseHookData
		{
			public NativePoint Location;
			public Int32 MouseData;
			public Int32 Flags;
			public Int32 Time;
		}

		[StructLayout(LayoutKind.Sequential)]
		public class HookInfo
		{
			public Int32 Code;
			public Int32 Style;
			public Int32 Width;
			public Int32 Height;
			public Int32 Mode;
		}

		#endregion

	}
}
