/*
 * Checks a license blob's signature against key material held in the shared static Table. On a
 * call that finds Table null, an embedded resource is decrypted with AES in CBC mode and split by
 * successive bgl calls into the DataChunk fields of a new LicenseTable. The license is then read
 * as a 4-byte length, a signature of that length and the remaining bytes as data, and
 * VerifySignature decides the result. Exceptions while loading are ignored; exceptions while
 * checking return false.
 */
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace Licensing
{
	[DesignTimeVisible(false)]
	internal partial class EncryptedLicenseProvider : LicenseProvider
	{
		internal partial class LicenseInfo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool IsValid(byte[] license)
			{
				// Once Table is assigned, later calls reuse it even if a later loading step threw.
				if (EncryptedLicenseProvider.LicenseInfo.Table == null)
				{
					try
					{
						BinaryReader binaryReader = new BinaryReader(typeof(EncryptedLicenseProvider.LicenseInfo).Assembly.GetManifestResourceStream("ci.a.key"));
						binaryReader.BaseStream.Position = 0L;
						byte[] encryptedKey = binaryReader.ReadBytes((int)binaryReader.BaseStream.Length);
						byte[] aesKey = new byte[32];
						byte[] iv = new byte[16];
						RijndaelManaged rijndaelManaged = new RijndaelManaged();
						rijndaelManaged.Mode = CipherMode.CBC;
						// A 32-byte key and 16-byte IV match AES-256 with its 128-bit block size.
						ICryptoTransform cryptoTransform = rijndaelManaged.CreateDecryptor(aesKey, iv);
						MemoryStream memoryStream = new MemoryStream();
						CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoTransform, CryptoStreamMode.Write);
						cryptoStream.Write(encryptedKey, 0, encryptedKey.Length);
						// Finishes the last block and removes padding before ToArray reads the
						// plaintext.
						cryptoStream.FlushFinalBlock();
						byte[] key = memoryStream.ToArray();
						memoryStream.Close();
						cryptoStream.Close();
						binaryReader.Close();
						EncryptedLicenseProvider.LicenseInfo.Table = new EncryptedLicenseProvider.LicenseTable(1024);
						// Each bgl call moves offset forward, so the chunks are read back to back.
						int offset = 0;
						EncryptedLicenseProvider.LicenseInfo.Table.mxn4BPcUHq = new EncryptedLicenseProvider.DataChunk(EncryptedLicenseProvider.LicenseInfo.bgl(ref offset, key));
						EncryptedLicenseProvider.LicenseInfo.Table.uFq4HsSXBj = new EncryptedLicenseProvider.DataChunk(EncryptedLicenseProvider.LicenseInfo.bgl(ref offset, key));
						// True only if at least two bytes remain: with 100 key bytes, offset 98
						// reads on and offset 99 stops.
						if (offset < key.Length - 1)
						{
							EncryptedLicenseProvider.LicenseInfo.Table.tiD4AAwP5a = new EncryptedLicenseProvider.DataChunk(EncryptedLicenseProvider.LicenseInfo.bgl(ref offset, key));
							EncryptedLicenseProvider.LicenseInfo.Table.Evu4WWCCit = new EncryptedLicenseProvider.DataChunk(EncryptedLicenseProvider.LicenseInfo.bgl(ref offset, key));
							EncryptedLicenseProvider.LicenseInfo.Table.lHq495rWFh = new EncryptedLicenseProvider.DataChunk(EncryptedLicenseProvider.LicenseInfo.bgl(ref offset, key));
							EncryptedLicenseProvider.LicenseInfo.Table.Nwt4y7K7sK = new EncryptedLicenseProvider.DataChunk(EncryptedLicenseProvider.LicenseInfo.bgl(ref offset, key));
							EncryptedLicenseProvider.LicenseInfo.Table.T1y4JktFje = new EncryptedLicenseProvider.DataChunk(EncryptedLicenseProvider.LicenseInfo.bgl(ref offset, key));
							EncryptedLicenseProvider.LicenseInfo.Table.wjm4M8Gkr8 = new EncryptedLicenseProvider.DataChunk(EncryptedLicenseProvider.LicenseInfo.bgl(ref offset, key));
						}
					}
					catch
					{
					}
				}
				// Verification runs even if loading failed, with Table possibly null.
				try
				{
					if (license == null)
					{
						return false;
					}
					MemoryStream memoryStream2 = new MemoryStream(license);
					BinaryReader binaryReader2 = new BinaryReader(memoryStream2);
					memoryStream2.Position = 0L;
					// BinaryReader reads the Int32 length prefix little-endian.
					byte[] signature = binaryReader2.ReadBytes(binaryReader2.ReadInt32());
					// A 300-byte license with a 128-byte signature gives 300 - 4 - 128 = 168 data
					// bytes.
					byte[] data = binaryReader2.ReadBytes((int)(memoryStream2.Length - 4L - (long)signature.Length));
					binaryReader2.Close();
					if (EncryptedLicenseProvider.VerifySignature(EncryptedLicenseProvider.LicenseInfo.Table, data, signature))
					{
						return true;
					}
					return false;
				}
				catch
				{
				}
				// Reached only when parsing or verification throws.
				return false;
			}

			internal static EncryptedLicenseProvider.LicenseTable Table;
		}
	}
}
