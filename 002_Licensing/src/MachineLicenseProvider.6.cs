using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Text;
using System.Threading;

namespace Licensing
{
    internal partial class MachineLicenseProvider : LicenseProvider
    {
        internal partial class DriveScanState
        {
            internal static LicenseKeyStore bdv;

            // The settings a licence carries (ParseSettings). Among them: bbg and bbh the HTTP and
            // net.tcp licence servers, bbi use the net.tcp one, bby the machine code it is bound to, bca
            // the groups that may differ, bdc/bdn and bde/bdp a message to show when it is invalid or
            // rejected, bcs end the process then.
            internal List<string> bba = new List<string>();
            internal Dictionary<string, string> bdu = new Dictionary<string, string>();
            internal bool bbb, bbc, bbd, bbe, bbf, bbi, bbj, bbk, bbl, bbm, bbn, bbo, bbp, bbq, bbs, bbt, bbu, bbw, bcb, bcc, bce, bcg, bci, bck, bcm;
            internal bool bco, bcp, bcq, bcr, bcs, bct, bcu, bcv, bcw, bcx, bcy, bcz, bda, bdb, bdc, bdd, bde, bdq;
            internal string bbg, bbh, bbr, bbv, bby, bdf, bdg, bdh, bdi, bdj, bdk, bdl, bdm, bdn, bdo, bdp, bds, bdt;
            internal int bbx, bbz, bca, bcd, bch, bcj, bcl, bcn, bdr;
            internal DateTime bcf;

            /// <summary>
            /// Reads one key part at i (a 4-byte length, then that many bytes) and moves i past it.
            /// </summary>
            internal static byte[] bdx(ref int i, byte[] data)
            {
                int length = BitConverter.ToInt32(data, i);
                byte[] part = new byte[length];
                Array.Copy(data, i + 4, part, 0, length);
                i += 4 + length;
                return part;
            }

            // Setting values: flags, numbers, texts (base64 of UTF-16, so they may hold '|') and dates.
            private static bool bea(string value) => bool.Parse(value);

            private static int beb(string value) => int.Parse(value, CultureInfo.InvariantCulture);

            private static string bec(string value) => Encoding.Unicode.GetString(Convert.FromBase64String(value));

            private static DateTime bed(string value) => DateTime.Parse(value, CultureInfo.InvariantCulture);
        }

        internal static class KeywordIndex
        {
            internal static Dictionary<string, int> bem;
        }

        /// <summary>
        /// The RSA key licences are signed with: QCy8Hg8PZe is the modulus, or68q9VC8J the exponent,
        /// the other six the private parts.
        /// </summary>
        internal class LicenseKeyStore
        {
            private readonly int keySize;
            internal KeyPart QCy8Hg8PZe, or68q9VC8J, Y1U8KBB59I, N0P8LSREe5, W9G8TwcSSA, rl88ZKgRiW, ODy8FAtffR, lGU80iTxmB;

            internal LicenseKeyStore(int keySize)
            {
                this.keySize = keySize;
            }

            internal void FromXmlString(string xml)
            {
                using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(keySize))
                {
                    rsa.FromXmlString(xml);
                    RSAParameters parameters = rsa.ExportParameters(false);
                    QCy8Hg8PZe = new KeyPart(parameters.Modulus);
                    or68q9VC8J = new KeyPart(parameters.Exponent);
                }
            }

