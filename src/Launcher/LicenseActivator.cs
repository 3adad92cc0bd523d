/*
 * ActivateLicense takes the e-mail typed into MainForm and the volume serial number returned by
 * GetVolumeInformation, and joins them with fixed StringTable entries. It encrypts the result with
 * TripleDES, then Base64- and URL-encodes it and posts it to a URL also assembled from table
 * strings. The server's reply picks one of three outcomes. One exact reply and any unrecognised
 * reply only show a message. A reply starting with a given prefix rewrites the stored license file
 * and ends the process. MainForm must be set before the call, and every text passes through
 * StringTable.Get and usually ErrorFormatter.Format.
 */
using System;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Runtime.InteropServices;
using System.Web;
using System.Threading;

namespace Launcher
{
	class LicenseActivator
	{
		/// <summary>
		/// Win32 call that fills the volume name, serial number, component length, flags and file
		/// system name for the root path it is given; only the serial number is read afterwards.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint="GetVolumeInformation")]
		static extern long GetVolumeInformation(string rootPathName,StringBuilder volumeNameBuffer,uint volumeNameSize,ref uint volumeSerialNumber,ref uint maximumComponentLength,ref uint fileSystemFlags,StringBuilder fileSystemNameBuffer,uint fileSystemNameSize);
		public LicenseActivator()
		{
		}

