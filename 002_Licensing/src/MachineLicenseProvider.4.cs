/*
 * Checks license bytes against key material embedded in the assembly, and applies the settings
 * text in a license to the provider's fields. VerifyLicense decrypts an embedded resource once
 * into a static LicenseKeyStore. It then splits the caller's bytes into a length-prefixed block
 * and a trailing remainder, and passes both with the store to
 * MachineLicenseProvider.VerifySignature. ParseSettings splits the same byte layout and decodes
 * the remainder as UTF-16 text of '|'-separated name/value pairs. It assigns each recognized name
 * to an instance field. Both methods return false instead of letting an exception escape.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;

namespace Licensing
{
	internal partial class MachineLicenseProvider : LicenseProvider
	{
		internal partial class DriveScanState
		{

			/// <summary>
			/// Returns true only when VerifySignature accepts the supplied bytes; a null argument,
			/// a malformed layout or any exception gives false. The key store in bdv is built on
			/// the first call and reused afterwards, because later calls find it non-null and skip
			/// the load.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool VerifyLicense(byte[] c)
			{
				bool result;
				try
				{
					try
					{
						// The null test alone guards the load, so once bdv has been assigned the
						// resource is never read or decrypted again in this process.
						bool flag = MachineLicenseProvider.DriveScanState.bdv == null;
						if (flag)
						{
							// The assembly is located through a type resolved from a metadata
							// token, and the resource name comes from the string table; the whole
							// stream is then read into memory from position zero.
							BinaryReader binaryReader = new BinaryReader(Type.GetTypeFromHandle(ResourceHelpers.HandleResolver.e53w34m968awCm9P85taUZe(33554593)).Assembly.GetManifestResourceStream(ResourceStrings.StringDecoder.ard(6606)));
							binaryReader.BaseStream.Position = 0L;
							byte[] array = binaryReader.ReadBytes((int)binaryReader.BaseStream.Length);
							byte[] key = new byte[32];
							byte[] iv = new byte[16];
							// The algorithm instance comes from the string decoder helper; only
							// its mode is set here, to cipher block chaining, before a decryptor
							// is made from the key and IV arrays above.
							SymmetricAlgorithm symmetricAlgorithm = ResourceStrings.StringDecoder.ara();
							symmetricAlgorithm.Mode = CipherMode.CBC;
							ICryptoTransform transform = symmetricAlgorithm.CreateDecryptor(key, iv);
							MemoryStream memoryStream = new MemoryStream();
							// Writing ciphertext through a CryptoStream in write mode pushes
							// plaintext into memoryStream. FlushFinalBlock must run before
							// ToArray, or the last block and its padding removal would be missing
							// from array2.
							CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write);
							cryptoStream.Write(array, 0, array.Length);
							cryptoStream.FlushFinalBlock();
							byte[] array2 = memoryStream.ToArray();
							memoryStream.Close();
							cryptoStream.Close();
							binaryReader.Close();
							// The store is created with the argument 1024 and then filled part by
							// part from the decrypted bytes.
							MachineLicenseProvider.DriveScanState.bdv = new MachineLicenseProvider.LicenseKeyStore(1024);
							// i is a read cursor into array2 that bdx advances by reference, so
							// each call resumes where the previous one stopped; the order of the
							// assignments below therefore decides which part lands in which field.
							int i = 0;

							// The first two parts are always read. If bdx fails partway, the empty
							// inner catch absorbs the exception and control continues to the null
							// check below.
							MachineLicenseProvider.DriveScanState.bdv.QCy8Hg8PZe = new MachineLicenseProvider.KeyPart(MachineLicenseProvider.DriveScanState.bdx(ref i, array2));
							MachineLicenseProvider.DriveScanState.bdv.or68q9VC8J = new MachineLicenseProvider.KeyPart(MachineLicenseProvider.DriveScanState.bdx(ref i, array2));
							// The six further parts are read only while at least two bytes remain
							// after the first two parts: with a 300-byte array2, i = 298 reads
							// them and i = 299 skips them, leaving those fields unassigned here.
							bool flag4 = i < array2.Length - 1;
							if (flag4)
							{
								MachineLicenseProvider.DriveScanState.bdv.Y1U8KBB59I = new MachineLicenseProvider.KeyPart(MachineLicenseProvider.DriveScanState.bdx(ref i, array2));
								MachineLicenseProvider.DriveScanState.bdv.N0P8LSREe5 = new MachineLicenseProvider.KeyPart(MachineLicenseProvider.DriveScanState.bdx(ref i, array2));
								MachineLicenseProvider.DriveScanState.bdv.W9G8TwcSSA = new MachineLicenseProvider.KeyPart(MachineLicenseProvider.DriveScanState.bdx(ref i, array2));
								MachineLicenseProvider.DriveScanState.bdv.rl88ZKgRiW = new MachineLicenseProvider.KeyPart(MachineLicenseProvider.DriveScanState.bdx(ref i, array2));
								MachineLicenseProvider.DriveScanState.bdv.ODy8FAtffR = new MachineLicenseProvider.KeyPart(MachineLicenseProvider.DriveScanState.bdx(ref i, array2));
								MachineLicenseProvider.DriveScanState.bdv.lGU80iTxmB = new MachineLicenseProvider.KeyPart(MachineLicenseProvider.DriveScanState.bdx(ref i, array2));
							}
						}
					}
					catch
					{
					}
					// The null test comes after the key load, so a first call that passes null
					// still triggers the load.
					bool flag5 = c == null;
					if (flag5)
					{
						result = false;
					}
					else
					{
						MemoryStream input = new MemoryStream(c);
						BinaryReader binaryReader2 = new BinaryReader(input);
						input.Position = 0L;
						// The layout is a little-endian 32-bit length N, then N bytes, then
						// everything else. For a 182-byte input whose first four bytes encode 128,
						// array3 gets bytes 4 to 131 and array4 gets the remaining 182 - 4 - 128 =
						// 50 bytes.
						int count = binaryReader2.ReadInt32();
						// A negative N makes ReadBytes throw, which the outer catch turns into
						// false. An N past the end returns a shorter array3, and the remainder
						// size is computed from what was actually read, so array4 is then empty.
						byte[] array3 = binaryReader2.ReadBytes(count);
						byte[] array4 = binaryReader2.ReadBytes((int)(input.Length - 4L - (long)array3.Length));
						binaryReader2.Close();
						// VerifySignature receives the trailing bytes as its second argument and
						// the length-prefixed block as its third, so the two arrays are not
						// interchangeable.
						result = MachineLicenseProvider.VerifySignature(MachineLicenseProvider.DriveScanState.bdv, array4, array3);
					}
				}
				catch
				{
					// Exceptions from the reader, from VerifySignature or from anything else in
					// the outer block all end up here as false.
					result = false;
				}
				return result;
			}

			/// <summary>
			/// Splits the same length-prefixed layout as VerifyLicense, but only the trailing bytes
			/// feed the settings. Returns true when at least one name that marks success was
			/// matched, and false otherwise or on any exception. Fields assigned before an
			/// exception keep their new values, and bba and bdu stay cleared.
			/// </summary>
			internal bool ParseSettings(byte[] c)
			{
				bool result;
				try
				{
					MemoryStream input = new MemoryStream(c);
					BinaryReader binaryReader = new BinaryReader(input);
					input.Position = 0L;
					int count = binaryReader.ReadInt32();
					byte[] array = binaryReader.ReadBytes(count);
					byte[] bytes = binaryReader.ReadBytes((int)(input.Length - 4L - (long)array.Length));
					binaryReader.Close();
					// Encoding.Unicode is UTF-16 little-endian, so each character of the settings
					// text takes two bytes of the remainder.
					string text = Encoding.Unicode.GetString(bytes, 0, bytes.Length);
					// Both collections are emptied before parsing, so entries from an earlier call
					// never carry over, even when this call later returns false.
					bba.Clear();
					bdu.Clear();
					string[] array2 = text.Split(new char[]
					{
						'|'
					});
					// flag records whether a success-marking name was matched. Names with indices
					// 9 to 12, 16, 45, 46 and 59 to 68 are applied without setting it, so text
					// holding only those names still yields false.
					bool flag = false;
					// Pairs are counted as Length >> 1, so a trailing name without a value is
					// ignored: "a|1|b|2|c" splits into five items, and only two pairs are read.
					for (int j = 0; j < array2.Length >> 1; j++)
					{
						// j << 1 equals 2j, the name's position, and the value sits at 2j + 1; for
						// j = 2 the name is item 4 and the value is item 5.
						string left = array2[j << 1];
						bool flag2 = left != null;
						if (flag2)
						{
							// The name-to-index table is static and built on first use, then
							// shared by every later call and every instance.
							bool flag3 = KeywordIndex.bem == null;
							if (flag3)
							{
								KeywordIndex.bem = new Dictionary<string, int>(72)
								{
									{
										ResourceStrings.StringDecoder.ard(6682),
										0
									},
									{
										ResourceStrings.StringDecoder.ard(6726),
										1
									},
									{
										ResourceStrings.StringDecoder.ard(6760),
										2
									},
									{
										ResourceStrings.StringDecoder.ard(6802),
										3
									},
									{
										ResourceStrings.StringDecoder.ard(6830),
										4
									},
									{
										ResourceStrings.StringDecoder.ard(6850),
										5
									},
									{
										ResourceStrings.StringDecoder.ard(6872),
										6
									},
									{
										ResourceStrings.StringDecoder.ard(6894),
										7
									},
									{
										ResourceStrings.StringDecoder.ard(6920),
										8
									},
									{
										ResourceStrings.StringDecoder.ard(6948),
										9
									},
									{
										ResourceStrings.StringDecoder.ard(6958),
										10
									},
									{
										ResourceStrings.StringDecoder.ard(6968),
										11
									},
									{
										ResourceStrings.StringDecoder.ard(6980),
										12
									},
									{
										ResourceStrings.StringDecoder.ard(6988),
										13
									},
									{
										ResourceStrings.StringDecoder.ard(7012),
										14
									},
									{
										ResourceStrings.StringDecoder.ard(7038),
										15
									},
									{
										ResourceStrings.StringDecoder.ard(7064),
										16
									},
									{
										ResourceStrings.StringDecoder.ard(7074),
										17
									},
									{
										ResourceStrings.StringDecoder.ard(7096),
										18
									},
									{
										ResourceStrings.StringDecoder.ard(7124),
										19
									},
									{
										ResourceStrings.StringDecoder.ard(7144),
										20
									},
									{
										ResourceStrings.StringDecoder.ard(7174),
										21
									},
									{
										ResourceStrings.StringDecoder.ard(7208),
										22
									},
									{
										ResourceStrings.StringDecoder.ard(7242),
										23
									},
									{
										ResourceStrings.StringDecoder.ard(7266),
										24
									},
									{
										ResourceStrings.StringDecoder.ard(7310),
										25
									},
									{
										ResourceStrings.StringDecoder.ard(7342),
										26
									},
									{
										ResourceStrings.StringDecoder.ard(7380),
										27
									},
									{
										ResourceStrings.StringDecoder.ard(7412),
										28
									},
									{
										ResourceStrings.StringDecoder.ard(7456),
										29
									},
									{
										ResourceStrings.StringDecoder.ard(7488),
										30
									},
									{
										ResourceStrings.StringDecoder.ard(7532),
										31
									},
									{
										ResourceStrings.StringDecoder.ard(7556),
										32
									},
									{
										ResourceStrings.StringDecoder.ard(7592),
										33
									},
									{
										ResourceStrings.StringDecoder.ard(7610),
										34
									},
									{
										ResourceStrings.StringDecoder.ard(7640),
										35
									},
									{
										ResourceStrings.StringDecoder.ard(7664),
										36
									},
									{
										ResourceStrings.StringDecoder.ard(7700),
										37
									},
									{
										ResourceStrings.StringDecoder.ard(7722),
										38
									},
									{
										ResourceStrings.StringDecoder.ard(7756),
										39
									},
									{
										ResourceStrings.StringDecoder.ard(7772),
										40
									},
									{
										ResourceStrings.StringDecoder.ard(7820),
										41
									},
									{
										ResourceStrings.StringDecoder.ard(7874),
										42
									},
									{
										ResourceStrings.StringDecoder.ard(7900),
										43
									},
									{
										ResourceStrings.StringDecoder.ard(7934),
										44
									},
									{
										ResourceStrings.StringDecoder.ard(7982),
										45
									},
									{
										ResourceStrings.StringDecoder.ard(8008),
										46
									},
									{
										ResourceStrings.StringDecoder.ard(8034),
										47
									},
									{
										ResourceStrings.StringDecoder.ard(8072),
										48
									},
									{
										ResourceStrings.StringDecoder.ard(8118),
										49
									},
									{
										ResourceStrings.StringDecoder.ard(8154),
										50
									},
									{
										ResourceStrings.StringDecoder.ard(8184),
										51
									},
									{
										ResourceStrings.StringDecoder.ard(8208),
										52
									},
									{
										ResourceStrings.StringDecoder.ard(8248),
										53
									},
									{
										ResourceStrings.StringDecoder.ard(8288),
										54
									},
									{
										ResourceStrings.StringDecoder.ard(8332),
										55
									},
									{
										ResourceStrings.StringDecoder.ard(8364),
										56
									},
									{
										ResourceStrings.StringDecoder.ard(8402),
										57
									},
									{
										ResourceStrings.StringDecoder.ard(8440),
										58
									},
									{
										ResourceStrings.StringDecoder.ard(8490),
										59
									},
									{
										ResourceStrings.StringDecoder.ard(8548),
										60
									},
									{
										ResourceStrings.StringDecoder.ard(8596),
										61
									},
									{
										ResourceStrings.StringDecoder.ard(8638),
										62
									},
									{
										ResourceStrings.StringDecoder.ard(8674),
										63
									},
									{
										ResourceStrings.StringDecoder.ard(8726),
										64
									},
									{
										ResourceStrings.StringDecoder.ard(8782),
										65
									},
									{
										ResourceStrings.StringDecoder.ard(8834),
										66
									},
									{
										ResourceStrings.StringDecoder.ard(8878),
										67
									},
									{
										ResourceStrings.StringDecoder.ard(8908),
										68
									},
									{
										ResourceStrings.StringDecoder.ard(8952),
										69
									},
									{
										ResourceStrings.StringDecoder.ard(8996),
										70
									},
									{
										ResourceStrings.StringDecoder.ard(9022),
										71
									}
								};
							}
							int num;
							// Unknown names are skipped silently. A repeated name is applied at
							// each occurrence in turn, so the last value wins for the plain field
							// assignments.
							bool flag4 = KeywordIndex.bem.TryGetValue(left, out num);
							if (flag4)
							{
								// Each case converts the value text with one of bea, beb, bec or
								// bed, chosen per field, and stores the result; continue then
								// moves on to the next pair.
								switch (num)
								{
									case 0:
										bbe = bea(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 1:
										bbf = bea(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 2:
										bbg = bec(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 3:
										bbh = bec(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 4:
										bbi = bea(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 5:
										bbb = bea(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 6:
										bbc = bea(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 7:
										bbd = bea(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 8:
										bbj = bea(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 9:
										bbk = bea(array2[(j << 1) + 1]);
										continue;
									case 10:
										bbl = bea(array2[(j << 1) + 1]);
										continue;
									case 11:
										bbn = bea(array2[(j << 1) + 1]);
										continue;
									case 12:
										bbo = bea(array2[(j << 1) + 1]);
										continue;
									case 13:
										bbp = bea(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 14:
										bbq = bea(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 15:
										bbr = bec(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 16:
										bbm = bea(array2[(j << 1) + 1]);
										continue;
									case 17:
										bbs = bea(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 18:
										bbt = bea(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 19:
										bbu = bea(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 20:
										bbv = bec(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 21:
										bbw = bea(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 22:
										bbx = beb(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 23:
										bby = bec(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 24:
										bbz = beb(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 25:
										bca = beb(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 26:
										bcb = bea(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 27:
										bcc = bea(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 28:
										bcd = beb(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 29:
										bce = bea(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 30:
										bcf = bed(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 31:
										bcg = bea(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 32:
										bch = beb(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 33:
										bci = bea(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 34:
										bcj = beb(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 35:
										bck = bea(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 36:
										bcl = beb(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 37:
										bcm = bea(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 38:
										bcn = beb(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 39:
										bco = bea(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 40:
										bcp = bea(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 41:
										bcq = bea(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 42:
										bcr = bea(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 43:
										bcs = bea(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 44:
										bct = bea(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 45:
										bcu = bea(array2[(j << 1) + 1]);
										continue;
									case 46:
										bcv = bea(array2[(j << 1) + 1]);
										continue;
									case 47:
										bcw = bea(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 48:
										bcy = bea(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 49:
										bcz = bea(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 50:
										bda = bea(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 51:
										bdb = bea(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 52:
										bdc = bea(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 53:
										bde = bea(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 54:
										bdd = bea(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 55:
										bcx = bea(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 56:
										bdf = bec(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 57:
										bdg = bec(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 58:
										bdh = bec(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 59:
										bdi = bec(array2[(j << 1) + 1]);
										continue;
									case 60:
										bdj = bec(array2[(j << 1) + 1]);
										continue;
									case 61:
										bdk = bec(array2[(j << 1) + 1]);
										continue;
									case 62:
										bdm = bec(array2[(j << 1) + 1]);
										continue;
									case 63:
										bdn = bec(array2[(j << 1) + 1]);
										continue;
									case 64:
										bdo = bec(array2[(j << 1) + 1]);
										continue;
									case 65:
										bdp = bec(array2[(j << 1) + 1]);
										continue;
									case 66:
										bdl = bec(array2[(j << 1) + 1]);
										continue;
									case 67:
										bdq = bea(array2[(j << 1) + 1]);
										continue;
									case 68:
										bdr = beb(array2[(j << 1) + 1]);
										continue;
									case 69:
										bds = bec(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 70:
										bdt = bec(array2[(j << 1) + 1]);
										flag = true;
										continue;
									case 71:
									{
										// Case 71 carries a nested list. Its converted value is
										// split on '|' into name/value pairs again, and each side
										// gets the same string replacement before being added to
										// bdu.
										flag = true;
										string text2 = bec(array2[(j << 1) + 1]);
										string[] array3 = text2.Split(new char[]
										{
											'|'
										});
										// The inner loop pairs items the same way as the outer
										// loop, so an odd last item is dropped. Entries accumulate
										// in bdu across every occurrence of this name in the text.
										for (int k = 0; k < array3.Length >> 1; k++)
										{
											bdu.Add(array3[k * 2].Replace(ResourceStrings.StringDecoder.ard(9052), ResourceStrings.StringDecoder.ard(4064)), array3[k * 2 + 1].Replace(ResourceStrings.StringDecoder.ard(9052), ResourceStrings.StringDecoder.ard(4064)));
										}
										continue;
									}
									default:
										continue;
								}
							}
						}
					}

					// With no success-marking name seen, the method returns false even though
					// fields may already have been assigned along the way.
					bool flag7 = !flag;
					if (flag7)
					{
						result = false;
					}
					else
					{
						// These adjustments run after all pairs are applied, so they override
						// whatever the text set, whatever the key order. The non-short-circuit |
						// evaluates all six fields, and if any of them is true, bco is forced to
						// false.
						bool flag8 = bcc | bce | bcg | bci | bck | bcm;
						if (flag8)
						{
							bco = false;
						}
						// When bbi, set from name index 4, is true, bbg takes bbh's value. This
						// replaces the value parsed for index 2 with the value parsed for index 3.
						bool flag9 = bbi;
						if (flag9)
						{
							bbg = bbh;
						}
						result = true;
					}
				}
				catch
				{
					result = false;
				}
				return result;
			}
		}
	}
}
