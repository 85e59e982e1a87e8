/*
 * Provides a xorshift random generator over shared state fields, license activation over HTTP and
 * over a WCF net.tcp channel, and the loading of stored license records from the registry, the
 * assembly folder, scanned folders and common application data. Both activation paths send a
 * request carrying a fresh 8-byte nonce and the machine code, check the reply's first byte, verify
 * the signed reply, require the nonce to be echoed back, then start a heartbeat on a timer whose
 * period comes from the reply. Failed activations set a status and, unless silent, go to
 * HandleInvalidLicense or HandleRejectedLicense, which may show a message, disable the main
 * window, raise LicenseChanged and end the process. RefreshLicenseState gathers records from each
 * source and either takes the licensee fields from the chosen record or regenerates them and
 * passes a new record to awm. Every record loader uses the same rule: a candidate becomes the
 * record when none is held yet or when its bak is strictly greater.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Text;
using System.Threading;
using Microsoft.Win32;

namespace Licensing
{
    internal partial class MachineLicenseProvider : LicenseProvider
    {
        /// <summary>
        /// This fills the buffer from the xorshift state RngStateA..RngStateD, four bytes per step, lowest byte
        /// first. The state is written back at the end, so the next call continues the same
        /// sequence. An empty buffer leaves the state unchanged.
        /// </summary>
        internal void FillRandomBytes(byte[] buffer)
        {
            // The state is copied into locals and written back only after every byte is filled; a
            // null buffer throws at the Length read below before any field changes.
            uint x = RngStateA;
            uint y = RngStateB;
            uint z = RngStateC;
            uint w = RngStateD;
            int index = 0;
            // The loop runs only while at least four bytes remain. Example: a 10-byte buffer gives
            // limit 7, the loop fills indexes 0 to 7 with two words and stops at index 8, leaving
            // 2 bytes for the tail; a 4-byte buffer gives limit 1 and is filled by one word with
            // no tail.
            int limit = buffer.Length - 3;
            while (index < limit)
            {
                // One xorshift128 step: t mixes the oldest word, the words shift down one place,
                // and the new w combines the old w with t; w is the output word.
                uint t = x ^ (x << 11);
                x = y;
                y = z;
                z = w;
                w = w ^ (w >> 19) ^ (t ^ (t >> 8));
                // The word is stored lowest byte first, so the byte order does not depend on the
                // platform.
                buffer[index++] = (byte)w;
                buffer[index++] = (byte)(w >> 8);
                buffer[index++] = (byte)(w >> 16);
                buffer[index++] = (byte)(w >> 24);
            }
            // One more word is drawn for the 1 to 3 bytes left, and its unused high bytes are
            // dropped, so a partial group still advances the state by a full word.
            if (index < buffer.Length)
            {
                uint t = x ^ (x << 11);
                x = y;
                y = z;
                z = w;
                w = w ^ (w >> 19) ^ (t ^ (t >> 8));
                buffer[index++] = (byte)w;
                if (index < buffer.Length)
                {
                    buffer[index++] = (byte)(w >> 8);
                    if (index < buffer.Length)
                    {
                        buffer[index++] = (byte)(w >> 16);
                        if (index < buffer.Length)
                        {
                            buffer[index] = (byte)(w >> 24);
                        }
                    }
                }
            }
            RngStateA = x;
            RngStateB = y;
            RngStateC = z;
            RngStateD = w;
        }

        /// <summary>
        /// Runs the same step as one word of FillRandomBytes on the same fields, so all these
        /// methods consume a single shared sequence, and returns the new RngStateD.
        /// </summary>
        internal uint NextUInt()
        {
            uint t = RngStateA ^ (RngStateA << 11);
            RngStateA = RngStateB;
            RngStateB = RngStateC;
            RngStateC = RngStateD;
            return RngStateD = RngStateD ^ (RngStateD >> 19) ^ (t ^ (t >> 8));
        }

        /// <summary>
        /// Same step as NextUInt, with the top bit cleared so the result lies from 0 to 2147483647.
        /// Example: a word of 0xFFFFFFFF gives 2147483647.
        /// </summary>
        internal int NextInt()
        {
            uint t = RngStateA ^ (RngStateA << 11);
            RngStateA = RngStateB;
            RngStateB = RngStateC;
            RngStateC = RngStateD;
            return (int)(2147483647u & (RngStateD = RngStateD ^ (RngStateD >> 19) ^ (t ^ (t >> 8))));
        }

        /// <summary>
        /// RngBitMask holds the mask of the next bit to return, and it must hold a single set bit. At 1,
        /// the current word is used up, so a new word is drawn and reading restarts at the top bit.
        /// Each word gives 32 results, most significant bit first. True means the bit is zero.
        /// </summary>
        internal bool NextBit()
        {
            if (RngBitMask == 1)
            {
                uint t = RngStateA ^ (RngStateA << 11);
                RngStateA = RngStateB;
                RngStateB = RngStateC;
                RngStateC = RngStateD;
                // RngStateE keeps the drawn word so the following 31 calls can read its lower bits
                // without advancing the generator.
                RngStateE = (RngStateD = RngStateD ^ (RngStateD >> 19) ^ (t ^ (t >> 8)));
                RngBitMask = 2147483648u;
                return (RngStateE & RngBitMask) == 0;
            }
            // The mask is shifted before the test. Example: a refill returns bit 31 with mask
            // 0x80000000; the next 31 calls return bits 30 down to 0, leaving the mask at 1, and
            // the call after that draws a new word.
            return (RngStateE & (RngBitMask = RngBitMask >> 1)) == 0;
        }

        /// <summary>
        /// Fits a System.Timers elapsed handler. File-time ticks are 100 ns, so 10,000,000 ticks is
        /// one second: if the current time differs from LastCheckTime by less than a second in
        /// either direction, the process is terminated with exit code 1. LastCheckTime is then set
        /// to now for the next tick.
        /// </summary>
        private static void CheckClockSkew(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (Math.Abs(DateTime.Now.ToFileTimeUtc() - LastCheckTime.ToFileTimeUtc()) < 10000000L)
            {
                TerminateProcess(GetCurrentProcess(), 1);
            }
            LastCheckTime = DateTime.Now;
        }

        /// <summary>
        /// The range test comes first, so an offset plus count past either array returns false
        /// instead of throwing; a count of 0 inside range returns true. Example: comparing an
        /// 8-byte nonce with body from offset 1 needs a body of at least 9 bytes.
        /// </summary>
        private static bool BytesEqual(byte[] left, byte[] right, int leftOffset, int rightOffset, int count)
        {
            if (leftOffset + count > left.Length || rightOffset + count > right.Length)
            {
                return false;
            }
            for (int i = 0; i < count; i++)
            {
                if (left[leftOffset + i] != right[rightOffset + i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// state.bdc decides whether the message in state.bdn is shown, and state.bcs decides
        /// whether the window is disabled and the process terminated; LicenseChanged is raised in
        /// every case.
        /// </summary>
        private static void HandleInvalidLicense(DriveScanState state)
        {
            if (state.bdc)
            {
                string message = state.bdn;
                if (state.bcs)
                {
                    if (IsScanning)
                    {
                        // While IsScanning is set, a System.Threading.Timer runs the
                        // TimerTickHandler callback after ScanIndex milliseconds and then every 30
                        // seconds; it is kept in a static field so it is not collected.
                        TimerTickHandler.FnRkWgqUBq = new Timer(new TimerTickHandler().h7gkxW5PRd, null, ScanIndex, 30000);
                    }
                    try
                    {
                        // The main window is disabled before the message is shown; any failure,
                        // such as a process without a main window, is ignored.
                        EnableWindow(Process.GetCurrentProcess().MainWindowHandle, false);
                    }
                    catch
                    {
                    }
                }
                ShowMessage(message);
            }
            // Raised whether or not a message was shown, so subscribers hear of every failed
            // check.
            Telemetry.SessionTracker.RaiseLicenseChanged();
            if (!state.bcs)
            {
                return;
            }
            try
            {
                // Exit code 1; an exception from the termination call is swallowed so the handler
                // returns normally.
                TerminateProcess(GetCurrentProcess(), 1);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same steps as HandleInvalidLicense, but state.bde decides whether to show a message and
        /// state.bdp holds its text; state.bcs again controls disabling and termination.
        /// </summary>
        private static void HandleRejectedLicense(DriveScanState state)
        {
            if (state.bde)
            {
                string message = state.bdp;
                if (state.bcs)
                {
                    if (IsScanning)
                    {
                        TimerTickHandler.FnRkWgqUBq = new Timer(new TimerTickHandler().h7gkxW5PRd, null, ScanIndex, 30000);
                    }
                    try
                    {
                        EnableWindow(Process.GetCurrentProcess().MainWindowHandle, false);
                    }
                    catch
                    {
                    }
                }
                ShowMessage(message);
            }
            Telemetry.SessionTracker.RaiseLicenseChanged();
            if (!state.bcs)
            {
                return;
            }
            try
            {
                TerminateProcess(GetCurrentProcess(), 1);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns true only when a decrypted, verified reply accepts the request and echoes the
        /// nonce; on every other outcome status is set to Invalid or Rejected and false is
        /// returned. The key and iv decrypt the reply, payload is sent as is, serverState.bbg names
        /// the endpoint or endpoints, and licenseState is handed to the failure handlers and the
        /// heartbeat.
        /// </summary>
        internal static bool TryActivateViaHttp(byte[] key, byte[] iv, byte[] payload, DriveScanState serverState, DriveScanState licenseState, ref LicenseResults.LicenseStatus status, bool silent)
        {
            try
            {
                // The nonce comes from a cryptographic generator; it must come back in the reply
                // body and also becomes the heartbeat id.
                byte[] nonce = new byte[8];
                using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                {
                    rng.GetBytes(nonce);
                }
                ulong id = BitConverter.ToUInt64(nonce, 0);
                // The machine code from axc is used unless awx returns a non-empty value different
                // from GetString2(230), which then replaces it; both are sent as UTF-16 bytes.
                byte[] machineCode = Encoding.Unicode.GetBytes(axc(true, true, true, true, true, true, true));
                string overrideCode = awx();
                if (overrideCode != null && overrideCode.Length > 0 && overrideCode != ResourceStrings.StringDecoder.GetString2(230))
                {
                    machineCode = Encoding.Unicode.GetBytes(overrideCode);
                }
                byte[] lengthBytes = BitConverter.GetBytes(payload.Length);
                // Request layout: byte 0 is 0, bytes 1 to 8 the nonce, byte 9 the machine code
                // length, bytes 10 to 13 the payload length, then the machine code and the
                // payload. Example: a 29-character code is 58 bytes, so with a 100-byte payload
                // the request is 172 bytes. A code over 255 bytes makes Convert.ToByte throw,
                // which ends as Invalid.
                byte[] request = new byte[14 + machineCode.Length + payload.Length];
                request[0] = 0;
                Array.Copy(nonce, 0, request, 1, 8);
                request[9] = Convert.ToByte(machineCode.Length);
                Array.Copy(lengthBytes, 0, request, 10, 4);
                Array.Copy(machineCode, 0, request, 14, machineCode.Length);
                Array.Copy(payload, 0, request, 14 + machineCode.Length, payload.Length);
                byte[] response = null;
                string endpoint = serverState.bbg;
                // When the GetString2(284) marker appears after the first character, bbg is read
                // as a ';'-separated list of addresses tried in order. The first non-empty reply
                // wins and its address is kept for the heartbeat.
                if (serverState.bbg.IndexOf(ResourceStrings.StringDecoder.GetString2(284)) > 0)
                {
                    string endpoints = serverState.bbg;
                    char[] separator = new char[1] { ';' };
                    string[] candidates = endpoints.Split(separator);
                    Exception lastError = null;
                    foreach (string candidate in candidates)
                    {
                        try
                        {
                            string address = candidate.Trim();
                            HttpLicenseClient client = new HttpLicenseClient(address);
                            response = client.beh(request);
                            if (response != null && response.Length != 0)
                            {
                                endpoint = address;
                                break;
                            }
                        }
                        catch (Exception ex)
                        {
                            lastError = ex;
                        }
                    }
                    // The last exception is rethrown only if no address gave a reply; if every
                    // address answered empty without error, the empty-reply case below handles it.
                    if ((response == null || response.Length == 0) && lastError != null)
                    {
                        throw lastError;
                    }
                }
                else
                {
                    HttpLicenseClient client = new HttpLicenseClient(serverState.bbg);
                    response = client.beh(request);
                }
                // A first byte of 1 in the raw reply means rejection; this is tested before
                // decryption, and the null and length guards keep an empty reply from throwing
                // here.
                if (response != null && response.Length != 0 && response[0] == 1)
                {
                    status = LicenseResults.LicenseStatus.Rejected;
                    if (!silent)
                    {
                        HandleRejectedLicense(licenseState);
                    }
                    return false;
                }
                if (response == null || response.Length == 0)
                {
                    status = LicenseResults.LicenseStatus.Invalid;
                    if (!silent)
                    {
                        HandleInvalidLicense(licenseState);
                    }
                    return false;
                }
                byte[] decrypted = new byte[0];
                // CBC decryption with the given key and iv; a wrong key or bad padding throws in
                // FlushFinalBlock and ends as Invalid through the catch.
                SymmetricAlgorithm symmetricAlgorithm = ResourceStrings.StringDecoder.CreateCipher();
                symmetricAlgorithm.Mode = CipherMode.CBC;
                ICryptoTransform transform = symmetricAlgorithm.CreateDecryptor(key, iv);
                MemoryStream memoryStream = new MemoryStream();
                CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write);
                cryptoStream.Write(response, 0, response.Length);
                cryptoStream.FlushFinalBlock();
                decrypted = memoryStream.ToArray();
                memoryStream.Close();
                cryptoStream.Close();
                if (DriveScanState.VerifyLicense(decrypted))
                {
                    MemoryStream dataStream = new MemoryStream(decrypted);
                    BinaryReader binaryReader = new BinaryReader(dataStream);
                    dataStream.Position = 0L;
                    // The decrypted data holds an Int32 signature length, then the signature, then
                    // the body. The whole buffer must pass VerifyLicense before any of it is used.
                    byte[] signature = binaryReader.ReadBytes(binaryReader.ReadInt32());
                    // The body length is the total minus the 4-byte length prefix and the
                    // signature. Example: 200 bytes with a 128-byte signature leaves a 68-byte
                    // body.
                    byte[] body = binaryReader.ReadBytes((int)(dataStream.Length - 4 - signature.Length));
                    binaryReader.Close();
                    // A body starting with 0 accepts the request; an empty body or any other first
                    // byte ends as Rejected.
                    if (body.Length != 0 && body[0] == 0)
                    {
                        // The echoed nonce in body bytes 1 to 8 ties the reply to this request; a
                        // mismatch ends as Invalid.
                        if (BytesEqual(nonce, body, 0, 1, 8))
                        {
                            // Body layout after the nonce: bytes 9 to 24 a Guid, 25 to 28 the seat
                            // count, 29 to 32 the heartbeat interval in seconds. A body shorter
                            // than 33 bytes throws and ends as Invalid.
                            byte[] guidBytes = new byte[16];
                            Array.Copy(body, 9, guidBytes, 0, 16);
                            Guid guid = new Guid(guidBytes);
                            int seatCount = BitConverter.ToInt32(body, 25);
                            int interval = BitConverter.ToInt32(body, 29);
                            // Any current heartbeat has YUk1ninFb called before it is replaced, so
                            // LicenseHeartbeat.Current always refers to the newest activation.
                            LicenseHeartbeat.Current?.YUk1ninFb();
                            LicenseHeartbeat.Current = new LicenseHeartbeat(id, machineCode, guid, seatCount, endpoint, interval, licenseState);
                            // The timer first fires after one interval and then repeats with the
                            // same period. Example: an interval of 60 gives 60000 ms for both.
                            LicenseHeartbeat.Current.LmNq58Upj = new Timer(LicenseHeartbeat.Current.HIMgDw6dY, null, interval * 1000, interval * 1000);
                            return true;
                        }
                        status = LicenseResults.LicenseStatus.Invalid;
                        if (!silent)
                        {
                            HandleInvalidLicense(licenseState);
                        }
                        return false;
                    }
                    status = LicenseResults.LicenseStatus.Rejected;
                    if (!silent)
                    {
                        HandleRejectedLicense(licenseState);
                    }
                    return false;
                }
                status = LicenseResults.LicenseStatus.Invalid;
                if (!silent)
                {
                    HandleInvalidLicense(licenseState);
                }
                return false;
            }
            catch (Exception)
            {
                // Any exception, from transport, decryption or parsing, is reported as Invalid.
                status = LicenseResults.LicenseStatus.Invalid;
                if (!silent)
                {
                    HandleInvalidLicense(licenseState);
                }
                return false;
            }
        }

        /// <summary>
        /// Calls TcpLicenseHeartbeat.TjVNdaBc2 with true at process exit; exceptions are swallowed
        /// so the exit is not interrupted.
        /// </summary>
        private static void OnProcessExit(object sender, EventArgs e)
        {
            try
            {
                TcpLicenseHeartbeat.TjVNdaBc2(true);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same checks as TryActivateViaHttp, but the request goes over a WCF net.tcp channel, the
        /// reply is not decrypted, and a successful activation registers a TcpLicenseHeartbeat
        /// whose key is returned in sessionId. sessionId stays empty on every failure path; key and
        /// iv are not used in this path.
        /// </summary>
        internal static bool TryActivateViaTcp(byte[] key, byte[] iv, DriveScanState serverState, DriveScanState licenseState, ref LicenseResults.LicenseStatus status, bool silent, bool replaceExisting, out string sessionId, SecurityMode securityMode, NetworkCredential credential)
        {
            sessionId = "";
            try
            {
                // HasPayload makes sure OnProcessExit is attached only once, however many activations
                // run.
                if (!HasPayload)
                {
                    HasPayload = true;
                    AppDomain.CurrentDomain.ProcessExit += OnProcessExit;
                }
                byte[] nonce = new byte[8];
                using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                {
                    rng.GetBytes(nonce);
                }
                ulong id = BitConverter.ToUInt64(nonce, 0);
                byte[] machineCode = Encoding.Unicode.GetBytes(axc(true, true, true, true, true, true, true));
                string overrideCode = awx();
                if (overrideCode != null && overrideCode.Length > 0 && overrideCode != ResourceStrings.StringDecoder.GetString2(230))
                {
                    machineCode = Encoding.Unicode.GetBytes(overrideCode);
                }
                // The machine name is sent as UTF-16 after the machine code.
                byte[] machineName = Encoding.Unicode.GetBytes(Environment.MachineName);
                // Request layout: byte 0 is 0, bytes 1 to 8 the nonce, byte 9 the code length,
                // then the code, one byte for the name length, then the name. Example: a 58-byte
                // code and an 8-byte name give 77 bytes, with the name length at index 68 and the
                // name from index 69.
                byte[] request = new byte[11 + machineCode.Length + machineName.Length];
                request[0] = 0;
                Array.Copy(nonce, 0, request, 1, 8);
                request[9] = Convert.ToByte(machineCode.Length);
                Array.Copy(machineCode, 0, request, 10, machineCode.Length);
                request[10 + machineCode.Length] = Convert.ToByte(machineName.Length);
                Array.Copy(machineName, 0, request, 11 + machineCode.Length, machineName.Length);
                // serverState.bbh must be an absolute URI or the Uri constructor throws, which
                // ends as Invalid. A given credential is set as the Windows client credential of
                // the factory.
                EndpointAddress remoteAddress = new EndpointAddress(new Uri(serverState.bbh));
                NetTcpBinding binding = new NetTcpBinding(securityMode);
                binding.MaxConnections = 4500;
                ChannelFactory<ILicenseService> channelFactory = new ChannelFactory<ILicenseService>(binding, remoteAddress);
                if (credential != null)
                {
                    channelFactory.Credentials.Windows.ClientCredential = credential;
                }
                ILicenseService service = channelFactory.CreateChannel();
                // The reply is used as received: first byte 1 means Rejected, empty means Invalid,
                // otherwise it must pass VerifyLicense before it is parsed.
                byte[] response = service.EIGwTGOrLkVIf0FnPhJw9iR(request);
                if (response != null && response.Length != 0 && response[0] == 1)
                {
                    status = LicenseResults.LicenseStatus.Rejected;
                    if (!silent)
                    {
                        HandleRejectedLicense(licenseState);
                    }
                    return false;
                }
                if (response == null || response.Length == 0)
                {
                    status = LicenseResults.LicenseStatus.Invalid;
                    if (!silent)
                    {
                        HandleInvalidLicense(licenseState);
                    }
                    return false;
                }
                byte[] data = response;
                if (DriveScanState.VerifyLicense(data))
                {
                    MemoryStream memoryStream = new MemoryStream(data);
                    BinaryReader binaryReader = new BinaryReader(memoryStream);
                    memoryStream.Position = 0L;
                    byte[] signature = binaryReader.ReadBytes(binaryReader.ReadInt32());
                    byte[] body = binaryReader.ReadBytes((int)(memoryStream.Length - 4 - signature.Length));
                    binaryReader.Close();
                    if (body.Length != 0 && body[0] == 0)
                    {
                        if (BytesEqual(nonce, body, 0, 1, 8))
                        {
                            byte[] guidBytes = new byte[16];
                            Array.Copy(body, 9, guidBytes, 0, 16);
                            Guid guid = new Guid(guidBytes);
                            int seatCount = BitConverter.ToInt32(body, 25);
                            int interval = BitConverter.ToInt32(body, 29);
                            // With replaceExisting, b1Mw8G830 is called before the new heartbeat
                            // is registered.
                            if (replaceExisting)
                            {
                                TcpLicenseHeartbeat.b1Mw8G830();
                            }
                            // The heartbeat keeps the open service channel and its factory, and is
                            // also given the address, a binding with the same security mode and
                            // connection limit, and the credential.
                            TcpLicenseHeartbeat heartbeat = new TcpLicenseHeartbeat(id, machineCode, guid, seatCount, serverState.bbh, interval, licenseState, service, channelFactory);
                            heartbeat.zX7zin1m1 = serverState.bbh;
                            heartbeat.l0Mlpr9m5 = new NetTcpBinding(securityMode);
                            heartbeat.l0Mlpr9m5.MaxConnections = 4500;
                            heartbeat.nFiMe9suH = credential;
                            // The heartbeat is registered under its hU5kpvf5sL value, and that
                            // same value is returned in sessionId.
                            TcpLicenseHeartbeat.yjChCCkfc(heartbeat.hU5kpvf5sL, heartbeat);
                            heartbeat.yvxUeF55r = new Timer(heartbeat.nF7Df7ycj, null, interval * 1000, interval * 1000);
                            sessionId = heartbeat.hU5kpvf5sL;
                            return true;
                        }
                        status = LicenseResults.LicenseStatus.Invalid;
                        if (!silent)
                        {
                            HandleInvalidLicense(licenseState);
                        }
                        return false;
                    }
                    status = LicenseResults.LicenseStatus.Rejected;
                    if (!silent)
                    {
                        HandleRejectedLicense(licenseState);
                    }
                    return false;
                }
                status = LicenseResults.LicenseStatus.Invalid;
                if (!silent)
                {
                    HandleInvalidLicense(licenseState);
                }
                return false;
            }
            catch (Exception)
            {
                status = LicenseResults.LicenseStatus.Invalid;
                if (!silent)
                {
                    HandleInvalidLicense(licenseState);
                }
                return false;
            }
        }

        private static void OnBackgroundRefresh(object sender, DoWorkEventArgs e)
        {
            // Passing true bypasses the IsConfigured guard, and nothing is taken over from the stored
            // record.
            RefreshLicenseState(true);
        }

        internal static void RefreshLicenseState(bool background)
        {
            // IsConfigured lets a foreground refresh run only once per process. Background refreshes always
            // run and never take values over from a stored record.
            if (IsConfigured && !background)
            {
                return;
            }
            IsConfigured = true;
            string machineCode = "";
            bool loaded = false;
            LicenseRecord record = null;
            try
            {
                // Records are read from the registry, the assembly folder and scanned folders,
                // then common application data; across all three the record with the greatest bak
                // is kept.
                machineCode = ComputeMachineCode(false);
                ReadRegistryLicense(ref record, null, machineCode);
                LoadFromAssemblyFolder(ref record, typeof(MachineLicenseProvider), machineCode);
                ReadCommonDataLicense(ref record, null, machineCode);
                if (!background && record != null && record.PackedLicenseData != null && record.PackedLicenseData.Length > 0)
                {
                    // The packed data must hold at least three non-empty backslash-separated
                    // parts, such as Name\Company\Code; fewer parts throw, the catch leaves loaded
                    // false, and the fields are regenerated below. The owner name is stored as
                    // Base64 of UTF-16 text.
                    string[] parts = record.PackedLicenseData.Split(new char[1] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
                    LicenseeName = parts[0].Trim();
                    LicenseeCompany = parts[1].Trim();
                    LicenseCode = parts[2].Trim();
                    CachedSource = Encoding.Unicode.GetString(Convert.FromBase64String(record.EncodedOwnerName));
                    loaded = true;
                }
            }
            catch
            {
            }
            // When GetExpectedToken returns this fixed value, the loaded values are discarded and
            // regenerated as if no record had been found.
            if (GetExpectedToken() == 1718264361)
            {
                loaded = false;
            }
            if (!loaded)
            {
                // The three values are regenerated with the last flag false.
                LicenseeName = aww(true, true, true, true, true, true, false);
                LicenseeCompany = axa(true, true, true, true, true, true, false);
                LicenseCode = axc(true, true, true, true, true, true, false);
                // The owner name comes from the first non-empty of BoardSerial, TrialStatus and ConfigPath. If all three
                // are empty, CachedSource keeps its earlier value.
                if (BoardSerial != null && BoardSerial.Length > 0)
                {
                    CachedSource = BoardSerial;
                }
                else if (TrialStatus != null && TrialStatus.Length > 0)
                {
                    CachedSource = TrialStatus;
                }
                else if (ConfigPath != null && ConfigPath.Length > 0)
                {
                    CachedSource = ConfigPath;
                }
                if (record == null)
                {
                    record = new LicenseRecord();
                }
                // The three values are joined with GetString2(290) between them, and the record is
                // then passed to awm with the machine code.
                string[] segments = new string[5]
                {
                    LicenseeName,
                    ResourceStrings.StringDecoder.GetString2(290),
                    LicenseeCompany,
                    ResourceStrings.StringDecoder.GetString2(290),
                    LicenseCode
                };
                record.PackedLicenseData = string.Concat(segments);
                record.EncodedOwnerName = Convert.ToBase64String(Encoding.Unicode.GetBytes(CachedSource));
                awm(ref record, typeof(MachineLicenseProvider), false, machineCode);
            }
            object syncRoot = DriveSyncRoot;
            bool lockTaken = false;
            try
            {
                Monitor.Enter(syncRoot, ref lockTaken);
                // DrivesLoaded, checked under the DriveSyncRoot lock, starts the 500 ms watchdog timer and the
                // handler subscription only once.
                if (!background && loaded && !DrivesLoaded)
                {
                    DrivesLoaded = true;
                    LicenseWatchdog.RKwJ2P779 = new Timer(LicenseWatchdog.GRBePnlhB, null, 500, 500);
                    Telemetry.SessionTracker.LicenseChanged += OnLicenseChanged;
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(syncRoot);
                }
            }
        }

        private static void OnLicenseChanged()
        {
            // The handler removes itself on the first raise. DriveScanStarted keeps later raises from repeating
            // this.
            if (!DriveScanStarted)
            {
                DriveScanStarted = true;
                try
                {
                    Telemetry.SessionTracker.LicenseChanged -= OnLicenseChanged;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Checks state.bby, a 29-character code, against the machine code in six 4-character
        /// groups at offsets 0, 5, 10, 15, 20 and 25. Each group with its flag set (bbn, bbl, bbm,
        /// bbs, bbk, bbo) counts a mismatch. If the count exceeds state.bca, the check is redone
        /// against axa, then aww, then an exact match with awx. Returns false when the final count
        /// exceeds tolerance or the axc code is not 29 characters long.
        /// </summary>
        internal static bool CheckMatchScore(int tolerance, DriveScanState state, ref bool secondMatches, ref bool thirdMatches, ref bool fourthMatches, ref bool fifthMatches, ref bool firstMatches, ref bool sixthMatches)
        {
            // The out flags are cleared first and set only from the axc comparison; the fallback
            // codes never change them.
            secondMatches = false;
            thirdMatches = false;
            fourthMatches = false;
            fifthMatches = false;
            firstMatches = false;
            sixthMatches = false;
            string code = axc(state.bbl, state.bbm, state.bbs, state.bbk, state.bbn, state.bbo, true);
            if (code.Length == 29)
            {
                int mismatches = 0;
                // A state.bby shorter than 29 characters makes Substring throw
                // ArgumentOutOfRangeException, which is not caught here.
                if (state.bbn && state.bby.Substring(0, 4) != code.Substring(0, 4))
                {
                    mismatches++;
                }
                if (state.bby.Substring(0, 4) == code.Substring(0, 4))
                {
                    firstMatches = true;
                }
                if (state.bbl && state.bby.Substring(5, 4) != code.Substring(5, 4))
                {
                    mismatches++;
                }
                if (state.bby.Substring(5, 4) == code.Substring(5, 4))
                {
                    secondMatches = true;
                }
                // The third group also passes when IsRegistered accepts the stored group, so it
                // adds no mismatch and sets thirdMatches.
                if (state.bbm && state.bby.Substring(10, 4) != code.Substring(10, 4) && !IsRegistered(state.bby.Substring(10, 4)))
                {
                    mismatches++;
                }
                if (state.bby.Substring(10, 4) == code.Substring(10, 4))
                {
                    thirdMatches = true;
                }
                else if (IsRegistered(state.bby.Substring(10, 4)))
                {
                    thirdMatches = true;
                }
                if (state.bbs && state.bby.Substring(15, 4) != code.Substring(15, 4))
                {
                    mismatches++;
                }
                if (state.bby.Substring(15, 4) == code.Substring(15, 4))
                {
                    fourthMatches = true;
                }
                // The fifth group likewise passes when ayf accepts the stored group.
                if (state.bbk && state.bby.Substring(20, 4) != code.Substring(20, 4) && !ayf(state.bby.Substring(20, 4)))
                {
                    mismatches++;
                }
                if (state.bby.Substring(20, 4) == code.Substring(20, 4))
                {
                    fifthMatches = true;
                }
                else if (ayf(state.bby.Substring(20, 4)))
                {
                    fifthMatches = true;
                }
                if (state.bbo && state.bby.Substring(25, 4) != code.Substring(25, 4))
                {
                    mismatches++;
                }
                if (state.bby.Substring(25, 4) == code.Substring(25, 4))
                {
                    sixthMatches = true;
                }
                // Example: with bca 1 and two enabled groups differing, 1 - 2 < 0, so the axa code
                // is tried; if it is not 29 characters, the count of 2 is kept.
                if (state.bca - mismatches < 0)
                {
                    code = axa(state.bbl, state.bbm, state.bbs, state.bbk, state.bbn, state.bbo, true);
                    if (code.Length == 29)
                    {
                        mismatches = 0;
                        if (state.bbn && state.bby.Substring(0, 4) != code.Substring(0, 4))
                        {
                            mismatches++;
                        }
                        if (state.bbl && state.bby.Substring(5, 4) != code.Substring(5, 4))
                        {
                            mismatches++;
                        }
                        if (state.bbm && state.bby.Substring(10, 4) != code.Substring(10, 4))
                        {
                            mismatches++;
                        }
                        if (state.bbs && state.bby.Substring(15, 4) != code.Substring(15, 4))
                        {
                            mismatches++;
                        }
                        if (state.bbk && state.bby.Substring(20, 4) != code.Substring(20, 4))
                        {
                            mismatches++;
                        }
                        if (state.bbo && state.bby.Substring(25, 4) != code.Substring(25, 4))
                        {
                            mismatches++;
                        }
                    }
                    if (state.bca - mismatches < 0)
                    {
                        code = aww(state.bbl, state.bbm, state.bbs, state.bbk, state.bbn, state.bbo, true);
                        if (code.Length == 29)
                        {
                            mismatches = 0;
                            if (state.bbn && state.bby.Substring(0, 4) != code.Substring(0, 4))
                            {
                                mismatches++;
                            }
                            if (state.bbl && state.bby.Substring(5, 4) != code.Substring(5, 4))
                            {
                                mismatches++;
                            }
                            if (state.bbm && state.bby.Substring(10, 4) != code.Substring(10, 4))
                            {
                                mismatches++;
                            }
                            if (state.bbs && state.bby.Substring(15, 4) != code.Substring(15, 4))
                            {
                                mismatches++;
                            }
                            if (state.bbk && state.bby.Substring(20, 4) != code.Substring(20, 4))
                            {
                                mismatches++;
                            }
                            if (state.bbo && state.bby.Substring(25, 4) != code.Substring(25, 4))
                            {
                                mismatches++;
                            }
                        }
                        if (state.bca - mismatches < 0)
                        {
                            code = awx();
                            // An exact match with awx clears all mismatches, unless awx returns
                            // the GetString2(230) value.
                            if (state.bby == code && code != ResourceStrings.StringDecoder.GetString2(230))
                            {
                                mismatches = 0;
                            }
                        }
                    }
                }
                // Example: tolerance 1 with a final count of 2 gives 1 - 2 < 0 and returns false;
                // a count of 1 or 0 returns true.
                if (tolerance - mismatches < 0)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The Fingerprint key is read before the LastCode key; a later candidate replaces only
        /// with a strictly greater bak, so on a tie the Fingerprint record is kept.
        /// </summary>
        internal static void LoadFromRegistry(ref LicenseRecord record, string keyPath, bool includeFingerprint)
        {
            if (includeFingerprint)
            {
                ReadRegistryLicense(ref record, keyPath, Fingerprint);
            }
            ReadRegistryLicense(ref record, keyPath, LastCode);
        }

        /// <summary>
        /// Checks four hives in order: current user, classes root, users, local machine. The subkey
        /// is code plus GetString2(290) under keyPath, or, when keyPath is null, under the product
        /// prefix with the suffix path as a fallback. An error in one hive skips only that hive.
        /// </summary>
        internal static void ReadRegistryLicense(ref LicenseRecord record, string keyPath, string code)
        {
            for (int i = 0; i < 4; i++)
            {
                try
                {
                    string prefix = LicenseDefaults.ProductKeyPrefix;
                    string suffix = LicenseDefaults.ProductKeySuffix;
                    string subKey = code + ResourceStrings.StringDecoder.GetString2(290);
                    RegistryKey registryKey = null;
                    switch (i)
                    {
                        case 0:
                            registryKey = Registry.CurrentUser;
                            break;
                        case 1:
                            registryKey = Registry.ClassesRoot;
                            break;
                        case 2:
                            registryKey = Registry.Users;
                            break;
                        case 3:
                            registryKey = Registry.LocalMachine;
                            break;
                        default:
                            registryKey = Registry.CurrentUser;
                            break;
                    }
                    RegistryKey licenseKey = null;
                    if (keyPath == null)
                    {
                        licenseKey = registryKey.OpenSubKey(prefix + subKey, writable: false);
                        if (licenseKey == null)
                        {
                            licenseKey = registryKey.OpenSubKey(suffix + subKey, writable: false);
                        }
                    }
                    else
                    {
                        licenseKey = registryKey.OpenSubKey(keyPath + subKey, writable: false);
                    }
                    if (licenseKey != null)
                    {
                        LicenseRecord candidate = new LicenseRecord();
                        // The value named GetString2(296) is decoded by bar with the two key byte
                        // arrays.
                        candidate.bar((string)licenseKey.GetValue(ResourceStrings.StringDecoder.GetString2(296)), LicenseKeyBytes, CachedKeyBytes);
                        if (record == null)
                        {
                            record = candidate;
                        }
                        // A first match fills an empty record; later ones replace it only with a
                        // strictly greater bak, so a tie keeps the earlier hive.
                        if (candidate.bak > record.bak)
                        {
                            record = candidate;
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// An empty or null code falls back to LastCode as the file name. The file in the
        /// assembly's folder is read first, then folders under Personal, then each drive from
        /// GetRemovableDrives; each source has its own catch, so one failure does not stop the
        /// rest.
        /// </summary>
        internal static void LoadFromAssemblyFolder(ref LicenseRecord record, Type type, string code)
        {
            string fileCode = LastCode;
            if (code != null && code.Length > 0)
            {
                fileCode = code;
            }
            try
            {
                if (ResourceStrings.StringDecoder.GetAssemblyLocation(type.Assembly).ToString().Length > 0 && File.Exists(ResourceStrings.StringDecoder.GetAssemblyLocation(type.Assembly).ToString()))
                {
                    LicenseRecord candidate = new LicenseRecord();
                    string content = TryReadAsciiFile(Path.GetDirectoryName(ResourceStrings.StringDecoder.GetAssemblyLocation(type.Assembly).ToString()), fileCode);
                    if (content != null && content.Length > 0)
                    {
                        candidate.bar(content, LicenseKeyBytes, CachedKeyBytes);
                        if (record == null)
                        {
                            record = candidate;
                        }
                        if (candidate.bak > record.bak)
                        {
                            record = candidate;
                        }
                    }
                }
            }
            catch
            {
            }
            try
            {
                // The scan start letter comes from the first UTF-8 byte of the file code: above 26
                // only its low 4 bits are kept, then 64 is added. Example: '7' is 55, 55 & 15 is
                // 7, giving 71 ('G'), and the scan first tries 'H'. An empty code throws and skips
                // all scanning.
                int startLetter = Encoding.UTF8.GetBytes(fileCode)[0] & 0xFF;
                if (startLetter > 26)
                {
                    startLetter &= 0xF;
                }
                startLetter += 64;
                ScanFolderForLicense(Environment.GetFolderPath(Environment.SpecialFolder.Personal), fileCode, startLetter, ref record);
                List<DriveInfo> drives = GetRemovableDrives();
                foreach (DriveInfo drive in drives)
                {
                    try
                    {
                        ScanFolderForLicense(drive.Name, fileCode, startLetter, ref record);
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The drive list is built once per process; the flag is set before the scan, so later
        /// calls return the same cached list even if drives change. Drives must pass
        /// IsDriveResponsive to be listed.
        /// </summary>
        internal static List<DriveInfo> GetRemovableDrives()
        {
            if (DriveScanComplete)
            {
                return Drives;
            }
            DriveScanComplete = true;
            DriveInfo[] drives = DriveInfo.GetDrives();
            foreach (DriveInfo drive in drives)
            {
                try
                {
                    if (IsDriveResponsive(drive))
                    {
                        Drives.Add(drive);
                    }
                }
                catch
                {
                }
            }
            return Drives;
        }

        /// <summary>
        /// Takes object so it can serve as a task state callback. IsReady is tested first, and
        /// &amp;&amp; keeps DriveFormat from being read on a drive that is not ready; the format
        /// and the upper-cased DriveType name must equal fixed strings.
        /// </summary>
        internal static bool IsUsableDrive(object state)
        {
            DriveInfo driveInfo = (DriveInfo)state;
            if (driveInfo.IsReady && driveInfo.DriveFormat == ResourceStrings.StringDecoder.GetString2(302) && driveInfo.DriveType.ToString().ToUpper() == ResourceStrings.StringDecoder.GetString2(314))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A drive that does not answer within 100 ms counts as unusable, and the task keeps
        /// running. A faulted task counts as completed, so Result then throws AggregateException to
        /// the caller.
        /// </summary>
        internal static bool IsDriveResponsive(DriveInfo drive)
        {
            System.Threading.Tasks.Task<bool> task = System.Threading.Tasks.Task<bool>.Factory.StartNew(IsUsableDrive, drive);
            task.Wait(100);
            if (task.IsCompleted)
            {
                return task.Result;
            }
            return false;
        }

        /// <summary>
        /// Tries 26 letters starting after startLetter and wrapping from 'Z' (90) to 'A' (65), each
        /// as a directory pattern of the letter plus GetString2(328). Example: startLetter 89 tries
        /// 'Z' first, then 'A'. The scan stops at the first letter with any matching directory and
        /// reads only the first one, whether or not a file is found there.
        /// </summary>
        private static void ScanFolderForLicense(string root, string code, int startLetter, ref LicenseRecord record)
        {
            try
            {
                byte letter = (byte)startLetter;
                for (int i = 0; i < 26; i++)
                {
                    letter = (byte)(letter + 1);
                    if (letter > 90)
                    {
                        letter = 65;
                    }
                    string[] directories = Directory.GetDirectories(root, Encoding.ASCII.GetString(new byte[1] { letter }) + ResourceStrings.StringDecoder.GetString2(328));
                    if (directories == null || directories.Length <= 0)
                    {
                        continue;
                    }
                    try
                    {
                        LicenseRecord candidate = new LicenseRecord();
                        string content = TryReadAsciiFile(directories[0], code);
                        if (content != null && content.Length > 0)
                        {
                            candidate.bar(content, LicenseKeyBytes, CachedKeyBytes);
                            if (record == null)
                            {
                                record = candidate;
                            }
                            if (candidate.bak > record.bak)
                            {
                                record = candidate;
                            }
                        }
                        break;
                    }
                    catch
                    {
                        break;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// LastCode is read before Fingerprint, the reverse of LoadFromRegistry, so on equal bak
        /// the LastCode record is kept here.
        /// </summary>
        internal static void LoadCommonDataLicenses(ref LicenseRecord record, string subFolder, bool includeFingerprint)
        {
            ReadCommonDataLicense(ref record, subFolder, LastCode);
            if (includeFingerprint)
            {
                ReadCommonDataLicense(ref record, subFolder, Fingerprint);
            }
        }

        /// <summary>
        /// The path joins CommonApplicationData, the folder and the code with no separator added,
        /// so the folder value must supply its own separators. A null subFolder uses
        /// LicenseDefaults.DefaultSubFolder, and the file is decoded as UTF-16 before bar parses
        /// it.
        /// </summary>
        internal static void ReadCommonDataLicense(ref LicenseRecord record, string subFolder, string code)
        {
            try
            {
                string folder = LicenseDefaults.DefaultSubFolder;
                if (subFolder != null)
                {
                    folder = subFolder;
                }
                if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + folder + code))
                {
                    LicenseRecord candidate = new LicenseRecord();
                    candidate.bar(Encoding.Unicode.GetString(ReadAllBytes(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + folder + code)), LicenseKeyBytes, CachedKeyBytes);
                    if (record == null)
                    {
                        record = candidate;
                    }
                    if (candidate.bak > record.bak)
                    {
                        record = candidate;
                    }
                }
            }
            catch
            {
            }
        }
    }
}
