using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Text;
using System.Windows.Forms;

namespace Licensing
{
    internal partial class MachineLicenseProvider : LicenseProvider
    {
        // NextBit's mask; 1 means the current word is used up.
        private uint RngBitMask = 1;

        /// <summary>
        /// The engine's decision. The licence is the record stored under this machine's codes (the
        /// registry, the assembly's folder and the drives, common application data); it must carry the
        /// key's signature, parse, match this machine and, where it names a licence server, be activated
        /// there. Anything else ends as a bad licence: the invalid-licence handling runs (unless silent;
        /// the activations handle their own refusals) and the caller gets null, or a LicenseException
        /// when it allows exceptions. The callers pass only defaults for text1, text2 and flag1..flag3,
        /// which no check here reads.
        /// </summary>
        internal License CheckLicense(LicenseContext context, Type type, object instance, bool allowExceptions, bool silent, bool replaceExisting, bool secure, string text1, string text2, NetworkCredential credential, bool flag1, bool flag2, bool flag3)
        {
            LicenseResults.LicenseStatus status = LicenseResults.LicenseStatus.Valid;
            DriveScanState state = new DriveScanState();
            string key = null;
            bool serverAsked = false;
            try
            {
                // This sets LastCode and Fingerprint, the codes the licence is stored under.
                ComputeMachineCode(true);
                LicenseRecord record = null;
                LoadFromRegistry(ref record, null, true);
                LoadFromAssemblyFolder(ref record, type, LastCode);
                LoadCommonDataLicenses(ref record, null, true);
                bool first = false, second = false, third = false, fourth = false, fifth = false, sixth = false;
                if (record != null && DriveScanState.VerifyLicense(record.LicenseData) && state.ParseSettings(record.LicenseData)
                    && CheckMatchScore(state.bca, state, ref second, ref third, ref fourth, ref fifth, ref first, ref sixth))
                {
                    key = state.bby;
                    // bbi names the net.tcp licence server (bbh); otherwise bbg, when set, names the HTTP one.
                    if (state.bbi)
                    {
                        serverAsked = true;
                        if (!TryActivateViaTcp(LicenseKeyBytes, CachedKeyBytes, state, state, ref status, silent, replaceExisting, out key, secure ? SecurityMode.Transport : SecurityMode.None, credential))
                        {
                            key = null;
                        }
                    }
                    else if (state.bbg != null && state.bbg.Length > 0)
                    {
                        serverAsked = true;
                        if (!TryActivateViaHttp(LicenseKeyBytes, CachedKeyBytes, record.LicenseData, state, state, ref status, silent))
                        {
                            key = null;
                        }
                    }
                }
            }
            catch
            {
                key = null;
            }
            if (key != null)
            {
                return new RuntimeLicense(this, key);
            }
            if (!silent && !serverAsked)
            {
                HandleInvalidLicense(state);
            }
            if (allowExceptions)
            {
                throw new LicenseException(type, instance);
            }
            return null;
        }

        /// <summary>
        /// The machine code a licence is bound to: six groups, each two transformed bytes of its source
        /// in the hidden format, joined by the hidden separator (so, in this build, it ends as a bad
        /// licence does), from the board (group 0), the processor (1), the network address (2), the
        /// disk (3), aye (4) and the user (5). The flags, in the order CheckMatchScore passes the licence's bbl, bbm, bbs, bbk,
        /// bbn and bbo, choose groups 1, 2, 3, 4, 0 and 5; a group left out is 0000. With
        /// includeProductKey the product key goes into every group. axc takes the address of the adapter
        /// with the lowest interface index, axa the WMI adapter's, aww GetAdaptersInfo's first.
        /// </summary>
        internal static string axc(bool processor, bool network, bool disk, bool name, bool board, bool user, bool includeProductKey)
        {
            return BuildMachineCode(GetMacAddress(), processor, network, disk, name, board, user, includeProductKey);
        }

        internal static string axa(bool processor, bool network, bool disk, bool name, bool board, bool user, bool includeProductKey)
        {
            return BuildMachineCode(GetAdapterMacAddress(), processor, network, disk, name, board, user, includeProductKey);
        }

        internal static string aww(bool processor, bool network, bool disk, bool name, bool board, bool user, bool includeProductKey)
        {
            return BuildMachineCode(ayj(), processor, network, disk, name, board, user, includeProductKey);
        }

