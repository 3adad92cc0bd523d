/*
 * Reads a license file from the common application data folder, Base64-decodes and Triple
 * DES-decrypts it, and splits it into fields. It then builds an expected activation code from the
 * licensee name and the serial number of a disk volume. The stored activation code is decrypted a
 * data-dependent number of times and scored against that expected code through the Levenshtein
 * class. Unless the score is exactly 100, two timestamps from the license are checked against the
 * clock, and the process exits when they fail. Every failure inside is rethrown to the caller as
 * one generic exception.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Security.Cryptography;
using Microsoft.Win32;
using System.IO;

namespace Launcher
{
    class LicenseValidator
    {
        [DllImport("kernel32.dll", EntryPoint = "GetVolumeInformation")]
        private static extern long GetVolumeInformation(string rootPathName, StringBuilder volumeNameBuffer, uint volumeNameSize, ref uint volumeSerialNumber,
                                           ref uint maximumComponentLength, ref uint fileSystemFlags, StringBuilder fileSystemNameBuffer, uint fileSystemNameSize);
        public static string StoredLicenseValue = "";
        public static string StoredActivationValue = "";

        /// <summary>
        /// There are three outcomes: a normal return on an exact code match or on passing date
        /// checks, a process exit from the date checks, or an exception for anything else.
        /// </summary>
        public static void ValidateLicense()
        {
            try
            {
                string licenseText = "";

                try
                {
                    // The path is the common application data folder joined with a table string;
                    // any read error, including a missing file, becomes an exception built from
                    // table strings.
                    using (StreamReader licenseReader = new StreamReader(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + ErrorFormatter.cdb9341cc449e6b2a37742566d0a60fd4(StringTable.cd3ba3256e6dc0e1826d4825781ab13a5(1))))
                    {
                        licenseText = licenseReader.ReadToEnd();
                    }
                }
                catch (Exception)
                {
                    throw new Exception
                        (ErrorFormatter.cdb9341cc449e6b2a37742566d0a60fd4(StringTable.cd3ba3256e6dc0e1826d4825781ab13a5(49))
                        + StringTable.cd3ba3256e6dc0e1826d4825781ab13a5(74));
                }

                //Get drive serial number
                string rootPath = ErrorFormatter.cdb9341cc449e6b2a37742566d0a60fd4(StringTable.cd3ba3256e6dc0e1826d4825781ab13a5(99));

                uint volumeSerialNumber = 0;
                uint maximumComponentLength = 0;
                // Each 256-character buffer is passed with its capacity as its size; only the
                // serial number is read afterwards.
                StringBuilder volumeNameBuffer = new StringBuilder(256);
                uint fileSystemFlags = 0;
                StringBuilder fileSystemNameBuffer = new StringBuilder(256);

                long volumeInfoResult = 0;

                try
                {
                    volumeInfoResult = GetVolumeInformation(
                                                    rootPath,
                                                    volumeNameBuffer,
                                                    (uint)volumeNameBuffer.Capacity,
                                                    ref volumeSerialNumber, ref maximumComponentLength,
                                                    ref fileSystemFlags, fileSystemNameBuffer,
                                                    (uint)fileSystemNameBuffer.Capacity);
                }
                catch
                {

                    throw new Exception
                        (ErrorFormatter.cdb9341cc449e6b2a37742566d0a60fd4(StringTable.cd3ba3256e6dc0e1826d4825781ab13a5(49))
                        + StringTable.cd3ba3256e6dc0e1826d4825781ab13a5(134));
                }

                //Convert from base64
                try
                {
                    // The file content is Base64 text, and the decoded bytes are the ciphertext
                    // for the decryptor below.
                    byte[] licenseBytes = Convert.FromBase64String(licenseText);
                    licenseText = System.Text.Encoding.ASCII.GetString(licenseBytes);

                    byte[] decryptionKey = Encoding.ASCII.GetBytes(ErrorFormatter.cdb9341cc449e6b2a37742566d0a60fd4(StringTable.cd3ba3256e6dc0e1826d4825781ab13a5(157)));
                    byte[] decryptionIv = Encoding.ASCII.GetBytes(ErrorFormatter.cdb9341cc449e6b2a37742566d0a60fd4(StringTable.cd3ba3256e6dc0e1826d4825781ab13a5(186)));
                    byte[] encryptedBytes = licenseBytes;
                    byte[] decryptedBytes = new byte[0];

                    // Triple DES uses CBC mode with zero padding here; the key must be 16 or 24
                    // bytes and the IV 8 bytes, or the setters throw into the catch below.
                    TripleDES licenseCipher = TripleDES.Create();
                    licenseCipher.IV = decryptionIv;
                    licenseCipher.Key = decryptionKey;
                    licenseCipher.Mode = CipherMode.CBC;
                    licenseCipher.Padding = PaddingMode.Zeros;
                    ICryptoTransform licenseDecryptor = licenseCipher.CreateDecryptor();

                    decryptedBytes = licenseDecryptor.TransformFinalBlock(encryptedBytes, 0, encryptedBytes.Length);
                    licenseText = Encoding.ASCII.GetString(decryptedBytes);
                }
                catch (Exception)
                {
                    throw new Exception
                        (ErrorFormatter.cdb9341cc449e6b2a37742566d0a60fd4(StringTable.cd3ba3256e6dc0e1826d4825781ab13a5(49))
                        + StringTable.cd3ba3256e6dc0e1826d4825781ab13a5(231));
                }

                // The text is split on a separator from the table; fewer than five parts makes an
                // index below throw, which the outer catch turns into its generic exception.
                string[] licenseParts = licenseText.Split(new string[] 
                { ErrorFormatter.cdb9341cc449e6b2a37742566d0a60fd4(StringTable.cd3ba3256e6dc0e1826d4825781ab13a5(254)) }, StringSplitOptions.None);

                string licenseName = licenseParts[0];
                // The licensee name is published to frmAbout.LDT before any check has passed.
                DocumentLogoReplacer.frmAbout.LDT = licenseName;
                string activationCode = licenseParts[1];
                // The serial is written as unsigned decimal text, so expectedCode depends on which
                // volume the root path names.
                string serialText = Convert.ToString(volumeSerialNumber);
                string firstDateText = licenseParts[2];
                string secondDateText = licenseParts[3];
                string extraField = licenseParts[4];

                // The plaintext joins the name, the serial and one more table string with the same
                // separator, so changing any of them changes expectedCode.
                string plainSignature = ErrorFormatter.cdb9341cc449e6b2a37742566d0a60fd4(StringTable.cd3ba3256e6dc0e1826d4825781ab13a5(293)) + licenseName + ErrorFormatter.cdb9341cc449e6b2a37742566d0a60fd4(StringTable.cd3ba3256e6dc0e1826d4825781ab13a5(293)) + serialText + ErrorFormatter.cdb9341cc449e6b2a37742566d0a60fd4(StringTable.cd3ba3256e6dc0e1826d4825781ab13a5(293)) + ErrorFormatter.cdb9341cc449e6b2a37742566d0a60fd4(StringTable.cd3ba3256e6dc0e1826d4825781ab13a5(318)) + ErrorFormatter.cdb9341cc449e6b2a37742566d0a60fd4(StringTable.cd3ba3256e6dc0e1826d4825781ab13a5(293));
                string expectedCode = "";

                try
                {
                    string signatureSource = plainSignature;

                    byte[] encryptionKey = Encoding.ASCII.GetBytes(ErrorFormatter.cdb9341cc449e6b2a37742566d0a60fd4(StringTable.cd3ba3256e6dc0e1826d4825781ab13a5(349)));
                    byte[] encryptionIv = Encoding.ASCII.GetBytes(ErrorFormatter.cdb9341cc449e6b2a37742566d0a60fd4(StringTable.cd3ba3256e6dc0e1826d4825781ab13a5(386)));
                    byte[] signatureBytes = Encoding.ASCII.GetBytes(signatureSource);
                    byte[] encryptedSignature = new byte[0];

                    TripleDES signatureCipher = TripleDES.Create();
                    signatureCipher.IV = encryptionIv;
                    signatureCipher.Key = encryptionKey;
                    signatureCipher.Mode = CipherMode.CBC;
                    signatureCipher.Padding = PaddingMode.Zeros;
                    ICryptoTransform signatureEncryptor = signatureCipher.CreateEncryptor();

                    // Zero padding fills the plaintext out to the 8-byte block size, and the
                    // Base64 form lets the result be compared as text with the decrypted
                    // activation code.
                    encryptedSignature = signatureEncryptor.TransformFinalBlock(signatureBytes, 0, signatureBytes.Length);
                    expectedCode = Convert.ToBase64String(encryptedSignature);
                }
                catch (Exception)
                {

                    throw new Exception
                        (ErrorFormatter.cdb9341cc449e6b2a37742566d0a60fd4(StringTable.cd3ba3256e6dc0e1826d4825781ab13a5(26898)));
                }

                int sizeOffsetA = -230;
                int sizeOffsetB = 42;
                // The length works out to -(-230 + 42) / 2 + 6 = 94 + 6 = 100, so the upper bound
                // used below is 99.
                string[] scoreSlots = new string[(-(sizeOffsetA + sizeOffsetB) / 2 + 6)];

                // Each line takes one character of expectedCode as its character code; the code
                // needs at least 13 characters, or Substring throws into the outer catch.
                int firstChar = char.Parse(expectedCode.Substring(3, 1));
                int secondChar = char.Parse(expectedCode.Substring(12, 1));
                int thirdChar = char.Parse(expectedCode.Substring(expectedCode.Length - 3, 1));
                int fourthChar = char.Parse(expectedCode.Substring(expectedCode.Length - 12, 1));

                // The result always falls in 3 to 14, because the sum is reduced modulo 12 before
                // 3 is added. For example, 'A' (65) first, 'B' (66) third and 'C' (67) fourth give
                // 65 % 5 = 0, 66 ^ 0 = 66, 66 % 24 = 18 and 67 % 12 = 7. Then (18 + 7) % 12 = 1,
                // so there are 4 rounds.
                int remainingRounds = ((thirdChar ^ (firstChar % 5)) % 24 + fourthChar % 12) % 12 + 3;

                byte[] decodedBytes = new byte[0];
                // Each round Base64-decodes the current activation code, decrypts it and stores
                // the result as the new code, so the stored code must be layered that many times
                // to come out as comparable text.
                while (true)
                {
                    try
                    {
                        byte[] activationBytes = null;
                        activationBytes = Convert.FromBase64String(activationCode);

                        byte[] activationKey = Encoding.ASCII.GetBytes(ErrorFormatter.cdb9341cc449e6b2a37742566d0a60fd4(StringTable.cd3ba3256e6dc0e1826d4825781ab13a5(458)));
                        byte[] activationIv = Encoding.ASCII.GetBytes(ErrorFormatter.cdb9341cc449e6b2a37742566d0a60fd4(StringTable.cd3ba3256e6dc0e1826d4825781ab13a5(497)));

                        TripleDES activationCipher = TripleDES.Create();
                        activationCipher.IV = activationIv;
                        activationCipher.Key = activationKey;
                        activationCipher.Mode = CipherMode.CBC;
                        activationCipher.Padding = PaddingMode.Zeros;
                        ICryptoTransform activationDecryptor = activationCipher.CreateDecryptor();

                        decodedBytes = activationDecryptor.TransformFinalBlock(activationBytes, 0, activationBytes.Length);

                        // Trimming '\0' strips the zero padding left by decryption so the text can
                        // equal expectedCode; decodedBytes is then refreshed from the trimmed
                        // text.
                        activationCode = Encoding.ASCII.GetString(decodedBytes).Trim(new char[] { '\0' });
                        decodedBytes = Encoding.ASCII.GetBytes(activationCode);
                    }
                    catch (Exception)
                    {
                        // A round that fails, for example on text that is not valid Base64,
                        // replaces the code with a table string and ends the loop early.
                        activationCode = StringTable.cd3ba3256e6dc0e1826d4825781ab13a5(13823);
                        break;
                    }

                    // Math.Min(115600, 1) is 1 and (int)Math.Sin(0) is 0, so this counts down by
                    // one and stops once the round count reaches zero.
                    remainingRounds -= Math.Min(115600, 1);
                    if (remainingRounds <= (int)Math.Sin(0)) break;
                }

                DocumentLogoReplacer.Levenshtein levenshtein = new DocumentLogoReplacer.Levenshtein();
                // The score is 100 minus the value iLD returns for the expected code plus a table
                // suffix, compared against the decrypted code.
                int matchScore = 100 - levenshtein.iLD(expectedCode + ErrorFormatter.cdb9341cc449e6b2a37742566d0a60fd4(StringTable.cd3ba3256e6dc0e1826d4825781ab13a5(530)), activationCode);

                // Both bounds equal 99, so this branch is taken only when matchScore is 100: an
                // exact match skips every date check and the method returns, while any other score
                // runs the checks below.
                if (matchScore - 1 >= scoreSlots.GetUpperBound(0) &&
                    matchScore - 1 <= scoreSlots.GetUpperBound(0))
                {
                }
                else
                {
                    DateTime firstDate = DateTime.Now;
                    // If a timestamp fails to parse, the date keeps the current time, unless a
                    // subkey of HKEY_CURRENT_USER named by the table exists, in which case the
                    // process exits at once.
                    try { firstDate = ParseTimestamp(firstDateText); }
                    catch { RegistryKey firstKey = Registry.CurrentUser; firstKey = firstKey.OpenSubKey(ErrorFormatter.cdb9341cc449e6b2a37742566d0a60fd4(StringTable.cd3ba3256e6dc0e1826d4825781ab13a5(22365))); if (firstKey != null) { Environment.Exit(0); } }
                    DateTime secondDate = DateTime.Now;
                    try { secondDate = ParseTimestamp(secondDateText); }
                    catch { RegistryKey secondKey = Registry.CurrentUser; secondKey = secondKey.OpenSubKey(ErrorFormatter.cdb9341cc449e6b2a37742566d0a60fd4(StringTable.cd3ba3256e6dc0e1826d4825781ab13a5(22365))); if (secondKey != null) { Environment.Exit(0); } }

                    DateTime checkDate = DateTime.Now;
                    // A clock reading earlier than either license timestamp also ends the process,
                    // after the shared flag is raised.
                    if (checkDate.CompareTo(firstDate) < 0)
                    {
                        DocumentLogoReplacer.SettingsHelper.RenMove = true;
                        Environment.Exit(0);
                    }
                    checkDate = DateTime.Now;
                    if (checkDate.CompareTo(secondDate) < 0)
                    {
                        DocumentLogoReplacer.SettingsHelper.RenMove = true;
                        Environment.Exit(0);
                    }
                    // The last check exits when the first timestamp plus a day count parsed from
                    // the table is already in the past.
                    checkDate = firstDate.AddDays(int.Parse(ErrorFormatter.cdb9341cc449e6b2a37742566d0a60fd4(StringTable.cd3ba3256e6dc0e1826d4825781ab13a5(22386)))); 
                    if (checkDate.CompareTo(DateTime.Now) < 0)
                    {
                        DocumentLogoReplacer.SettingsHelper.RenMove = true;
                        Environment.Exit(0);
                    }
                }
            }
            catch
            {
                // Every exception above, including those rethrown by inner catches, is replaced
                // here with one message, so callers cannot tell which step failed.
                throw new Exception
                    (ErrorFormatter.cdb9341cc449e6b2a37742566d0a60fd4(StringTable.cd3ba3256e6dc0e1826d4825781ab13a5(49))
                    + StringTable.cd3ba3256e6dc0e1826d4825781ab13a5(590));
            }
        }

        /// <summary>
        /// The text must start with at least 14 digits: four for the year, then two each for month,
        /// day, hour, minute and second. Shorter or non-numeric text, or an out-of-range part,
        /// throws.
        /// </summary>
        private static System.DateTime ParseTimestamp(string timestampText)
        {
            int year = int.Parse(timestampText.Substring(0, 4));
            int month = int.Parse(timestampText.Substring(4, 2));
            int day = int.Parse(timestampText.Substring(6, 2));
            int hour = int.Parse(timestampText.Substring(8, 2));
            int minute = int.Parse(timestampText.Substring(10, 2));
            int second = int.Parse(timestampText.Substring(12, 2));
            return new DateTime(year, month, day, hour, minute, second); 
        }
    }
}