		/// <summary>
		/// Shared form that supplies the e-mail text and whose cursor is switched; it must be
		/// assigned before ActivateLicense runs, since every path, including the outer catch,
		/// touches its Cursor.
		/// </summary>
		public static DocumentLogoReplacer.frmAdeia MainForm = null;
		static public void ActivateLicense()
		{
            try
            {
                MainForm.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                string sVerEmail = MainForm.txtEmail.Text;
                uint uVolumeSerialNumber = 0;
                uint uMaximumComponentLength = 0;
                // Both buffers hold 256 characters, and their Capacity is passed as the size
                // argument, so the two values stay in step.
                StringBuilder sbFileSysNameBuffer = new StringBuilder(256);
                uint uFileSystemFlags = 0;
                StringBuilder sbVolumeNameBuffer = new StringBuilder(256);
                string ssd = ErrorFormatter.Format(StringTable.Get(99));
                long sLong2 = 0;
                try
                {
                    // The serial number comes back through the ref argument; an exception raised
                    // by the call itself is turned into an Exception built from table text.
                    sLong2 = GetVolumeInformation(ssd, sbVolumeNameBuffer, (uint)sbVolumeNameBuffer.Capacity, ref uVolumeSerialNumber, ref uMaximumComponentLength, ref uFileSystemFlags, sbFileSysNameBuffer, (uint)sbFileSysNameBuffer.Capacity);
                }
                catch
                {
                    throw new Exception(ErrorFormatter.Format(StringTable.Get(26947)) + StringTable.Get(134));
                }
                // The unsigned serial is written as plain decimal digits, e.g. 305419896 gives
                // "305419896".
                string sHardDriveSerialNumber = Convert.ToString(uVolumeSerialNumber);
                // Layout is S, e-mail, S, serial, S, fixed entry, S, where S is the text of entry
                // 293, so each value is bracketed by the same separator.
                string sVer = ErrorFormatter.Format(StringTable.Get(293)) + sVerEmail + ErrorFormatter.Format(StringTable.Get(293)) + sHardDriveSerialNumber + ErrorFormatter.Format(StringTable.Get(293)) + ErrorFormatter.Format(StringTable.Get(318)) + ErrorFormatter.Format(StringTable.Get(293));
                string pVer = "";
                try
                {
                    string sText = sVer;
                    // Key and IV are the ASCII bytes of table strings; TripleDES accepts only a
                    // 16- or 24-byte key and an 8-byte IV, and any failure here makes the method
                    // return quietly through the catch below.
                    byte[] keyBA = Encoding.ASCII.GetBytes(ErrorFormatter.Format(StringTable.Get(349)));
                    byte[] ivBA = Encoding.ASCII.GetBytes(ErrorFormatter.Format(StringTable.Get(386)));
                    byte[] plainTextBytes = Encoding.ASCII.GetBytes(sText);
                    byte[] encrypted_data = new byte[0];
                    TripleDES tDES = TripleDES.Create();
                    tDES.IV = ivBA;
                    tDES.Key = keyBA;
                    tDES.Mode = CipherMode.CBC;
                    // Zero padding fills the plaintext up to a multiple of the 8-byte block, e.g.
                    // 21 bytes become 24, which Base64 then turns into 32 characters.
                    tDES.Padding = PaddingMode.Zeros;
                    ICryptoTransform ictEncryptor = tDES.CreateEncryptor();
                    encrypted_data = ictEncryptor.TransformFinalBlock(plainTextBytes, 0, plainTextBytes.Length);
                    pVer = Convert.ToBase64String(encrypted_data);
                }
                catch (System.Exception err)
                {
                    return;
                }
                // Base64 output may hold '+', '/' and '=', which UrlEncode escapes so the value
                // can sit inside the request URL.
                pVer = HttpUtility.UrlEncode(pVer);
                string sReq = ErrorFormatter.Format(StringTable.Get(26974));
                string sRes = "";
                try
                {
                    // Final URL is base text, entry 26995, the encoded payload, then entry 27028.
                    sReq = sReq + ErrorFormatter.Format(StringTable.Get(26995)) + pVer + ErrorFormatter.Format(StringTable.Get(27028));
                    Uri uri = new Uri(sReq);
                    WebRequest sReqToLic = WebRequest.Create(sReq);
                    sReqToLic.Method = ErrorFormatter.Format(StringTable.Get(27051));
                    sReqToLic.ContentType = ErrorFormatter.Format(StringTable.Get(27082));
                    byte[] outbuf = null;
                    // The request body is the ASCII text of the same full URL, and ContentLength
                    // has to be set before GetRequestStream is opened.
                    outbuf = System.Text.Encoding.ASCII.GetBytes(sReq);
                    sReqToLic.ContentLength = outbuf.Length;
                    Stream getReqStrm = sReqToLic.GetRequestStream();
                    getReqStrm.Write(outbuf, 0, outbuf.Length);
                    getReqStrm.Close();
                    WebResponse readRes = sReqToLic.GetResponse();
                    Stream readResStrm = readRes.GetResponseStream();
                    // Each Sleep blocks the calling thread for one second, three seconds in all on
                    // a successful exchange.
                    Thread.Sleep(1000);
                    StreamReader readStmReader = new StreamReader(readResStrm);
                    sRes = readStmReader.ReadToEnd();
                    Thread.Sleep(1000);
                    readStmReader.Close();
                    readResStrm.Close();
                    readRes.Close();
                    Thread.Sleep(1000);
                }
                catch (System.Exception err)
                {
                    throw new Exception(ErrorFormatter.Format(StringTable.Get(27139)) + StringTable.Get(27166));
                }
                // Only the reply is upper-cased; the table text is compared as it stands, so it
                // can match only if it has no lowercase letters.
                if (sRes.ToUpper() == ErrorFormatter.Format(StringTable.Get(27191)))
                {
                    MainForm.Cursor = null;
                    DialogHelper.Show(ErrorFormatter.Format(StringTable.Get(27238)));
                }
                else if (sRes.ToUpper().StartsWith(ErrorFormatter.Format(StringTable.Get(27281))))
                {
                    MainForm.Cursor = null;
                    // Skips the prefix plus one more character; with a 3-character prefix, an
                    // 8-character reply yields its last 4 characters, while a reply equal to the
                    // prefix makes Substring throw into the outer catch.
                    string sRenewDate = sRes.Substring(ErrorFormatter.Format(StringTable.Get(27281)).Length + 1);
                    DialogHelper.Show(StringTable.Get(27298));
                    string pLic1 = "";
                    // Reads the license file from the common application data folder; a missing
                    // file throws outside the inner try and lands in the outer catch.
                    using (StreamReader readStmReader = new StreamReader(System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + ErrorFormatter.Format(StringTable.Get(1))))
                    {
                        pLic1 = readStmReader.ReadToEnd();
                    }
                    try
                    {
                        byte[] sBA = Convert.FromBase64String(pLic1);
                        pLic1 = System.Text.Encoding.ASCII.GetString(sBA);
                        string sText = pLic1;
                        // Uses a different key and IV pair (157, 186) from the one used for the
                        // request payload.
                        byte[] keyBA = Encoding.ASCII.GetBytes(ErrorFormatter.Format(StringTable.Get(157)));
                        byte[] ivBA = Encoding.ASCII.GetBytes(ErrorFormatter.Format(StringTable.Get(186)));
                        byte[] encrypted_data = sBA;
                        byte[] decrypted_data = new byte[0];
                        TripleDES tDES = TripleDES.Create();
                        tDES.IV = ivBA;
                        tDES.Key = keyBA;
                        tDES.Mode = CipherMode.CBC;
                        // Zero padding is not stripped on decryption, so trailing '\0' characters
                        // can remain at the end of the last field.
                        tDES.Padding = PaddingMode.Zeros;
                        ICryptoTransform ictDecryptor = tDES.CreateDecryptor();
                        decrypted_data = ictDecryptor.TransformFinalBlock(encrypted_data, 0, encrypted_data.Length);
                        pLic1 = System.Text.Encoding.ASCII.GetString(decrypted_data);
                    }
                    catch (System.Exception err)
                    {
                        throw new Exception(ErrorFormatter.Format(StringTable.Get(26947)) + StringTable.Get(231));
                    }
                    // StringSplitOptions.None keeps empty fields, so field positions match the
                    // stored file.
                    string[] sSplit = pLic1.Split(new string[] { ErrorFormatter.Format(StringTable.Get(254)) }, System.StringSplitOptions.None);
                    pLic1 = "";
                    // Rebuilds the record, putting the e-mail in field 0 and the renewal value in
                    // field 1 and copying the rest; fields a, b, c become e-mail S renewal S c S,
                    // with the separator after every field, and a single-field file gets no
                    // renewal value.
                    for (int i = 0; i <= sSplit.GetUpperBound(0); i = i + 1)
                    {
                        if (i == 0)
                        {
                            pLic1 = pLic1 + sVerEmail + ErrorFormatter.Format(StringTable.Get(254));
                        }
                        else if (i == 1)
                        {
                            pLic1 = pLic1 + sRenewDate + ErrorFormatter.Format(StringTable.Get(254));
                        }
                        else
                        {
                            pLic1 = pLic1 + sSplit[i] + ErrorFormatter.Format(StringTable.Get(254));
                        }
                    }
                    // Re-encrypts with the same key and IV used to read the file, so a later read
                    // can decrypt it the same way.
                    try
                    {
                        string sText = pLic1;
                        byte[] keyBA = Encoding.ASCII.GetBytes(ErrorFormatter.Format(StringTable.Get(157)));
                        byte[] ivBA = Encoding.ASCII.GetBytes(ErrorFormatter.Format(StringTable.Get(186)));
                        byte[] plainTextBytes = Encoding.ASCII.GetBytes(sText);
                        byte[] encrypted_data = new byte[0];
                        TripleDES tDES = TripleDES.Create();
                        tDES.IV = ivBA;
                        tDES.Key = keyBA;
                        tDES.Mode = CipherMode.CBC;
                        tDES.Padding = PaddingMode.Zeros;
                        ICryptoTransform ictEncryptor = tDES.CreateEncryptor();
                        encrypted_data = ictEncryptor.TransformFinalBlock(plainTextBytes, 0, plainTextBytes.Length);
                        pLic1 = Convert.ToBase64String(encrypted_data);
                    }
                    catch (System.Exception err)
                    {
                        throw new Exception(ErrorFormatter.Format(StringTable.Get(26947)) + StringTable.Get(27351));
                    }
                    try
                    {
                        // Overwrites the file at the same path it was read from.
                        using (StreamWriter outfile = new StreamWriter(System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + ErrorFormatter.Format(StringTable.Get(1))))
                        {
                            outfile.Write(pLic1);
                        }
                    }
                    catch (System.Exception err)
                    {
                        throw new Exception(ErrorFormatter.Format(StringTable.Get(26947)) + StringTable.Get(27376));
                    }
                    DocumentLogoReplacer.frmPurchase.RenMove = false;
                    // Ends the process here, so the cursor reset at the end of the method is not
                    // reached on this path.
                    Environment.Exit(0);
                }
                else
                {
                    MainForm.Cursor = null;
                    // Any other reply shows a message and leaves the license file unchanged.
                    DialogHelper.Show(ErrorFormatter.Format(StringTable.Get(27399)));
                }
            }
            catch
            {
                MainForm.Cursor = null;
                // Every exception from the body ends here, including those already thrown with
                // their own table messages, and is replaced by this one.
                throw new Exception(ErrorFormatter.Format(StringTable.Get(26947)) + StringTable.Get(27436));
            }
            MainForm.Cursor = null;
        }
	}
}
