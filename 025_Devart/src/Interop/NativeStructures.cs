/*
 * Groups value types laid out for marshaling to native code, plus shared handle constants. Most
 * structs are plain sequential field lists. Their attributes set the packing and decide how
 * strings marshal: as pointers (LPStr, LPWStr, LPTStr) or as inline fixed-length buffers
 * (ByValTStr). A few constructors prefill a size field and zero the rest. Nested structs such as
 * NativePoint, NativeMargins, NativeAccelInfo and LogFontData are embedded by value, so their
 * fields lie inline in the outer layout and shift every later offset.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using ComInterop = System.Runtime.InteropServices.ComTypes;
namespace Interop
{
	internal sealed partial class NativeStructures
	{
		public NativeStructures()
		{
		}

		/// <summary>
		/// Handle values 0, 1, -1, -2 and -3 are built once so callers can compare against or pass
		/// them without creating new IntPtr values; IntPtr(-1) has all bits set at either pointer
		/// width.
		/// </summary>
		public static readonly IntPtr NullHandle = new IntPtr(0);

		public static readonly IntPtr OneHandle = new IntPtr(1);

		public static readonly IntPtr MinusOneHandle = new IntPtr(-1);

		public static readonly IntPtr MinusTwoHandle = new IntPtr(-2);

		public static readonly IntPtr MinusThreeHandle = new IntPtr(-3);

		public struct NativeVersionTriple
		{
			public int Major;

			public int Minor;

			public int Build;
		}

		/// <summary>
		/// Pack = 1 removes the padding after the ushort, so value starts at offset 2 and the
		/// struct takes 6 bytes in a 32-bit process and 10 in a 64-bit one, instead of 8 or 16.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct NativePackedPair
		{
			private ushort type;

			private IntPtr value;
		}

		/// <summary>
		/// Mixes ANSI fields forced by LPStr with wide fields forced by LPWStr; each string
		/// marshals as a pointer to a native string, while Verb and VerbW pass through as raw
		/// pointers.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		public struct NativeEnumInfo
		{
			public int Size;

			public int Mask;

			public IntPtr Window;

			public IntPtr Verb;

			[MarshalAs(UnmanagedType.LPStr)]
			public string Parameters;

			[MarshalAs(UnmanagedType.LPStr)]
			public string Directory;

			public int Show;

			public int HotKey;

			public IntPtr Icon;

			[MarshalAs(UnmanagedType.LPStr)]
			public string Title;

			public IntPtr VerbW;

			[MarshalAs(UnmanagedType.LPWStr)]
			public string ParametersW;

			[MarshalAs(UnmanagedType.LPWStr)]
			public string DirectoryW;

			[MarshalAs(UnmanagedType.LPWStr)]
			public string TitleW;

			public NativePoint InvokePoint;
		}

		public struct NativeTokenInfo
		{
			public int Size;

			public IntPtr Handle;

			public IntPtr Window;

			public int Flags;

			public IntPtr Data;
		}

		public struct NativeListEntry
		{
			public IntPtr Next;

			public IntPtr Previous;

			public int Count;

			public IntPtr Data;
		}

		/// <summary>
		/// Default sequential layout places Bits on pointer alignment after the two shorts: offset
		/// 20 in a 32-bit process, and offset 24 in a 64-bit one after four bytes of padding.
		/// </summary>
		public struct NativeKeyState
		{
			public int Type;

			public int Width;

			public int Height;

			public int WidthBytes;

			public short Planes;

			public short BitsPixel;

			public IntPtr Bits;
		}

		/// <summary>
		/// Each System.Drawing.Point marshals as two ints inline, so the struct is ten consecutive
		/// ints, 40 bytes.
		/// </summary>
		public struct NativePointQuad
		{
			public Point Reserved;

			public Point MaxSize;

			public Point MaxPosition;

			public Point MinTrackSize;

			public Point MaxTrackSize;
		}

		public struct NativeMargins
		{
			public int Left;

			public int Right;

			public int Top;

			public int Bottom;
		}

		public struct NativeHandleValue
		{
			public IntPtr Handle;

			public int Value;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct NativeStartupInfo
		{
			public int Size;

			public int Mask;

			public int Type;

			public int State;

			public uint Id;

			public IntPtr SubMenu;

			public IntPtr CheckedBitmap;

			public IntPtr UncheckedBitmap;

			public IntPtr ItemData;

			[MarshalAs(UnmanagedType.LPTStr)]
			public string TypeData;

			public int TypeDataLength;

			public IntPtr ItemBitmap;

			/// <summary>
			/// Size comes from Marshal.SizeOf, so it matches the marshaled size for the current
			/// process bitness and character set; TypeDataLength counts the UTF-16 chars of text,
			/// and a null text throws at text.Length. Every other field starts zeroed.
			/// </summary>
			public NativeStartupInfo(string text)
			{
				Size = Marshal.SizeOf(typeof(NativeStructures.NativeStartupInfo));
				TypeData = text;
				TypeDataLength = text.Length;
				Mask = 0;
				Type = 0;
				State = 0;
				Id = 0U;
				SubMenu = IntPtr.Zero;
				CheckedBitmap = IntPtr.Zero;
				UncheckedBitmap = IntPtr.Zero;
				ItemData = IntPtr.Zero;
				ItemBitmap = IntPtr.Zero;
			}
		}

		public struct NativeWindowInfo
		{
			public int Size;

			/// <summary>
			/// Each Rectangle lies inline as four ints in X, Y, Width, Height order.
			/// </summary>
			public Rectangle WindowRect;

			public Rectangle ClientRect;

			public int Style;

			public int ExStyle;

			public int Status;

			public int BorderWidth;

			public int BorderHeight;

			public IntPtr Atom;

			public short CreatorVersion;

			/// <summary>
			/// init is not read; any value gives zeroed rectangles and fields, with Size fixed at
			/// 0x3E rather than measured as in NativeStartupInfo.
			/// </summary>
			public NativeWindowInfo(bool init)
			{
				Size = 0x3E;
				WindowRect = new Rectangle(0, 0, 0, 0);
				ClientRect = new Rectangle(0, 0, 0, 0);
				Style = 0;
				ExStyle = 0;
				Status = 0;
				BorderWidth = 0;
				BorderHeight = 0;
				Atom = IntPtr.Zero;
				CreatorVersion = 0;
			}
		}

		public struct NativeSize
		{
			public int Width;

			public int Height;

			public NativeSize(int width, int height)
			{
				Width = width;
				Height = height;
			}
		}

		public struct NativeHeaderInfo
		{
			public int Size;

			public int Mask;

			public int Format;

			public int Width;

			public int Height;

			public int Order;

			public int Image;

			public NativeHeaderInfo(bool init)
			{
				// 28 is seven int fields of four bytes each, the full size of this struct.
				Size = 28;
				Mask = 0;
				Format = 0;
				Width = 0;
				Height = 0;
				Order = 0;
				Image = 0;
			}
		}

		public struct NativeDeviceCaps
		{
			/// <summary>
			/// Version and Flags take two bytes each, so Size starts at offset 4 with no padding
			/// and Handle at offset 8.
			/// </summary>
			public ushort Version;

			public short Flags;

			public int Size;

			public IntPtr Handle;

			public IntPtr Context;

			public IntPtr Data;

			public int Width;

			public int Height;

			public int BitCount;

			public short Planes;

			public short Reserved;
		}

		public struct NativeServiceStatus
		{
			public int Size;

			public int Mask;

			public int Minimum;

			public int Maximum;

			public int Page;

			public int Position;

			public int TrackPosition;

			public int Flags;

			public int State;

			public int Reserved1;

			public int Reserved2;
		}

		public struct NativeFlagHandle
		{
			/// <summary>
			/// With no MarshalAs, a bool field marshals as a four-byte value with nonzero meaning
			/// true, so Handle follows at offset 4 or 8.
			/// </summary>
			public bool Enabled;

			public IntPtr Handle;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct NativeFileInfoData
		{
			public FileAttributes FileAttributes;

			public ComInterop::FILETIME CreationTime;

			public ComInterop::FILETIME LastAccessTime;

			public ComInterop::FILETIME LastWriteTime;

			/// <summary>
			/// The 64-bit size is (FileSizeHigh &lt;&lt; 32) | FileSizeLow; for example, High 1 and
			/// Low 0 give 4,294,967,296 bytes.
			/// </summary>
			public uint FileSizeHigh;

			public uint FileSizeLow;

			public uint Reserved0;

			public uint Reserved1;

			/// <summary>
			/// ByValTStr stores the text inline as a fixed buffer of 260 characters, two bytes each
			/// when CharSet.Auto resolves to Unicode on Windows; longer text is cut to fit with its
			/// terminator.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
			public string FileName;

			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
			public string AlternateFileName;
		}

		public struct NativeStatInfo
		{
			public int Size;

			public uint Flags;

			public IntPtr Handle;

			public uint Count;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct NativeNotifyIconData
		{
			public int Size;

			public IntPtr Window;

			public int Flags;

			[MarshalAs(UnmanagedType.LPTStr)]
			public string Text;

			[MarshalAs(UnmanagedType.LPTStr)]
			public string Title;

			public int Width;

			public int Height;

			public IntPtr Icon;

			public int IconIndex;

			[MarshalAs(UnmanagedType.LPTStr)]
			public string Description;

			public int DescriptionLength;

			[MarshalAs(UnmanagedType.LPTStr)]
			public string Caption;

			[MarshalAs(UnmanagedType.LPTStr)]
			public string Tooltip;

			public int Timeout;

			public short Style;

			public short ExStyle;

			[MarshalAs(UnmanagedType.LPTStr)]
			public string Path;

			public int PathLength;

			/// <summary>
			/// Extra is embedded by value, so its size shifts the offsets of every field after it.
			/// </summary>
			public NativeMethods.NotifyIconExtra Extra;

			[MarshalAs(UnmanagedType.LPTStr)]
			public string Info;

			public int InfoFlags;

			public int Version;

			public int State;
		}

		public struct NativeHookChain
		{
			public HookChainKind Kind;

			public IntPtr Handle;

			public IntPtr Parent;

			public IntPtr Owner;

			public IntPtr Next;

			public IntPtr Previous;

			public IntPtr Data;

			public IntPtr Extra;

			public IntPtr Reserved;
		}

		public struct NativeRegistryValue
		{
			public uint Type;

			public uint Size;

			public uint DataOffset;

			public uint DataLength;

			public uint NameOffset;

			public uint NameLength;

			public uint Flags;

			public uint Reserved;
		}

		public struct NativeDisplayMode
		{
			public int Size;

			public int Width;

			public int Height;

			public short Planes;

			public short BitCount;

			public int Compression;

			public int ImageSize;

			public int XPelsPerMeter;

			public int YPelsPerMeter;

			public int ColorsUsed;

			public int ColorsImportant;
		}

		public struct NativeNotifyInfo
		{
			/// <summary>
			/// Info is embedded by value, so Code follows the full NativeAccelInfo layout,
			/// including its NativePoint.
			/// </summary>
			public NativeAccelInfo Info;

			public uint Code;
		}

		public struct NativeCountHolder
		{
			public int Count;
		}

		public struct NativeMemoryStatus
		{
			/// <summary>
			/// The two uints fill the first 8 bytes, so the ulong fields start aligned at offset 8
			/// without padding; 8 + 7 × 8 gives 64 bytes in all.
			/// </summary>
			public uint Length;

			public uint MemoryLoad;

			public ulong TotalPhys;

			public ulong AvailPhys;

			public ulong TotalPageFile;

			public ulong AvailPageFile;

			public ulong TotalVirtual;

			public ulong AvailVirtual;

			public ulong AvailExtendedVirtual;
		}

		public struct NativeSecurityInfo
		{
			public IntPtr Handle;

			public int Size;

			public IntPtr Owner;

			public IntPtr Group;

			public int Flags;

			public int Control;

			public int Revision;
		}

		public struct NativeAccelInfo
		{
			public NativePoint Location;

			public IntPtr Window;

			public uint Flags;

			public IntPtr Extra;
		}

		public struct NativeLogFont
		{
			public int Height;

			public int Ascent;

			public int Descent;

			public int InternalLeading;

			public int ExternalLeading;

			public int AveCharWidth;

			public int MaxCharWidth;

			public int Weight;

			public int Overhang;

			public int DigitizedAspectX;

			public int DigitizedAspectY;

			/// <summary>
			/// With no CharSet given, the struct marshals as ANSI, so each char field becomes a
			/// single byte.
			/// </summary>
			public char FirstChar;

			public char LastChar;

			public char DefaultChar;

			public char BreakChar;

			public byte Italic;

			public byte Underlined;

			public byte StruckOut;

			public byte PitchAndFamily;

			public byte CharSet;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		public struct NativeModuleEntry
		{
			public IntPtr Icon;

			public int IconIndex;

			public int Attributes;

			/// <summary>
			/// 0x200 and 0x50 set inline buffers of 512 and 80 UTF-16 characters, which is 1024 and
			/// 160 bytes.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 0x200)]
			public string DisplayName;

			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 0x50)]
			public string TypeName;
		}

		public struct NativeIconInfo
		{
			public IntPtr Handle;

			public int Index;

			public Rectangle Bounds;

			public int Flags;

			public int State;

			/// <summary>
			/// ByValArray makes Data 32 bytes inside the struct rather than a pointer to an array.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
			public byte[] Data;
		}

		public struct NativeSocketInfo
		{
			public IntPtr Handle;

			public IntPtr Parent;

			public int Left;

			public int Top;

			public int Right;

			public int Bottom;

			public uint Flags;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct NativeWin32FindData
		{
			public uint Size;

			public uint Usage;

			public uint ProcessId;

			public IntPtr DefaultHeapId;

			public uint ModuleId;

			public uint Threads;

			public uint ParentProcessId;

			public int PriorityClassBase;

			public uint Flags;

			/// <summary>
			/// CharSet.Auto applies to this 260-character inline buffer the same way as to FileName
			/// in NativeFileInfoData.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
			public string ExeFile;
		}

		public struct NativeFileTimes
		{
			public uint FileAttributes;

			public ComInterop::FILETIME CreationTime;

			public ComInterop::FILETIME LastAccessTime;

			public ComInterop::FILETIME LastWriteTime;

			public uint VolumeSerialNumber;

			public uint FileSizeHigh;

			public uint FileSizeLow;

			public uint NumberOfLinks;

			public uint FileIndexHigh;

			public uint FileIndexLow;
		}

		public struct NativeThreadInfo
		{
			public IntPtr Handle;

			public int Id;

			public IntPtr Context;
		}

		public struct NativeDeviceRange
		{
			public int Size;

			/// <summary>
			/// Each NativeMargins lies inline by value, so Bounds and Clip take four ints each in
			/// Left, Right, Top, Bottom order.
			/// </summary>
			public NativeMargins Bounds;

			public NativeMargins Clip;

			public IntPtr Device;

			public IntPtr Window;

			public IntPtr Region;

			public IntPtr Data;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		internal struct NativeCharsetInfo
		{
			public int Size;

			/// <summary>
			/// Without MarshalAs, string fields in this Unicode struct marshal as pointers to
			/// UTF-16 text, not as inline buffers.
			/// </summary>
			public string Name;

			public int Charset;

			public int CodePage;

			public int Flags;

			public string Description;
		}

		public struct NativeHandleWrapper
		{
			public NativeHandleValue Value;
		}

		public struct PackedBufferHolder
		{
			private NativePackedPair pair;
		}

		public struct NativeTimerInfo
		{
			public int Size;

			public int Id;

			public int Elapse;

			public IntPtr Window;

			public IntPtr Callback;
		}

		public struct NativeTrustBlock
		{
			public NativeKeyState Bitmap;

			public NativeDisplayMode Header;

			/// <summary>
			/// Bitmap and Header lie inline by value ahead of these three inline uints, so this
			/// struct's size includes both nested structs in full.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
			public uint[] BitFields;

			public IntPtr Section;

			public int Offset;
		}

		public struct LogFontData
		{
			public int Height;

			public int Width;

			public int Escapement;

			public int Orientation;

			public int Weight;

			public byte Italic;

			public byte Underline;

			public byte StrikeOut;

			public byte CharSet;

			public byte OutPrecision;

			public byte ClipPrecision;

			public byte Quality;

			public byte PitchAndFamily;

			/// <summary>
			/// No CharSet is set on this struct, so FaceName marshals as 32 ANSI bytes including
			/// its terminator.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
			public string FaceName;

			public LogFontData(bool init)
			{
				Height = 0;
				Width = 0;
				Escapement = 0;
				Orientation = 0;
				Weight = 0;
				Italic = 0;
				Underline = 0;
				StrikeOut = 0;
				CharSet = 0;
				OutPrecision = 0;
				ClipPrecision = 0;
				Quality = 0;
				PitchAndFamily = 0;
				// FaceName starts as an empty string instead of null; the other fields are zero
				// whatever init holds.
				FaceName = "";
			}
		}

		/// <summary>
		/// Used inline by NativeEnumInfo and NativeAccelInfo as two consecutive ints.
		/// </summary>
		public struct NativePoint
		{
			public int X;

			public int Y;

			public NativePoint(int x, int y)
			{
				X = x;
				Y = y;
			}
		}

		public struct NativeRectInfo
		{
			public int Size;

			public Rectangle Bounds;

			public int Flags;

			public int Style;

			public int State;

			public int Reserved;

			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
			public int[] Values;

			public NativeRectInfo(bool init)
			{
				// Unlike NativeHeaderInfo, Size stays 0, and Values is null rather than a
				// six-element array.
				Size = 0;
				Bounds = Rectangle.Empty;
				Flags = 0;
				Style = 0;
				State = 0;
				Reserved = 0;
				Values = null;
			}
		}

		public struct NativeDeviceEntry
		{
			[MarshalAs(UnmanagedType.Struct)]
			public LogFontData LogFont;

			/// <summary>
			/// FullName and Style follow the embedded LogFontData as 64 and 32 ANSI bytes.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
			public string FullName;

			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
			public string Style;
		}

		public struct NativeCursorInfo
		{
			public IntPtr Cursor;

			public IntPtr Window;

			public int State;

			public IntPtr Icon;

			public IntPtr Mask;
		}

		/// <summary>
		/// Pack = 1 keeps the four bytes back to back in Blue, Green, Red, Alpha order, so reading
		/// them as one uint on a little-endian machine gives 0xAARRGGBB; Blue 0x10, Green 0x20, Red
		/// 0x30 and Alpha 0xFF read as 0xFF302010.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct NativeColorBytes
		{
			public byte Blue;

			public byte Green;

			public byte Red;

			public byte Alpha;
		}
	}
}
