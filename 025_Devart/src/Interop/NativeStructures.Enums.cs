using System;

namespace Interop
{
	internal sealed partial class NativeStructures
	{
		/// <summary>
		/// Style bits written to the class of a combo box's drop-down list window. The values are
		/// those of the Win32 constants of the same names.
		/// </summary>
		[Flags]
		public enum ComboBoxFlags : uint
		{
			/// <summary>
			/// LBS_NOTIFY.
			/// </summary>
			Notify = 0x00000001,

			/// <summary>
			/// CBS_OWNERDRAWVARIABLE.
			/// </summary>
			OwnerDrawVariable = 0x00000020,

			/// <summary>
			/// WS_VISIBLE.
			/// </summary>
			Visible = 0x10000000,

			/// <summary>
			/// WS_MINIMIZE.
			/// </summary>
			Minimized = 0x20000000,
		}

		/// <summary>
		/// The kind of a hook in a hook chain, valued as the Win32 hook ids.
		/// </summary>
		public enum HookChainKind
		{
			/// <summary>
			/// WH_KEYBOARD, the kind BrowseControl installs.
			/// </summary>
			Keyboard = 2,
		}
	}
}
