/*
 * Decides licenses for components through the .NET LicenseProvider model. GetLicense and
 * InitializeRuntime both lead into CheckLicense, which sits in another part of this partial class.
 * Calls that reach CheckLicense through DoLicenseWork and InitializeRuntime hold the SyncRoot
 * monitor. Each path ends by calling Telemetry.SessionTracker.Complete. The class also keeps a
 * static cache of key, licensee, drive, hardware, trial and backup values. It holds a xorshift
 * random generator whose four state words are reseeded by SeedRandom, and helpers that build
 * per-assembly file paths next to the assembly or in the temp folder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace Licensing
{
    [DesignTimeVisible(false)]
    internal partial class MachineLicenseProvider : LicenseProvider
    {
        private const int ExpectedToken = 1718264361;
        private const double IntToUnitScale = 4.656612873077393E-10;
        private const double UIntToUnitScale = 2.3283064365386963E-10;
        private const uint RngSeedB = 842502087U;
        private const uint RngSeedC = 3579807591U;
        private const uint RngSeedD = 273326509U;
        /// <summary>
        /// Bit masks for the 30th and 31st bits of a uint; SignBit equals 2^31.
        /// </summary>
        private const uint BitFlag30 = 1073741824U;
        private const uint SignBit = 2147483648U;
        private const uint StateReady = 1U;
        private const uint StateLoading = 2U;
        /// <summary>
        /// Numeric mode codes; the kernel32 file imports below take their access and creation
        /// arguments as plain uints.
        /// </summary>
        private const uint ModeRead = 1U;
        private const uint ModeWrite = 2U;
        private const uint ModeCreate = 3U;
        private const uint ModeOpenExisting = 4U;
        /// <summary>
        /// SyncRoot serializes the CheckLicense calls made by DoLicenseWork and InitializeRuntime,
        /// and it guards the completion callback.
        /// </summary>
        internal static object SyncRoot;
        internal static object InitLock;
        private static SortedList LicenseTable;
        private static SortedList RuntimeTable;
        /// <summary>
        /// IsLicensing is a re-entrancy guard for GetLicense, and IsInitialized makes
        /// InitializeRuntime run its check once.
        /// </summary>
        private static bool IsLicensing;
        private static bool IsInitialized;
        internal static byte[] KeyMaterial;
        /// <summary>
        /// State words of the xorshift generator; RngStateA to RngStateD are set by SeedRandom and
        /// rotated by each draw.
        /// </summary>
        private uint RngStateA;
        private uint RngStateB;
        private uint RngStateC;
        private uint RngStateD;
        private uint RngStateE;
        internal static byte[] LicenseKeyBytes;
        internal static byte[] CachedKeyBytes;
        internal static string ProductKey;
        internal static string ProductSecret;
        private static System.Timers.Timer RefreshTimer;
        private static DateTime LastCheckTime;
        private static byte[] PayloadBytes;
        private static bool HasPayload;
        private static string LicenseeName;
        private static string LicenseeCompany;
        private static string LicenseCode;
        private static string CachedSource;
        private static bool IsConfigured;
        private static bool DrivesLoaded;
        private static object DriveSyncRoot;
        private static bool DriveScanStarted;
        private static bool DriveScanComplete;
        /// <summary>
        /// State shared by the drive scan, with DriveSyncRoot as its own lock, kept apart from
        /// SyncRoot.
        /// </summary>
        private static List<DriveInfo> Drives;
        internal static bool IsScanning;
        internal static int ScanIndex;
        internal static DriveScanState CurrentDrive;
        private static string CurrentDrivePath;
        internal static string LastCode;
        internal static string Fingerprint;
        private static string ConfigPath;
        /// <summary>
        /// Each cached hardware value has a matching Loaded or Has flag, so an empty string can
        /// still be told apart from a value not yet read.
        /// </summary>
        private static bool DiskSerialLoaded;
        private static string BoardSerial;
        private static bool BoardSerialLoaded;
        private static string AdapterMac;
        private static bool AdapterMacLoaded;
        private static string MacAddress;
        private static bool HasServerUrl;
        private static Hashtable RegisteredKeys;
        private static string ProcessorId;
        private static bool HasTrialKey;
        private static string TrialPath;
        private static bool HasTrialPath;
        private static string TrialStatus;
        private static bool HasTrialStatus;
        private static Hashtable TrialCache;
        private static string BackupKey;
        private static bool HasBackupKey;
        private static string BackupPath;
        private static bool HasBackupPath;

        #region System Members

        [DllImport("user32.dll", EntryPoint = "EnableWindow")]
        internal static extern bool EnableWindow(IntPtr p0, bool p1);

        [DllImport("kernel32.dll", EntryPoint = "GetModuleFileName", SetLastError = true)]
        public static extern uint GetModuleFileName([In] IntPtr p0, [Out] StringBuilder p1, [In, MarshalAs(UnmanagedType.U4)] int p2);

        [DllImport("kernel32.dll", EntryPoint = "TerminateProcess", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern bool TerminateProcess(IntPtr p0, int p1);

        [DllImport("kernel32.dll", EntryPoint = "GetCurrentProcess", CharSet = CharSet.Ansi, SetLastError = true)]
        internal static extern IntPtr GetCurrentProcess();

        #endregion

        #region Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        static MachineLicenseProvider()
        {
            SyncRoot = new object();
            InitLock = new object();
            LicenseTable = new SortedList();
            RuntimeTable = new SortedList();
            IsLicensing = false;
            IsInitialized = false;
            KeyMaterial = new byte[0];
            LicenseKeyBytes = new byte[32];
            CachedKeyBytes = new byte[16];
            ProductKey = "";
            ProductSecret = "";
            PayloadBytes = new byte[0];
            HasPayload = false;
            LicenseeName = string.Empty;
            LicenseeCompany = string.Empty;
            LicenseCode = string.Empty;
            CachedSource = string.Empty;
            IsConfigured = false;
            DrivesLoaded = false;
            DriveSyncRoot = new object();
            DriveScanStarted = false;
            DriveScanComplete = false;
            Drives = new List<DriveInfo>();
            IsScanning = false;
            ScanIndex = -1;
            CurrentDrive = null;
            CurrentDrivePath = null;
            LastCode = "";
            Fingerprint = "";
            ConfigPath = "";
            DiskSerialLoaded = false;
            BoardSerial = "";
            BoardSerialLoaded = false;
            AdapterMac = "";
            AdapterMacLoaded = false;
            MacAddress = "";
            HasServerUrl = false;
            RegisteredKeys = new Hashtable();
            ProcessorId = "";
            HasTrialKey = false;
            TrialPath = "";
            HasTrialPath = false;
            TrialStatus = "";
            HasTrialStatus = false;
            TrialCache = new Hashtable();
            BackupKey = "";
            HasBackupKey = false;
            BackupPath = "";
            HasBackupPath = false;
        }

        private static int GetExpectedToken()
        {
            return ExpectedToken;
        }

        private void DoLicenseWork(object sender, DoWorkEventArgs e)
        {
            // Unpacks the argument array in the order GetLicense builds it: context, type,
            // instance, allowExceptions. The cast of the fourth element fails unless it holds a
            // boxed bool.
            object[] array = (object[])e.Argument;
            LicenseContext licenseContext = array[0] as LicenseContext;
            Type type = array[1] as Type;
            object instance = array[2];
            bool allowExceptions = (bool)array[3];
            Monitor.Enter(SyncRoot);
            try
            {
                // The result goes to e.Result for the worker, but GetLicense has already returned
                // its own placeholder license to its caller on this path.
                e.Result = CheckLicense(licenseContext, type, instance, allowExceptions, false, false, false, "", "", null, false, false, false);
            }
            finally
            {
                Monitor.Exit(SyncRoot);
            }
        }

        private void OnLicenseWorkCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Monitor.Enter(SyncRoot);
            try
            {
                // Runs under SyncRoot so the session is not completed while another thread is
                // inside CheckLicense.
                Telemetry.SessionTracker.Complete();
            }
            finally
            {
                Monitor.Exit(SyncRoot);
            }
        }

        /// <summary>
        /// Flags the session as having a license request, then either returns a placeholder or runs
        /// CheckLicense. A nested or concurrent call made while IsLicensing is set gets an
        /// empty-key RuntimeLicense at once instead of a second check. At design time val is false,
        /// so the check always runs inline.
        /// </summary>
        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            Telemetry.SessionTracker.LicenseRequested = true;
            if (IsLicensing)
            {
                return new RuntimeLicense(this, "");
            }
            IsLicensing = true;
            bool val = true;
            if (context != null && context.UsageMode == LicenseUsageMode.Designtime)
            {
                val = false;
            }
            // The background branch runs only when the token comparison differs and the context is
            // not design time. It returns an empty-key license right away while the real check
            // finishes on the worker thread. This path leaves IsLicensing set, so later calls take
            // the early return above.
            if ((GetExpectedToken() != ExpectedToken)
                && val)
            {
                BackgroundWorker backgroundWorker = new BackgroundWorker();
                backgroundWorker.DoWork += new DoWorkEventHandler(DoLicenseWork);
                backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnLicenseWorkCompleted);
                backgroundWorker.RunWorkerAsync(new object[]
                {
                    context,
                    type,
                    instance,
                    allowExceptions
                });
                return new RuntimeLicense(this, "");
            }
            // The inline path clears IsLicensing and completes the session only after CheckLicense
            // returns. If CheckLicense throws, both steps are skipped.
            License result = CheckLicense(context, type, instance, allowExceptions, false, false, false, "", "", null, false, false, false);
            IsLicensing = false;
            Telemetry.SessionTracker.Complete();
            return result;
        }

        internal static void InitializeRuntime()
        {
            // IsInitialized is set before the lock is taken, so a second caller returns at once
            // rather than waiting for the first check to finish.
            if (!IsInitialized)
            {
                IsInitialized = true;
                bool flag = false;
                try
                {
                    Monitor.Enter(SyncRoot, ref flag);
                    // Checks with a null context, this class as the type and a boxed true as the
                    // instance, and it lets exceptions propagate.
                    new MachineLicenseProvider().CheckLicense(null, typeof(MachineLicenseProvider), true, true, false, false, false, "", "", null, false, false, false);
                    Telemetry.SessionTracker.Complete();
                }
                finally
                {
                    // The lockTaken pattern releases SyncRoot only if Monitor.Enter actually
                    // acquired it.
                    if (flag)
                    {
                        Monitor.Exit(SyncRoot);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a path in the licence directory from a decoded format string. The format gets the
        /// directory and a file name made of the assembly name, a decoded separator and the given
        /// name. GetLicenseRegistryPath differs only in using a different decoded format string.
        /// </summary>
        internal static string GetLicenseFilePath(string name)
        {
            string text = ResolveLicenseDirectory(LicenseManager.CurrentContext);
            return string.Format(ResourceStrings.StringDecoder.GetString(0), text, typeof(MachineLicenseProvider).Assembly.GetName().Name + ResourceStrings.StringDecoder.GetString(26) + name);
        }

        internal static string GetLicenseRegistryPath(string name)
        {
            string text = ResolveLicenseDirectory(LicenseManager.CurrentContext);
            return string.Format(ResourceStrings.StringDecoder.GetString(32), text, typeof(MachineLicenseProvider).Assembly.GetName().Name + ResourceStrings.StringDecoder.GetString(26) + name);
        }

        /// <summary>
        /// Same file name as GetLicenseFilePath, but rooted in the user's temp folder instead of
        /// the assembly folder.
        /// </summary>
        internal static string GetTempLicensePath(string name)
        {
            return string.Format(ResourceStrings.StringDecoder.GetString(0), Path.GetTempPath(), typeof(MachineLicenseProvider).Assembly.GetName().Name + ResourceStrings.StringDecoder.GetString(26) + name);
        }

        /// <summary>
        /// Returns an empty string for null or empty input. Otherwise it hashes the bytes of the
        /// system default ANSI code page, so the same text can hash differently on machines with
        /// different code pages.
        /// </summary>
        internal static string ToHexHash(string value)
        {
            if (value == null
                || value.Length == 0)
            {
                return string.Empty;
            }
            byte[] bytes = Encoding.Default.GetBytes(value);
            byte[] array = ResourceStrings.StringDecoder.ComputeHash(bytes);
            // BitConverter.ToString gives hyphen-joined hex pairs; a decoded resource string is
            // then removed from that text.
            return BitConverter.ToString(array).Replace(ResourceStrings.StringDecoder.GetString(60), "");
        }

        /// <summary>
        /// Prefers the assembly path from the designer's ITypeResolutionService when a context
        /// supplies one. Otherwise it uses the assembly CodeBase with a decoded prefix removed. If
        /// CodeBase lacks that prefix, it falls back to the module's fully qualified name.
        /// </summary>
        internal static string ResolveLicenseDirectory(LicenseContext context)
        {
            string text = null;
            if (context != null)
            {
                ITypeResolutionService typeResolutionService = (ITypeResolutionService)context.GetService(typeof(ITypeResolutionService));
                if (typeResolutionService != null)
                {
                    text = Path.GetDirectoryName(typeResolutionService.GetPathOfAssembly(typeof(MachineLicenseProvider).Assembly.GetName()));
                }
            }
            if (text != null)
            {
                return text;
            }
            text = typeof(MachineLicenseProvider).Assembly.CodeBase;
            if (text.StartsWith(ResourceStrings.StringDecoder.GetString(66)))
            {
                text = text.Replace(ResourceStrings.StringDecoder.GetString(66), "");
            }
            else
            {
                text = typeof(MachineLicenseProvider).Module.FullyQualifiedName;
            }
            return Path.GetDirectoryName(text);
        }

        internal void SeedRandom(int seed)
        {
            // Only the first state word depends on the seed and the other three are fixed, so
            // equal seeds give equal sequences.
            RngStateA = (uint)seed;
            RngStateB = RngSeedB;
            RngStateC = RngSeedC;
            RngStateD = RngSeedD;
        }

        internal int NextRandomInt()
        {
            // One xorshift128 step: the state words shift down one place and a new RngStateD is
            // mixed from the old first and last words.
            uint num = RngStateA ^ RngStateA << 11;
            RngStateA = RngStateB;
            RngStateB = RngStateC;
            RngStateC = RngStateD;
            RngStateD = (RngStateD ^ RngStateD >> 19 ^ (num ^ num >> 8));
            // Keeps the low 31 bits. A result of int.MaxValue is discarded and redrawn by
            // recursion, so the range is 0 to int.MaxValue - 1.
            uint num2 = RngStateD & 2147483647U;
            if (num2 == 2147483647U)
            {
                return NextRandomInt();
            }
            return (int)num2;
        }

        /// <summary>
        /// Returns 0 up to maxValue - 1, and maxValue 0 always gives 0. The masked state is scaled
        /// by 2^-31 to a fraction below 1, then multiplied and truncated. For example, a masked
        /// value of 2^30 gives 0.5, and with maxValue 10 the result is 5.
        /// </summary>
        internal int NextRandomScaled(int maxValue)
        {
            if (maxValue < 0)
            {
                throw new Exception(ResourceStrings.StringDecoder.GetString(86) + maxValue.ToString() + ResourceStrings.StringDecoder.GetString(112));
            }
            uint num = RngStateA ^ RngStateA << 11;
            RngStateA = RngStateB;
            RngStateB = RngStateC;
            RngStateC = RngStateD;
            return (int)(IntToUnitScale * (int.MaxValue & (int)(RngStateD = RngStateD ^ RngStateD >> 19 ^ (num ^ num >> 8))) * maxValue);
        }

        /// <summary>
        /// Any result outside the range from minValue to maxValue is replaced by maxValue.
        /// </summary>
        internal int NextRandomRange(int minValue, int maxValue)
        {
            int num = NextRandomRangeCore(minValue, maxValue);
            if (num < minValue || num > maxValue)
            {
                return maxValue;
            }
            return num;
        }

        /// <summary>
        /// Equal bounds return minValue. Otherwise the result lies from minValue up to, but not
        /// including, maxValue.
        /// </summary>
        private int NextRandomRangeCore(int minValue, int maxValue)
        {
            if (minValue > maxValue)
            {
                throw new Exception(ResourceStrings.StringDecoder.GetString(164));
            }
            uint num = RngStateA ^ RngStateA << 11;
            RngStateA = RngStateB;
            RngStateB = RngStateC;
            RngStateC = RngStateD;
            int num2 = maxValue - minValue;
            // A negative difference means maxValue - minValue overflowed int. For example, with
            // minValue int.MinValue and maxValue int.MaxValue, the span is computed in long as
            // 2^32 - 1. It is then scaled by the full 32-bit state times 2^-32 instead of the
            // 31-bit masked state.
            if (num2 < 0)
            {
                return minValue + (int)(UIntToUnitScale * (RngStateD = RngStateD ^ RngStateD >> 19 ^ (num ^ num >> 8)) * ((long)maxValue - (long)minValue));
            }
            return minValue + (int)(IntToUnitScale * (int.MaxValue & (int)(RngStateD = RngStateD ^ RngStateD >> 19 ^ (num ^ num >> 8))) * num2);
        }

        /// <summary>
        /// Returns a double from 0 up to but not including 1 by scaling the 31-bit masked state by
        /// 2^-31. Unlike NextRandomInt, the value int.MaxValue is not redrawn here.
        /// </summary>
        internal double NextRandomDouble()
        {
            uint num = RngStateA ^ RngStateA << 11;
            RngStateA = RngStateB;
            RngStateB = RngStateC;
            RngStateC = RngStateD;
            return IntToUnitScale * (int.MaxValue & (int)(RngStateD = RngStateD ^ RngStateD >> 19 ^ (num ^ num >> 8)));
        }

        /// <summary>
        /// Raw kernel32 file imports that pass handles as uint instead of IntPtr. CreateFileNative
        /// is a second CreateFile binding that returns an IntPtr handle.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "GetFileSize", SetLastError = true)]
        private static extern uint GetFileSize(uint p0, IntPtr p1);

        [DllImport("kernel32", EntryPoint = "ReadFile", SetLastError = true)]
        private static extern uint ReadFile(uint p0, byte[] p1, uint p2, ref uint p3, IntPtr p4);

        [DllImport("kernel32", EntryPoint = "CreateFile", SetLastError = true)]
        private static extern uint CreateFile(string p0, uint p1, uint p2, IntPtr p3, uint p4, uint p5, IntPtr p6);

        [DllImport("kernel32.dll", EntryPoint = "CreateFile")]
        private static extern IntPtr CreateFileNative(string p0, uint p1, int p2, IntPtr p3, int p4, int p5, IntPtr p6);

        [DllImport("kernel32.dll", EntryPoint = "WriteFile", SetLastError = true)]
        private static extern bool WriteFile(uint p0, byte[] p1, uint p2, ref uint p3, IntPtr p4);

        [DllImport("kernel32.dll", EntryPoint = "CloseHandle", SetLastError = true)]
        private static extern bool CloseHandle(uint p0);

        /// <summary>
        /// The buffer size goes in and out through the ref long argument, which lets a caller first
        /// ask for the size and then fill a buffer of that size.
        /// </summary>
        [DllImport("iphlpapi.dll", EntryPoint = "GetAdaptersInfo", CharSet = CharSet.Ansi)]
        internal static extern int GetAdaptersInfo(IntPtr p0, ref long p1);

        #endregion
    }
}