            /// <summary>
            /// Verifies the SHA-1 RSA signature of data with the public parts.
            /// </summary>
            internal bool HAY8BrbOu1(byte[] data, byte[] signature)
            {
                using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(keySize))
                {
                    rsa.ImportParameters(new RSAParameters { Modulus = QCy8Hg8PZe.Value, Exponent = or68q9VC8J.Value });
                    return rsa.VerifyData(data, "SHA1", signature);
                }
            }
        }

        internal class KeyPart
        {
            internal readonly byte[] Value;

            internal KeyPart(byte[] value)
            {
                Value = value;
            }
        }

        /// <summary>
        /// A stored licence: base64 of the record encrypted with the record key (bar reads it, bas writes
        /// it). Of several records the one with the highest bak is kept; PackedLicenseData holds the
        /// machine codes and EncodedOwnerName the owner when it was stored, LicenseData the signed licence.
        /// </summary>
        internal class LicenseRecord
        {
            internal long bak;
            internal string PackedLicenseData = "";
            internal string EncodedOwnerName = "";
            internal byte[] LicenseData = new byte[0];

            internal void bar(string text, byte[] key, byte[] iv)
            {
                using (BinaryReader reader = new BinaryReader(new CryptoStream(new MemoryStream(Convert.FromBase64String(text)), CreateCipher().CreateDecryptor(key, iv), CryptoStreamMode.Read)))
                {
                    bak = reader.ReadInt64();
                    PackedLicenseData = reader.ReadString();
                    EncodedOwnerName = reader.ReadString();
                    LicenseData = reader.ReadBytes(reader.ReadInt32());
                }
            }

            internal string bas(byte[] key, byte[] iv)
            {
                MemoryStream stream = new MemoryStream();
                using (BinaryWriter writer = new BinaryWriter(new CryptoStream(stream, CreateCipher().CreateEncryptor(key, iv), CryptoStreamMode.Write)))
                {
                    writer.Write(bak);
                    writer.Write(PackedLicenseData);
                    writer.Write(EncodedOwnerName);
                    writer.Write(LicenseData.Length);
                    writer.Write(LicenseData);
                }
                return Convert.ToBase64String(stream.ToArray());
            }

            private static SymmetricAlgorithm CreateCipher()
            {
                SymmetricAlgorithm cipher = ResourceStrings.StringDecoder.ara();
                cipher.Mode = CipherMode.CBC;
                return cipher;
            }
        }

        /// <summary>
        /// A granted licence; an empty key is the placeholder GetLicense hands out while a check runs.
        /// </summary>
        internal class RuntimeLicense : License
        {
            private readonly string key;

            internal RuntimeLicense(MachineLicenseProvider provider, string key)
            {
                this.key = key;
            }

            public override string LicenseKey => key;

            public override void Dispose()
            {
            }
        }

        /// <summary>
        /// Where licences are stored: the registry paths and the folder under common application data.
        /// They are the product's hidden strings, left unset here, so those stores hold nothing for it.
        /// </summary>
        internal static class LicenseDefaults
        {
            internal static string ProductKeyPrefix, ProductKeySuffix, DefaultSubFolder;
        }

        /// <summary>
        /// After an invalid or rejected licence that ends the process: ends it again, in case it still runs.
        /// </summary>
        internal class TimerTickHandler
        {
            internal static Timer FnRkWgqUBq;

            internal void h7gkxW5PRd(object state)
            {
                try
                {
                    TerminateProcess(GetCurrentProcess(), 1);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Started once a stored licence is loaded: when the licence has changed (OnLicenseChanged), it
        /// stops and refreshes the stored state in the background.
        /// </summary>
        internal static class LicenseWatchdog
        {
            internal static Timer RKwJ2P779;

            internal static void GRBePnlhB(object state)
            {
                if (!DriveScanStarted)
                {
                    return;
                }
                RKwJ2P779.Dispose();
                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += OnBackgroundRefresh;
                worker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Keeps an HTTP activation alive: each interval it sends a heartbeat to the endpoint; a refusal
        /// or no reply stops it and ends as a rejected licence.
        /// </summary>
        internal class LicenseHeartbeat
        {
            internal static LicenseHeartbeat Current;
            internal Timer LmNq58Upj;
            private readonly byte[] request;
            private readonly string endpoint;
            private readonly DriveScanState state;

            internal LicenseHeartbeat(ulong id, byte[] machineCode, Guid guid, int seatCount, string endpoint, int interval, DriveScanState state)
            {
                request = BuildHeartbeat(id, machineCode, guid);
                this.endpoint = endpoint;
                this.state = state;
            }

            internal void YUk1ninFb()
            {
                LmNq58Upj?.Dispose();
            }

            internal void HIMgDw6dY(object o)
            {
                byte[] reply = null;
                try
                {
                    reply = new HttpLicenseClient(endpoint).beh(request);
                }
                catch
                {
                }
                if (reply == null || reply.Length == 0 || reply[0] != 0)
                {
                    YUk1ninFb();
                    HandleRejectedLicense(state);
                }
            }
        }

        /// <summary>
        /// Keeps a net.tcp activation alive, like LicenseHeartbeat; the running ones are kept by session
        /// id (hU5kpvf5sL). A failed call reconnects once to the address with the binding and credential
        /// kept.
        /// </summary>
        internal class TcpLicenseHeartbeat
        {
            private static readonly Dictionary<string, TcpLicenseHeartbeat> Running = new Dictionary<string, TcpLicenseHeartbeat>();
            internal string zX7zin1m1;
            internal NetTcpBinding l0Mlpr9m5;
            internal NetworkCredential nFiMe9suH;
            internal string hU5kpvf5sL;
            internal Timer yvxUeF55r;
            private readonly byte[] request;
            private readonly DriveScanState state;
            private ILicenseService service;
            private ChannelFactory<ILicenseService> factory;

            internal TcpLicenseHeartbeat(ulong id, byte[] machineCode, Guid guid, int seatCount, string address, int interval, DriveScanState state, ILicenseService service, ChannelFactory<ILicenseService> factory)
            {
                request = BuildHeartbeat(id, machineCode, guid);
                hU5kpvf5sL = guid.ToString();
                this.state = state;
                this.service = service;
                this.factory = factory;
            }

            internal static void yjChCCkfc(string sessionId, TcpLicenseHeartbeat heartbeat)
            {
                lock (Running)
                {
                    Running[sessionId] = heartbeat;
                }
            }

            /// <summary>
            /// Stops the running heartbeats before a new activation takes their place.
            /// </summary>
            internal static void b1Mw8G830()
            {
                TjVNdaBc2(false);
            }

            /// <summary>
            /// Stops the running heartbeats; on exit it also closes their channels.
            /// </summary>
            internal static void TjVNdaBc2(bool exiting)
            {
                lock (Running)
                {
                    foreach (TcpLicenseHeartbeat heartbeat in Running.Values)
                    {
                        heartbeat.yvxUeF55r?.Dispose();
                        if (exiting)
                        {
                            heartbeat.factory.Abort();
                        }
                    }
                    Running.Clear();
                }
            }

            internal void nF7Df7ycj(object o)
            {
                byte[] reply = null;
                try
                {
                    reply = service.EIGwTGOrLkVIf0FnPhJw9iR(request);
                }
                catch
                {
                    try
                    {
                        factory.Abort();
                        factory = new ChannelFactory<ILicenseService>(l0Mlpr9m5, new EndpointAddress(new Uri(zX7zin1m1)));
                        if (nFiMe9suH != null)
                        {
                            factory.Credentials.Windows.ClientCredential = nFiMe9suH;
                        }
                        service = factory.CreateChannel();
                        reply = service.EIGwTGOrLkVIf0FnPhJw9iR(request);
                    }
                    catch
                    {
                    }
                }
                if (reply == null || reply.Length == 0 || reply[0] != 0)
                {
                    yvxUeF55r?.Dispose();
                    lock (Running)
                    {
                        Running.Remove(hU5kpvf5sL);
                    }
                    HandleRejectedLicense(state);
                }
            }
        }
    }
}
