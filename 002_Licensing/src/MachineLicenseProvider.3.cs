/*
 * Builds a hardware-based machine code for licensing, along with the helpers it needs: WMI and
 * network lookups, string encryption with a fixed key, signature checks, and raw file reads and
 * writes. ComputeFingerprint picks a hardware source in order: the cached value, then board
 * properties, then aye(), then the disk serial. ComputeMachineCode starts from a decoded constant
 * instead. Both optionally put ProductKey in front, encrypt, keep 16 UTF-16 bytes as formatted
 * text, wrap it, and insert separators. Each hardware lookup caches its result in a static field
 * behind a loaded flag, so once the flag is set, later calls return the cached value.
 * GetMacAddress also fills RegisteredKeys, which IsRegistered then checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Management;
using System.Security.Cryptography;
using System.IO;

namespace Licensing
{
    internal partial class MachineLicenseProvider : System.ComponentModel.LicenseProvider
    {
        /// <summary>
        /// Encrypts the text and returns it as base64
        /// </summary>
        /// <param name="text">text to encrypt</param>
        /// <returns>encrypted text in base64</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string EncryptToBase64(string text)
        {
            // Key and IV are new arrays of fixed size that nothing else fills, so equal text
            // always gives equal output. Both code builders rely on this to produce the same
            // result again for the same input.
            byte[] byKey = new byte[32];
            byte[] secretIV = new byte[16];
            MemoryStream ms;
            System.Security.Cryptography.SymmetricAlgorithm algorithm = ResourceStrings.StringDecoder.ara();
            // Only the mode is set here; padding stays as ara() configured it.
            algorithm.Mode = System.Security.Cryptography.CipherMode.CBC;
            System.Security.Cryptography.ICryptoTransform encryptor = algorithm.CreateEncryptor(byKey, secretIV);
            ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, encryptor, System.Security.Cryptography.CryptoStreamMode.Write);
            // UTF-16LE turns each character into two bytes before encryption, so "AB" becomes 4
            // plaintext bytes.
            byte[] utfBytes = System.Text.Encoding.Unicode.GetBytes(text);
            cs.Write(utfBytes, 0, utfBytes.Length);
            // FlushFinalBlock writes the last padded block; ToArray must come after it or the
            // final block would be missing from the result.
            cs.FlushFinalBlock();
            byte[] data = ms.ToArray();
            ms.Close();
            cs.Close();
            return Convert.ToBase64String(data);
        }

        /// <summary>
        /// Generates machine code
        /// </summary>
        /// <param name="includeInstance">if is true include product key and remember the result</param>
        /// <returns>key</returns>
        internal static string ComputeMachineCode(bool includeInstance)
        {
            // Called only for its side effect of refreshing Fingerprint and the cached hardware
            // fields; its return value is not used here.
            if (includeInstance)
                ComputeFingerprint();
            // No hardware value enters this method directly; the starting text is a decoded
            // constant.
            string baseString = ResourceStrings.StringDecoder.ard(1616);

            // ProductKey must be non-null here. Putting it in front changes the ciphertext from
            // the first block on, so the code differs per product key.
            if (includeInstance && ProductKey.Length > 0)
                baseString = ProductKey + baseString;

            baseString = EncryptToBase64(baseString);

            // Base64 text is ASCII, so in UTF-16LE every odd byte is zero. The 16 bytes kept
            // therefore carry only the first 8 base64 characters: "QU..." gives
            // 0x51,0x00,0x55,0x00. The base64 string must be at least 8 characters long, or the
            // indexing throws.
            byte[] utf8 = System.Text.Encoding.Unicode.GetBytes(baseString);
            baseString = "";
            for (int i = 0; i < 16; i++)
            {
                // Each byte is formatted with the decoded format string, and the pieces are
                // appended in byte order.
                baseString = baseString + utf8[i].ToString(ResourceStrings.StringDecoder.ard(1578));
            }

            baseString = ResourceStrings.StringDecoder.ard(1700) + baseString + ResourceStrings.StringDecoder.ard(1706);

            // Each insert position counts the characters already inserted, so 9, 14, 19 and 24
            // refer to the growing string. Insert throws ArgumentOutOfRangeException if the string
            // is shorter than the position.
            baseString = baseString.Insert(9, ResourceStrings.StringDecoder.ard(60));
            baseString = baseString.Insert(14, ResourceStrings.StringDecoder.ard(60));
            baseString = baseString.Insert(19, ResourceStrings.StringDecoder.ard(60));
            baseString = baseString.Insert(24, ResourceStrings.StringDecoder.ard(60));

            // Only calls with includeInstance true update LastCode; other calls leave it
            // unchanged.
            if (includeInstance)
                LastCode = baseString;

            return baseString;
        }

        /// <summary>
        /// Generates key depended of computer hardware
        /// </summary>
        /// <returns>key</returns>
        internal static string ComputeFingerprint()
        {
            // Cleared first so the field never keeps an earlier encoded value while the new one is
            // built.
            Fingerprint = "";
            // A cached source of at least 29 characters skips all hardware lookups; a shorter or
            // null value is ignored.
            if (CachedSource != null && CachedSource.Length >= 29)
                Fingerprint = CachedSource;
            else
            {
                // Let's try various information keys and we will use the first successful variant
                // first - get board information
                try
                {
                    // The fallbacks below run only when a call throws, not when it returns an
                    // empty string. GetBoardSerial catches its own WMI errors, so an empty board
                    // result is kept as is.
                    Fingerprint = GetBoardSerial();
                }
                catch
                {
                    try
                    {
                        Fingerprint = aye();
                    }
                    catch
                    {
                        // third - get disk information
                        try
                        {
                            Fingerprint = ReadDiskSerial();
                        }
                        catch
                        {
                            // If all three sources fail, the source is empty and the result
                            // depends only on the suffix and ProductKey.
                            Fingerprint = "";
                        }
                    }
                }
            }
            // The suffix is appended before ProductKey is put in front, giving the layout
            // ProductKey + source + suffix.
            Fingerprint = Fingerprint + ResourceStrings.StringDecoder.ard(1712);
            if (ProductKey.Length > 0)
                Fingerprint = ProductKey + Fingerprint;

            // Same encoding as ComputeMachineCode: the first 8 base64 characters become 16
            // formatted bytes, which are wrapped and then split by separators.
            Fingerprint = EncryptToBase64(Fingerprint);

            byte[] utf8 = System.Text.Encoding.Unicode.GetBytes(Fingerprint);
            Fingerprint = "";
            for (int i = 0; i < 16; i++)
            {
                Fingerprint = Fingerprint + utf8[i].ToString(ResourceStrings.StringDecoder.ard(1578));
            }

            Fingerprint = ResourceStrings.StringDecoder.ard(1700) + Fingerprint + ResourceStrings.StringDecoder.ard(1706);

            Fingerprint = Fingerprint.Insert(9, ResourceStrings.StringDecoder.ard(60));
            Fingerprint = Fingerprint.Insert(14, ResourceStrings.StringDecoder.ard(60));
            Fingerprint = Fingerprint.Insert(19, ResourceStrings.StringDecoder.ard(60));
            Fingerprint = Fingerprint.Insert(24, ResourceStrings.StringDecoder.ard(60));
            // The result also stays in the Fingerprint field for other members to read.
            return Fingerprint;
        }

        /// <summary>
        /// Saves key to .lic
        /// </summary>
        /// <param name="prefix">prefix</param>
        /// <param name="postfix">postfix</param>
        /// <param name="key">key</param>
        /// <returns>number of bytes written, 33 if writing failed or 0 on error</returns>
        internal static uint TryWriteAsciiToFile(string prefix, string postfix, string key)
        {
            // Reorders the arguments to (key, prefix, postfix). Any exception becomes 0, so 0
            // means an error, 33 means WriteFile returned false, and other values are bytes
            // written.
            try
            {
                uint retData = WriteAsciiToFile(key, prefix, postfix);
                return retData;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Reads key from .lic
        /// </summary>
        /// <param name="prefix">prefix</param>
        /// <param name="postfix">postfix</param>
        /// <returns>priduct key or ""</returns>
        internal static string TryReadAsciiFile(string prefix, string postfix)
        {
            // Also turns the exception ReadAsciiFile throws for a file it cannot open into "", so
            // callers cannot tell a missing file from an empty one.
            try
            {
                return ReadAsciiFile(prefix, postfix);
            }
            catch
            {
                return "";
            }
        }

        internal static MachineLicenseProvider.LicenseKeyStore ImportRsaKey(string xml, int keySize)
        {
            // The key size goes to the constructor before the XML is loaded; nothing here catches
            // an exception from FromXmlString.
            MachineLicenseProvider.LicenseKeyStore rsa = new MachineLicenseProvider.LicenseKeyStore(keySize);
            rsa.FromXmlString(xml);
            return rsa;
        }

        internal static bool VerifySignature(MachineLicenseProvider.LicenseKeyStore store, byte[] data, byte[] signature)
        {
            // Passes data and signature on unchanged; exceptions reach the caller.
            return store.HAY8BrbOu1(data, signature);
        }

        internal static byte[] ReadAllBytes(string path)
        {
            byte[] mBuffer;

            // FileMode.Open throws if the file does not exist; FileShare.Read lets other readers
            // open it while it is held.
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                int offset = 0;
                long filesize = fs.Length;
                // The file length must fit in an Int32 for the buffer size.
                Int32 totalBytesToRead = (Int32)filesize;
                mBuffer = new byte[totalBytesToRead];

                // Read may return fewer bytes than asked, so the loop moves the offset until
                // everything is read, e.g. a 10000-byte file read as 4096, 4096 and 1808.
                while (totalBytesToRead > 0)
                {
                    Int32 bytesRead = fs.Read(mBuffer, offset, totalBytesToRead);
                    offset += bytesRead;
                    totalBytesToRead -= bytesRead;
                }
            }
            return mBuffer;
        }

        /// <summary>
        /// Writes data to file
        /// </summary>
        /// <param name="path">path to file</param>
        /// <param name="data">data</param>
        public static void WriteAllBytes(string path, byte[] data)
        {
            // FileMode.Create replaces any existing content; data must be non-null.
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.Read))
            {
                fs.Write(data, 0, data.Length);
            }
        }

        /// <summary>
        /// Loads content of the file
        /// </summary>
        /// <param name="prefix">prefix</param>
        /// <param name="postfix">postfix</param>
        /// <returns>content of the file</returns>
        private static string ReadAsciiFile(string prefix, string postfix)
        {
            // Win32 CreateFile with GENERIC_READ (0x80000000), FILE_SHARE_READ and OPEN_EXISTING.
            // The path is prefix, a decoded separator, and postfix.
            uint hfile = CreateFile(prefix + ResourceStrings.StringDecoder.ard(1796) + postfix,
		        0x80000000,
                1,      //share mode - readonly
		        System.IntPtr.Zero,
                3,      //how to create - open existing
		        0,
		        System.IntPtr.Zero);

            // 0xFFFFFFFF is INVALID_HANDLE_VALUE in this 32-bit handle form; in that case an
            // Exception carrying prefix is thrown.
            if (hfile != 0xFFFFFFFF)
            {
                uint filesize = GetFileSize(hfile, System.IntPtr.Zero);
                byte[] buf = new byte[filesize];
                uint count = 0;
                ReadFile(hfile, buf, filesize, ref count, System.IntPtr.Zero);
                CloseHandle(hfile);
                // ASCII decoding turns any byte above 0x7F into '?'.
                return System.Text.Encoding.ASCII.GetString(buf, 0, buf.Length);
            }
            else
                throw new Exception(prefix);
        }

        /// <summary>
        /// Saves key to .lic
        /// </summary>
        /// <param name="key">key</param>
        /// <param name="prefix">prefix</param>
        /// <param name="postfix">postfix</param>
        /// <returns>number of bytes written or 33 if writing failed</returns>
        private static uint WriteAsciiToFile(string key, string prefix, string postfix)
        {
            uint bytesWriten = 0;
            // ASCII encoding replaces non-ASCII characters with '?', so the file holds one byte
            // per character.
            byte[] byteString = System.Text.Encoding.ASCII.GetBytes(key);
            // GENERIC_WRITE, FILE_SHARE_WRITE and CREATE_ALWAYS, so an existing file is truncated.
            // The path is built the same way as in ReadAsciiFile.
            uint hfile = CreateFile(prefix + ResourceStrings.StringDecoder.ard(1796) + postfix,
		        0x40000000,
                2,	// we don't have read share
		        System.IntPtr.Zero,
                2,	// create always
		        0,
		        System.IntPtr.Zero);

            // The handle is closed whatever the result; 33 is then returned as the failure marker.
            bool writeFileResult = WriteFile(hfile, byteString, (uint)byteString.Length, ref bytesWriten, System.IntPtr.Zero);
            CloseHandle(hfile);
            if (!writeFileResult)
                return 33;

            return bytesWriten;	//ok
        }

        /// <summary>
        /// Gets disk serial information
        /// </summary>
        /// <returns>disk serial information or "" if none found</returns>
        private static string ReadDiskSerial()
        {
            // Once DiskSerialLoaded is set, the cached ConfigPath is returned without any query.
            if (!DiskSerialLoaded)
            {
                try
                {
                    string diskInfo = string.Empty;

                    // First attempt, using a searcher query. The first instance with a non-empty
                    // property wins. An error on one object, such as a null property whose
                    // ToString throws, moves on to the next object.
                    ManagementObjectSearcher searcher = new ManagementObjectSearcher(ResourceStrings.StringDecoder.ard(1802));
                    ManagementObjectCollection searchResult = searcher.Get();
                    foreach (ManagementObject m in searchResult.OfType<ManagementObject>())
                    {
                        if (diskInfo == string.Empty)
                        {
                            try
                            {
                                diskInfo = m[ResourceStrings.StringDecoder.ard(1884)].ToString();
                                if (diskInfo.Length == 0)
                                {
                                    diskInfo = string.Empty;
                                }
                                else
                                    break;
                            }
                            catch
                            {
                            }
                        }
                    }
                    ConfigPath = diskInfo;
                }
                catch
                {
                    // Runs only if the whole first attempt threw: it lists class instances and
                    // reads the same property with the same first-non-empty rule.
                    try
                    {
                        string diskInfo = string.Empty;

                        ManagementClass m1;
                        m1 = new ManagementClass(ResourceStrings.StringDecoder.ard(1910));
                        ManagementObjectCollection m2 = m1.GetInstances();
                        foreach (ManagementObject m in m2)
                        {
                            if (diskInfo == string.Empty)
                            {
                                try
                                {
                                    diskInfo = m.Properties[ResourceStrings.StringDecoder.ard(1884)].Value.ToString();
                                    if (diskInfo.Length == 0)
                                    {
                                        diskInfo = string.Empty;
                                    }
                                    else
                                        break;
                                }
                                catch
                                {
                                }
                            }
                        }

                        ConfigPath = diskInfo;
                    }
                    catch
                    {
                    }
                }
                // Set even when both attempts failed, so a failure is not retried.
                DiskSerialLoaded = true;
            }
            if (ConfigPath == string.Empty) ConfigPath = "";
            return ConfigPath;
        }

        /// <summary>
        /// Gets board key
        /// </summary>
        /// <returns>concatenated board properties</returns>
        private static string GetBoardSerial()
        {
            if (!BoardSerialLoaded)
            {
                // The flag is set before the query, so a failing query is not retried on later
                // calls.
                BoardSerialLoaded = true;
                try
                {
                    ManagementObjectCollection mbsList = GetWmiInstances(ResourceStrings.StringDecoder.ard(1944));
                    // Three properties are joined in order, each from the first instance that
                    // yields it; a missing one adds "". For example, "A", "B" and a missing third
                    // give "AB".
                    BoardSerial = GetFirstPropertyValue(mbsList, ResourceStrings.StringDecoder.ard(1978)) + GetFirstPropertyValue(mbsList, ResourceStrings.StringDecoder.ard(1996)) + GetFirstPropertyValue(mbsList, ResourceStrings.StringDecoder.ard(2024));
                }
                catch
                {
                }
                if (BoardSerial == string.Empty) BoardSerial = "";
            }
            return BoardSerial;
        }

        /// <summary>
        /// Gets network adapter MAC address
        /// </summary>
        /// <returns>MAC address</returns>
        private static string GetAdapterMacAddress()
        {
            if (!AdapterMacLoaded)
            {
                try
                {
                    // A non-empty ayj() result is used as is; only an empty one starts the WMI
                    // scan.
                    string diskInfo = ayj();
                    if (diskInfo.Length == 0)
                    {
                        diskInfo = string.Empty;
                        ManagementClass mc = new ManagementClass(ResourceStrings.StringDecoder.ard(2052));
                        ManagementObjectCollection moc = mc.GetInstances();
                        foreach (ManagementObject mo in moc)
                        {
                            // Stops after the first adapter that produced a value.
                            if (diskInfo != string.Empty)
                                break;
                            try
                            {
                                // Needs the boolean property to be true and the address to be
                                // non-empty. A property that is not a boolean makes the cast
                                // throw; the catch then skips that object.
                                if ((mo[ResourceStrings.StringDecoder.ard(2122)] != null) && (bool)mo[ResourceStrings.StringDecoder.ard(2122)] && (mo[ResourceStrings.StringDecoder.ard(2144)] != null) && (mo[ResourceStrings.StringDecoder.ard(2144)].ToString().Length > 0))
                                {
                                    // The address is uppercased and the decoded separator removed
                                    // before it is stored.
                                    diskInfo = mo[ResourceStrings.StringDecoder.ard(2144)].ToString().ToUpper();
                                    diskInfo = diskInfo.Replace(ResourceStrings.StringDecoder.ard(1796), "");
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    AdapterMac = diskInfo;
                }
                catch
                {
                }
                // Set after the try, so even a throwing ayj() marks the lookup done; AdapterMac
                // then keeps its earlier value.
                AdapterMacLoaded = true;
            }
            if (AdapterMac == string.Empty) AdapterMac = "";
            return AdapterMac;
        }

        internal static bool IsRegistered(string key)
        {
            // GetMacAddress is where this file adds entries, so before it runs this returns false
            // for keys it would add.
            if (RegisteredKeys.Contains(key))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Gets network key by MAC address of network card (the one with the lowest interface index)
        /// </summary>
        /// <returns>MAC address of network card</returns>
        private static string GetMacAddress()
        {
            // HasServerUrl works as the loaded flag for MacAddress.
            if (!HasServerUrl)
            {
                try
                {
                    List<string> localIPs = new List<string>();
                    // Collects address strings from matching WMI results, with the decoded
                    // separator removed, so they can be compared with PhysicalAddress text.
                    ManagementObjectSearcher query = new ManagementObjectSearcher(ResourceStrings.StringDecoder.ard(2168));
                    foreach (ManagementObject result in query.Get())
                    {
                        if (result[ResourceStrings.StringDecoder.ard(2396)].ToString().Contains(ResourceStrings.StringDecoder.ard(2422)))
                        {
                            string ipAddress = result[ResourceStrings.StringDecoder.ard(2434)].ToString().Replace(ResourceStrings.StringDecoder.ard(1796), "");

                            localIPs.Add(ipAddress);
                        }
                    }

                    string sst = "";

                    {

                        string val = "";
                        // Starts at int.MaxValue so the first qualifying adapter always passes the
                        // lowest-index test.
                        int index = int.MaxValue;

                        System.Net.NetworkInformation.NetworkInterface[] nics = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();

                        foreach (System.Net.NetworkInformation.NetworkInterface nic in nics)
                        {

                            // Only the three Ethernet types that support IPv4 are considered.
                            if (nic.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Ethernet ||
                                nic.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.FastEthernetFx ||
                                nic.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.FastEthernetT)
                            {

                                if (nic.Supports(System.Net.NetworkInformation.NetworkInterfaceComponent.IPv4))
                                {
                                    // PhysicalAddress.ToString gives hex digits with no
                                    // separators, such as "001A2B3C4D5E".
                                    string mac = nic.GetPhysicalAddress().ToString();

                                    try
                                    {
                                        if (mac != null && mac.Length > 0)
                                        {
                                            sst = "";
                                            if (mac.Length > 0)
                                            {
                                                // Splits the text into two-character pairs joined by
                                                // the decoded separator: "001A2B3C4D5E" gives six
                                                // pairs. Integer division drops an odd trailing
                                                // character.
                                                for (int cc = 0; cc < mac.Length / 2; cc++)
                                                {
                                                    if (cc > 0)
                                                    {
                                                        sst = sst + ResourceStrings.StringDecoder.ard(60);
                                                    }
                                                    sst = sst + mac.Substring(cc * 2, 2);
                                                }
                                                // arb runs on the UTF-16 bytes of the separated
                                                // text. Bytes 3 and 11, formatted and joined, form
                                                // one entry stored as both key and value. A result
                                                // shorter than 12 bytes, or a failing Add, is
                                                // caught, so one adapter cannot stop the scan.
                                                byte[] bytes = ResourceStrings.StringDecoder.arb(System.Text.Encoding.Unicode.GetBytes(sst));
                                                string res2 = bytes[3].ToString(ResourceStrings.StringDecoder.ard(1578));
                                                res2 = res2 + bytes[11].ToString(ResourceStrings.StringDecoder.ard(1578));
                                                RegisteredKeys.Add(res2, res2);
                                            }
                                        }
                                    }
                                    catch
                                    {

                                    }

                                    // Only adapters whose bare MAC is in the WMI list compete. The
                                    // smallest IPv4 interface index is kept, and on a tie the
                                    // earlier adapter stays.
                                    if (localIPs.Contains(mac))
                                    {
                                        System.Net.NetworkInformation.IPv4InterfaceProperties p = nic.GetIPProperties().GetIPv4Properties();

                                        if (p != null)
                                            if (p.Index < index)
                                            {
                                                index = p.Index;
                                                val = mac;
                                            }
                                    }
                                }
                            }
                        }

                        sst = "";
                        // The chosen MAC is formatted with the same pair rule; if no adapter
                        // matched, GetAdapterMacAddress supplies the value.
                        if (val.Length > 0)
                        {
                            for (int cc = 0; cc < val.Length / 2; cc++)
                            {
                                if (cc > 0)
                                {
                                    sst = sst + ResourceStrings.StringDecoder.ard(60);
                                }
                                sst = sst + val.Substring(cc * 2, 2);
                            }
                            MacAddress = sst;
                        }
                        else
                            MacAddress = GetAdapterMacAddress();
                    }

                }
                catch
                {
                    // Any failure, such as the WMI query throwing or a null property, falls back
                    // to the adapter lookup.
                    MacAddress = GetAdapterMacAddress();
                }
                // Set on both the success and the fallback path.
                HasServerUrl = true;
            }
            if (MacAddress == string.Empty) MacAddress = "";
            return MacAddress;
        }
        /// <summary>
        /// Gets one key by ManagementClass & parameters names
        /// </summary>
        /// <param name="className">ManagementClass name</param>
        /// <param name="propertyName">ManagementObject property name</param>
        /// <returns>ManagementObject property value</returns>
        internal static string GetWmiProperty(string className, string propertyName)
        {
            // "" means nothing found yet. The first instance whose property ToString succeeds
            // wins, even if it gives "". A null property throws, is caught, and the next instance
            // is tried; a class error returns "".
            string diskInfo = "";
            try
            {
                ManagementClass m1;
                m1 = new ManagementClass(className);
                ManagementObjectCollection m2 = m1.GetInstances();
                foreach (ManagementObject m in m2)
                {
                    if (diskInfo == "")
                    {
                        try
                        {
                            diskInfo = m[propertyName].ToString();
                            break;
                        }
                        catch
                        {
                            diskInfo = "";
                        }
                    }
                }
            }
            catch
            {
                diskInfo = "";
            }
            return diskInfo;
        }

        internal static string GetFirstPropertyValue(ManagementObjectCollection moc, string info)
        {
            // Same first-success rule over the caller's collection. The collection is enumerated
            // on each call, so GetBoardSerial walks it three times.
            string diskInfo = "";
            try
            {
                foreach (ManagementObject mo in moc)
                {
                    if (diskInfo == "")
                    {
                        try
                        {
                            diskInfo = mo[info].ToString();
                            break;
                        }
                        catch
                        {
                            diskInfo = "";
                        }
                    }
                }
            }
            catch
            {
                diskInfo = "";
            }
            return diskInfo;
        }

        internal static ManagementObjectCollection GetWmiInstances(string query)
        {
            // No exception handling here; callers wrap these calls.
            ManagementClass mc = new ManagementClass(query);

            // Get the properties in the class
            ManagementObjectCollection moc = mc.GetInstances();

            return moc;
        }

        /// <summary>
        /// Gets processor key
        /// </summary>
        /// <returns>processor key</returns>
        private static string GetProcessorId()
        {
            if (!HasTrialKey)
            {
                try
                {
                    // The flag is set before the query so a failure is not retried. Four
                    // properties are joined in order, and any exception leaves ProcessorId as "".
                    HasTrialKey = true;
                    ManagementObjectCollection moc = GetWmiInstances(ResourceStrings.StringDecoder.ard(2458));
                    ProcessorId = GetFirstPropertyValue(moc, ResourceStrings.StringDecoder.ard(1996)) + GetFirstPropertyValue(moc, ResourceStrings.StringDecoder.ard(2482)) + GetFirstPropertyValue(moc, ResourceStrings.StringDecoder.ard(2520)) + GetFirstPropertyValue(moc, ResourceStrings.StringDecoder.ard(2546));
                }
                catch
                {
                    ProcessorId = "";
                }
            }
            return ProcessorId;
        }
    }
}