        private static string BuildMachineCode(string networkAddress, bool processor, bool network, bool disk, bool name, bool board, bool user, bool includeProductKey)
        {
            string[] sources = { GetBoardSerial(), GetProcessorId(), networkAddress, ReadDiskSerial(), aye(), Environment.UserName };
            bool[] used = { board, processor, network, disk, name, user };
            string code = "";
            for (int i = 0; i < sources.Length; i++)
            {
                if (i > 0)
                {
                    code = code + ResourceStrings.StringDecoder.ard(60);
                }
                // As the adapters' keys are built: the transformed bytes 3 and 11 of the source.
                byte[] bytes = ResourceStrings.StringDecoder.arb(Encoding.Unicode.GetBytes((includeProductKey ? ProductKey : "") + sources[i]));
                code = code + (used[i] ? bytes[3].ToString(ResourceStrings.StringDecoder.ard(1578)) + bytes[11].ToString(ResourceStrings.StringDecoder.ard(1578)) : "0000");
            }
            return code;
        }

        /// <summary>
        /// The code stored with the record (RefreshLicenseState), which a licence may name in place of
        /// the hardware one.
        /// </summary>
        internal static string awx()
        {
            return LicenseCode;
        }

        /// <summary>
        /// The fingerprint's second source: the computer's name.
        /// </summary>
        internal static string aye()
        {
            if (!HasTrialStatus)
            {
                TrialStatus = Environment.MachineName;
                HasTrialStatus = true;
            }
            return TrialStatus;
        }

        /// <summary>
        /// Like IsRegistered, for the fifth group.
        /// </summary>
        internal static bool ayf(string key)
        {
            return TrialCache.Contains(key);
        }

        /// <summary>
        /// The first adapter's address from GetAdaptersInfo, as hex digits; "" where there is none (Mono
        /// has no iphlpapi.dll).
        /// </summary>
        internal static string ayj()
        {
            if (!HasTrialPath)
            {
                HasTrialPath = true;
                try
                {
                    long size = 0;
                    GetAdaptersInfo(IntPtr.Zero, ref size);
                    IntPtr buffer = Marshal.AllocHGlobal((int)size);
                    try
                    {
                        if (GetAdaptersInfo(buffer, ref size) == 0)
                        {
                            // IP_ADAPTER_INFO: Next, ComboIndex, AdapterName[260], Description[132], AddressLength, Address[8].
                            int offset = IntPtr.Size + 4 + 260 + 132;
                            byte[] address = new byte[Math.Min(Marshal.ReadInt32(buffer, offset), 8)];
                            Marshal.Copy(buffer + offset + 4, address, 0, address.Length);
                            TrialPath = BitConverter.ToString(address).Replace("-", "");
                        }
                    }
                    finally
                    {
                        Marshal.FreeHGlobal(buffer);
                    }
                }
                catch
                {
                    TrialPath = "";
                }
            }
            return TrialPath;
        }

        /// <summary>
        /// Stores the record beside the assembly under the code (and the fingerprint), where
        /// LoadFromAssemblyFolder reads it. A failure leaves the record unstored.
        /// </summary>
        internal static void awm(ref LicenseRecord record, Type type, bool includeFingerprint, string code)
        {
            try
            {
                string folder = Path.GetDirectoryName(ResourceStrings.StringDecoder.GetAssemblyLocation(type.Assembly).ToString());
                string text = record.bas(LicenseKeyBytes, CachedKeyBytes);
                TryWriteAsciiToFile(folder, code, text);
                if (includeFingerprint)
                {
                    TryWriteAsciiToFile(folder, Fingerprint, text);
                }
            }
            catch
            {
            }
        }

        private static void ShowMessage(string message)
        {
            MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// A heartbeat request: byte 0 is 2, then the activation's id (8 bytes), its Guid (16) and the
        /// machine code.
        /// </summary>
        private static byte[] BuildHeartbeat(ulong id, byte[] machineCode, Guid guid)
        {
            byte[] request = new byte[25 + machineCode.Length];
            request[0] = 2;
            Array.Copy(BitConverter.GetBytes(id), 0, request, 1, 8);
            Array.Copy(guid.ToByteArray(), 0, request, 9, 16);
            Array.Copy(machineCode, 0, request, 25, machineCode.Length);
            return request;
        }
    }
}
