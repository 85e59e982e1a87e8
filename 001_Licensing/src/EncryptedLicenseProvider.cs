/*
 * Grants licenses to components through the .NET LicenseProvider model and holds the static state
 * and Win32 imports that the licensing checks use. GetLicense and EnsureInitialized both end in
 * azc and then call LicenseRuntime.LicenseState.x1ZY18GimE, under ThreadLock whenever they run off
 * the caller's path. The path helpers combine a base directory with the name of an assembly
 * resolved from a type handle. A seeded xorshift-style generator kept in instance fields supplies
 * integers in three different ranges.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Text;

namespace Licensing
{
    [DesignTimeVisible(false)]
    internal partial class EncryptedLicenseProvider : LicenseProvider
    {
        /// <summary>
        /// Expected result of GetValidationKey; GetLicense compares the two to choose between
        /// background and synchronous validation.
        /// </summary>
        private const int LicenseSeed = 1718264361;

        /// <summary>
        /// Equals 1/2^31. NextRandomBelow and the non-overflow branch of NextRandomRangeCore use
        /// this value as a literal to scale a 31-bit word into [0, 1).
        /// </summary>
        private const double InverseTwoPow31 = 4.656612873077393e-10;

        /// <summary>
        /// Equals 1/2^32. The overflow branch of NextRandomRangeCore uses it as a literal to scale
        /// a full 32-bit word into [0, 1).
        /// </summary>
        private const double InverseTwoPow32 = 2.3283064365386963e-10;

        /// <summary>
        /// Fixed start value for PrngWordB; SeedRandom takes only word A from its argument, so two
        /// seeds differ only in that word.
        /// </summary>
        private const uint StateB = 842502087u;

        private const uint StateC = 3579807591u;

        private const uint StateD = 273326509u;

        private const uint Bit30Mask = 1073741824u;

        private const uint SignBitMask = 2147483648u;

        private const uint KindOne = 1u;

        private const uint KindTwo = 2u;

        private const uint KindOneAlt = 1u;

        private const uint KindTwoAlt = 2u;

        private const uint KindThree = 3u;

        private const uint KindFour = 4u;

        /// <summary>
        /// Serialises calls to azc and x1ZY18GimE between the background worker, EnsureInitialized
        /// and their completion handlers.
        /// </summary>
        internal static object ThreadLock;

        internal static object InitLock;

        private static SortedList LicenseCache;

        private static SortedList PendingCache;

        /// <summary>
        /// Guards GetLicense against re-entry; while it is set, further calls get an empty
        /// RuntimeLicense without running validation.
        /// </summary>
        private static bool IsLicenseRequested;

        /// <summary>
        /// Set before ThreadLock is taken, so calls to EnsureInitialized after the first return at
        /// once, even while the first is still running.
        /// </summary>
        private static bool IsStaticInitDone;

        internal static byte[] KeyBuffer;

        /// <summary>
        /// First of the four generator words. Each draw shifts A to C down one place and computes a
        /// new D from the old A and D.
        /// </summary>
        private uint PrngWordA;

        private uint PrngWordB;

        private uint PrngWordC;

        private uint PrngWordD;

        private uint PrngWordE;

        internal static byte[] KeyMaterial;

        internal static byte[] DerivedKey;

        internal static string LicenseKey;

        internal static string LicenseSignature;

        private static System.Timers.Timer ValidationTimer;

        private static DateTime LastCheckTime;

        private static byte[] ActivationData;

        private static bool IsActivated;

        private static string HardwareId;

        private static string LicenseOwner;

        private static string ProductCode;

        private static string ProductVersion;

        private static bool IsTrialMode;

        private static bool IsOfflineMode;

        private static object StateLock;

        private static bool IsTimerRunning;

        private static bool IsDriveScanned;

        private static List<DriveInfo> DriveList;

        internal static bool IsNetworkValid;

        internal static int ActiveDriveIndex;

        internal static LicenseInfo CurrentLicense;

        private static string ActiveDrivePath;

        internal static string LicenseKey2;

        internal static string ActivationToken;

        private static string ProxyAddress;

        private static bool IsProxyEnabled;

        private static string ProxyUser;

        private static bool IsCredentialsSet;

        private static string LastErrorMessage;

        private static bool IsErrorReported;

        private static string CachedPayload;

        private static bool IsPayloadCached;

        private static Hashtable ResponseTable;

        private static string RequestBody;

        private static bool IsRequestPending;

        private static string ResponseText;

        private static bool IsResponseValid;

        private static string RetryToken;

        private static bool IsRetryAllowed;

        private static Hashtable RetryTable;

        private static string SessionKey;

        private static bool IsSessionValid;

        private static string SessionToken;

        private static bool IsSessionActive;

        /// <summary>
        /// Win32 imports. The uint-handle CreateFile overload returns a handle of the same type
        /// that ReadFile, WriteFile, GetFileSize and CloseHandle accept; the second overload
        /// returns nint.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "EnableWindow")]
        internal static extern bool EnableWindow(nint p0, bool p1);

        [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "GetModuleFileName", SetLastError = true)]
        public static extern uint GetModuleFileName([System.Runtime.InteropServices.In] nint p0, [System.Runtime.InteropServices.Out] System.Text.StringBuilder p1, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] int p2);

        [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "TerminateProcess", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        internal static extern bool TerminateProcess(nint p0, int p1);

        [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "GetCurrentProcess", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        internal static extern nint GetCurrentProcess();

        [System.Runtime.InteropServices.DllImport("kernel32", EntryPoint = "GetFileSize", SetLastError = true)]
        private static extern uint GetFileSize(uint p0, nint p1);

        [System.Runtime.InteropServices.DllImport("kernel32", EntryPoint = "ReadFile", SetLastError = true)]
        private static extern uint ReadFile(uint p0, byte[] p1, uint p2, ref uint p3, nint p4);

        [System.Runtime.InteropServices.DllImport("kernel32", EntryPoint = "CreateFile", SetLastError = true)]
        private static extern uint CreateFile(string p0, uint p1, uint p2, nint p3, uint p4, uint p5, nint p6);

        [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "CreateFile")]
        private static extern nint CreateFile(string p0, uint p1, int p2, nint p3, int p4, int p5, nint p6);

        [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "WriteFile", SetLastError = true)]
        private static extern bool WriteFile(uint p0, byte[] p1, uint p2, ref uint p3, nint p4);

        [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "CloseHandle", SetLastError = true)]
        private static extern bool CloseHandle(uint p0);

        /// <summary>
        /// On entry p1 holds the buffer size in bytes, and the call writes the required size back
        /// through it.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("iphlpapi.dll", EntryPoint = "GetAdaptersInfo", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        internal static extern int GetAdaptersInfo(nint p0, ref long p1);

        /// <summary>
        /// Sets every static field to an empty or default value: empty strings and arrays, fresh
        /// locks and tables, and ActiveDriveIndex at -1 meaning no drive is selected.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static EncryptedLicenseProvider()
        {
            ThreadLock = new object();
            InitLock = new object();
            LicenseCache = new SortedList();
            PendingCache = new SortedList();
            IsLicenseRequested = false;
            IsStaticInitDone = false;
            KeyBuffer = new byte[0];
            KeyMaterial = new byte[32];
            DerivedKey = new byte[16];
            LicenseKey = "";
            LicenseSignature = "";
            ActivationData = new byte[0];
            IsActivated = false;
            HardwareId = string.Empty;
            LicenseOwner = string.Empty;
            ProductCode = string.Empty;
            ProductVersion = string.Empty;
            IsTrialMode = false;
            IsOfflineMode = false;
            StateLock = new object();
            IsTimerRunning = false;
            IsDriveScanned = false;
            DriveList = new List<DriveInfo>();
            IsNetworkValid = false;
            ActiveDriveIndex = -1;
            CurrentLicense = null;
            ActiveDrivePath = null;
            LicenseKey2 = "";
            ActivationToken = "";
            ProxyAddress = "";
            IsProxyEnabled = false;
            ProxyUser = "";
            IsCredentialsSet = false;
            LastErrorMessage = "";
            IsErrorReported = false;
            CachedPayload = "";
            IsPayloadCached = false;
            ResponseTable = new Hashtable();
            RequestBody = "";
            IsRequestPending = false;
            ResponseText = "";
            IsResponseValid = false;
            RetryToken = "";
            IsRetryAllowed = false;
            RetryTable = new Hashtable();
            SessionKey = "";
            IsSessionValid = false;
            SessionToken = "";
            IsSessionActive = false;
        }

        /// <summary>
        /// Returns LicenseSeed. GetLicense therefore takes its synchronous branch unless this
        /// method returns another value.
        /// </summary>
        private static int GetValidationKey()
        {
            return LicenseSeed;
        }

        /// <summary>
        /// DoWork handler. It unpacks the four-element array built in GetLicense in the same order
        /// (context, type, instance, allow-exceptions) and stores azc's result as the worker's
        /// Result.
        /// </summary>
        private void RunLicenseWork(object c, DoWorkEventArgs e)
        {
            object[] args = (object[])e.Argument;
            LicenseContext context = args[0] as LicenseContext;
            Type type = args[1] as Type;
            object instance = args[2];
            bool allowExceptions = (bool)args[3];
            lock (ThreadLock)
            {
                e.Result = azc(context, type, instance, allowExceptions, false, false, false, "", "", null, false, false, false);
            }
        }

        /// <summary>
        /// Runs after the worker finishes, taking the same lock so that x1ZY18GimE never overlaps a
        /// running azc call.
        /// </summary>
        private void OnLicenseWorkCompleted(object c, RunWorkerCompletedEventArgs e)
        {
            lock (ThreadLock)
            {
                LicenseRuntime.LicenseState.x1ZY18GimE();
            }
        }

        /// <summary>
        /// The flag is set before the re-entry test, so it is raised even on calls that return at
        /// once.
        /// </summary>
        public override License GetLicense(LicenseContext c, Type e, object f, bool l)
        {
            LicenseRuntime.LicenseState.affZIm07Nq = true;
            if (IsLicenseRequested)
            {
                return new RuntimeLicense(this, "");
            }
            IsLicenseRequested = true;
            bool runInBackground = true;
            // At design time work stays on the calling thread, because the designer needs the real
            // result rather than a placeholder.
            if (c != null && c.UsageMode == LicenseUsageMode.Designtime)
            {
                runInBackground = false;
            }
            // The background branch returns a placeholder at once and leaves IsLicenseRequested
            // set; the synchronous branch clears it after azc returns.
            if (GetValidationKey() != LicenseSeed && runInBackground)
            {
                BackgroundWorker backgroundWorker = new BackgroundWorker();
                backgroundWorker.DoWork += RunLicenseWork;
                backgroundWorker.RunWorkerCompleted += OnLicenseWorkCompleted;
                backgroundWorker.RunWorkerAsync(new object[4] { c, e, f, l });
                return new RuntimeLicense(this, "");
            }
            License result = azc(c, e, f, l, false, false, false, "", "", null, false, false, false);
            IsLicenseRequested = false;
            LicenseRuntime.LicenseState.x1ZY18GimE();
            return result;
        }

        /// <summary>
        /// Validates once per process by calling azc on a new provider instance with a null context
        /// and instance true, then runs the same follow-up step as GetLicense.
        /// </summary>
        internal static void EnsureInitialized()
        {
            if (!IsStaticInitDone)
            {
                IsStaticInitDone = true;
                lock (ThreadLock)
                {
                    new EncryptedLicenseProvider().azc(null, Type.GetTypeFromHandle(ay.TypeHandleProvider.e53w34m968awCm9P85taUZe(33554613)), (object)true,
                        true, false, false, false, "", "", null, false, false, false
                        );
                    LicenseRuntime.LicenseState.x1ZY18GimE();
                }
            }
        }

        /// <summary>
        /// Gives the license directory joined to "&lt;assembly name&gt;&lt;atr(26)&gt;&lt;c&gt;"
        /// through the atr(0) format; BuildTempLicensePath uses the same format with the temp
        /// directory instead.
        /// </summary>
        internal static string BuildLicenseDirPath(string c)
        {
            string str = GetLicenseDirectory(LicenseManager.CurrentContext);
            return string.Format(at.CryptoHelper.atr(0), str, Type.GetTypeFromHandle(ay.TypeHandleProvider.e53w34m968awCm9P85taUZe(33554606)
                ).Assembly.
                GetName().
                Name + at.CryptoHelper.atr(26) + c);
        }

        /// <summary>
        /// Same inputs as BuildLicenseDirPath, but formatted through atr(32) instead of atr(0).
        /// </summary>
        internal static string BuildLicenseFileName(string c)
        {
            string str = GetLicenseDirectory(LicenseManager.CurrentContext);
            return string.Format(at.CryptoHelper.atr(32), str, Type.GetTypeFromHandle(ay.TypeHandleProvider.e53w34m968awCm9P85taUZe(33554606)
                ).Assembly.
                GetName().
                Name + at.CryptoHelper.atr(26) + c);
        }

        internal static string BuildTempLicensePath(string c)
        {
            return string.Format(at.CryptoHelper.atr(0), Path.GetTempPath(), Type.GetTypeFromHandle(ay.TypeHandleProvider.e53w34m968awCm9P85taUZe(33554606)
                ).Assembly.
                GetName().
                Name + at.CryptoHelper.atr(26) + c);
        }

        /// <summary>
        /// Null or empty input gives an empty string. Otherwise the bytes in the system default
        /// code page pass through atp, BitConverter.ToString gives hyphen-separated hex pairs such
        /// as "0A-FF", and every atr(60) substring is then removed.
        /// </summary>
        internal static string EncodeToHex(string c)
        {
            if (c == null || c.Length == 0)
            {
                return string.Empty;
            }
            byte[] before_convert = Encoding.Default.GetBytes(c);
            byte[] bytes = at.CryptoHelper.atp(before_convert);
            return BitConverter.ToString(bytes).Replace(at.CryptoHelper.atr(60), "");
        }

        /// <summary>
        /// Prefers the design-time type-resolution service, which reports where the assembly
        /// actually sits. Without a context or that service it falls back to the assembly's
        /// CodeBase, and if that lacks the atr(66) prefix, to the module's full path.
        /// </summary>
        internal static string GetLicenseDirectory(LicenseContext c)
        {
            string text = null;
            if (c != null)
            {
                ITypeResolutionService typeResolutionService = (ITypeResolutionService)c.GetService(Type.GetTypeFromHandle(ay.TypeHandleProvider.e53w34m968awCm9P85taUZe(16777685)
                    ));
                if (typeResolutionService != null)
                {
                    text = Path.GetDirectoryName(typeResolutionService.GetPathOfAssembly(Type.GetTypeFromHandle(ay.TypeHandleProvider.e53w34m968awCm9P85taUZe(33554606)
                        ).Assembly.
                        GetName()));
                }
            }
            if (text != null)
            {
                return text;
            }
            text = Type.GetTypeFromHandle(ay.TypeHandleProvider.e53w34m968awCm9P85taUZe(33554606)
                ).Assembly.CodeBase;
            // Replace removes every atr(66) occurrence in CodeBase, not only the leading one,
            // before the directory is taken.
            if (text.StartsWith(at.CryptoHelper.atr(66)))
            {
                text = text.Replace(at.CryptoHelper.atr(66), "");
            }
            else
            {
                text = Type.GetTypeFromHandle(ay.TypeHandleProvider.e53w34m968awCm9P85taUZe(33554606)
                    ).Module.FullyQualifiedName;
            }
            return Path.GetDirectoryName(text);
        }

        /// <summary>
        /// Call this before any draw: the draw methods read and update these four words as their
        /// whole state.
        /// </summary>
        internal void SeedRandom(int c)
        {
            PrngWordA = (uint)c;
            PrngWordB = StateB;
            PrngWordC = StateC;
            PrngWordD = StateD;
        }

        /// <summary>
        /// Masks the new D to 31 bits and draws again if the result is int.MaxValue, so results lie
        /// in [0, int.MaxValue - 1].
        /// </summary>
        internal int NextRandomInt()
        {
            uint num = PrngWordA;
            uint num2 = (PrngWordA << 11) ^ num;
            PrngWordA = PrngWordB;
            PrngWordB = PrngWordC;
            PrngWordC = PrngWordD;
            PrngWordD = PrngWordD ^ (PrngWordD >> 19) ^ (num2 ^ (num2 >> 8));
            uint num3 = (uint)((int)PrngWordD & int.MaxValue);
            if (num3 == int.MaxValue)
            {
                return NextRandomInt();
            }
            return (int)num3;
        }

        /// <summary>
        /// Performs the same state step as NextRandomInt but skips its rejection. The 31-bit word x
        /// becomes (int)(x / 2^31 * c), so the result lies in [0, c - 1] for c &gt; 0 and is 0 when
        /// c is 0. For example, x = 2^30 with c = 10 gives 0.5 * 10 = 5.
        /// </summary>
        internal int NextRandomBelow(int c)
        {
            if (c < 0)
            {
                throw new Exception(at.CryptoHelper.atr(86) + c.ToString() + at.CryptoHelper.atr(112));
            }
            uint num = PrngWordA;
            uint num2 = (PrngWordA << 11) ^ num;
            PrngWordA = PrngWordB;
            PrngWordB = PrngWordC;
            PrngWordC = PrngWordD;
            uint num4 = (PrngWordD = PrngWordD ^ (PrngWordD >> 19) ^ (num2 ^ (num2 >> 8))) & 0x7FFFFFFFu;
            int num5 = (int)num4;
            int num6 = num5;
            return (int)(4.656612873077393E-10 * (double)num6 * (double)c);
        }

        /// <summary>
        /// Clamps the core result: any value below c or above e is replaced by e.
        /// </summary>
        internal int NextRandomInRange(int c, int e)
        {
            int num = NextRandomRangeCore(c, e);
            if (num < c || num > e)
            {
                return e;
            }
            return num;
        }

        /// <summary>
        /// Throws when c &gt; e. For a range that fits in an int, the result is c + (int)(x / 2^31
        /// * (e - c)) and lies in [c, e - 1]. For example, c = 5 and e = 15 with x = 2^30 gives 5 +
        /// 5 = 10, and c == e gives c.
        /// </summary>
        private int NextRandomRangeCore(int c, int e)
        {
            if (c > e)
            {
                throw new Exception(at.CryptoHelper.atr(164));
            }
            uint num = PrngWordA;
            uint num2 = (PrngWordA << 11) ^ num;
            PrngWordA = PrngWordB;
            PrngWordB = PrngWordC;
            PrngWordC = PrngWordD;
            int num3 = e - c;
            // When e - c overflows, as for c = int.MinValue and e = int.MaxValue, the full
            // unmasked 32-bit word scales the difference computed in double.
            if (num3 < 0)
            {
                return c + (int)(2.3283064365386963E-10 * (double)(PrngWordD = PrngWordD ^ (PrngWordD >> 19) ^ (num2 ^ (num2 >> 8))) * ((double)e - (double)c));
            }
            return c + (int)(4.656612873077393E-10 * (double)((PrngWordD = PrngWordD ^ (PrngWordD >> 19) ^ (num2 ^ (num2 >> 8)))
                & int.MaxValue) * (double)num3);
        }
    }
}
