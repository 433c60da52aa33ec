/*
 * Verifies CAPICOM-signed files and gzip-wrapped CMS messages, optionally tied to a user ID and
 * password, and reports results in Windows Forms message boxes and ref strings. VerifyFile is the
 * main path. It may hash the user ID plus password, unzip or decrypt the input, verify the
 * signature, strip the credential hash and the embedded file name from the content, write the
 * content to the temp directory and optionally open it. ReadFile and WriteFile switch on
 * bBinaryEncoding between a text mode and a UTF-16 mode. VerifyX509CertFile is a separate path
 * built on .NET SignedCms instead of CAPICOM. Most failures are caught and returned as false
 * rather than thrown.
 */
using System;
using System.Text;
using System.Windows.Forms;
using CAPICOM;
using System.IO;
using XceedZipLib;
using System.Diagnostics;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.IO.Compression;
using ZalsaLix.Common;

namespace EhastaksharCommon.ProcessClasses
{
    /// <summary>
    /// Holds no state besides a constant, so one instance can serve any number of calls. Every
    /// public method reports its outcome as a bool plus ref parameters.
    /// </summary>
    public class cVerifySign
    {
        /// <summary>
        /// Status from the zip library's Unzip call that UnZipFile answers with a fixed password
        /// message instead of the library's own error description.
        /// </summary>
        private const int ZipIncorrectPassword = 527;

        public cVerifySign()
        {
        }

        /// <summary>
        /// Decrypts a CAPICOM password-encrypted message with sUidPwd as the secret and returns the
        /// plaintext through sDecryptedMessage. An empty message or password throws into the local
        /// catch, so the caller gets false after a message box rather than an exception, and
        /// sDecryptedMessage stays unchanged. VerifyFile passes the hashed user ID plus password as
        /// the secret.
        /// </summary>
        public bool DecryptMessage(String sUidPwd, String sEncryptedMessage, ref String sDecryptedMessage, CDSF_ENCRYPTION_ALGORITHM EncryptionAlgorithm)
        {
            try
            {
                if (sEncryptedMessage == "")
                {
                    throw new System.ApplicationException("Data to Decrypt cannot be found.");
                }
                if (sUidPwd == "")
                {
                    throw new System.ApplicationException("Password not provided to Decrypt the message.");
                }

                CAPICOM.EncryptedData oEncryptedData = new CAPICOM.EncryptedDataClass();
                if (sEncryptedMessage.Length > 0)
                {
                    oEncryptedData.SetSecret(sUidPwd, CAPICOM_SECRET_TYPE.CAPICOM_SECRET_PASSWORD);
                    // A negative algorithm value selects DES. Any other value is cast straight to
                    // CAPICOM's enum, so its number is used as CAPICOM's algorithm number.
                    if (EncryptionAlgorithm < 0)
                    {
                        oEncryptedData.Algorithm.Name = CAPICOM_ENCRYPTION_ALGORITHM.CAPICOM_ENCRYPTION_ALGORITHM_DES;
                    }
                    else
                    {
                        oEncryptedData.Algorithm.Name = (CAPICOM_ENCRYPTION_ALGORITHM)EncryptionAlgorithm;
                    }
                    // Any exception from Decrypt, including one from bad input, ends in the catch
                    // below and yields false.
                    oEncryptedData.Decrypt(sEncryptedMessage);
                    sDecryptedMessage = oEncryptedData.Content;
                }
                return true;
            }
            catch (Exception Ex)
            {
                MessageBox.Show("Error in main exception in DecryptMessage() with ... " + Ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Returns true only when the signature verifies, any credential check passes, the content
        /// is written (single-file mode) and any requested open succeeds. Two layouts are handled:
        /// a detached signature file beside the content file, or one file whose signed content
        /// carries the data followed by its file name. Status text goes to VerifyErr and one line
        /// per signer goes to sArrVerifyingCertificateDetails. Every exception becomes a message
        /// box and false.
        /// </summary>
        public bool VerifyFile(String sFingerprintFName, bool bContentAndSignatureInSeparateFiles, bool bBinaryEncoding,
            ref String[] sArrVerifyingCertificateDetails, String sOriginalFName, ref String VerifyErr,
            bool bOpenFileAfterVerifyContentSign, String sUserID, String sPassword, bool bDecryptFile,
            CDSF_HASH_ALGORITHM HashAlgorithm, CDSF_ENCRYPTION_ALGORITHM EncryptionAlgorithm, bool bUnZipfile)
        {
            CAPICOM.HashedData oHashData = new CAPICOM.HashedDataClass();
            String sUidNPwd = null;
            String sHashedUidNPwd = null;
            bool bUidNPwdGiven = false;
            String sValidTill = null;
            String sChildPath = "";
            try
            {
                // Credentials count only when both parts are non-empty; a null user ID or password
                // throws here and the call returns false. When given, the hash of user ID followed
                // by password (user "ab" and password "cd" hash "abcd") is the key for the content
                // prefix and for decryption.
                if ((sUserID.ToString() == "") || (sPassword.ToString()) == "")
                {
                    bUidNPwdGiven = false;
                }
                else
                {
                    sUidNPwd = sUserID + sPassword;
                    // A negative value falls back to SHA-1; other values are cast straight to
                    // CAPICOM's hash enum.
                    if (HashAlgorithm < 0)
                    {
                        oHashData.Algorithm = CAPICOM_HASH_ALGORITHM.CAPICOM_HASH_ALGORITHM_SHA1;
                    }
                    else
                    {
                        oHashData.Algorithm = (CAPICOM_HASH_ALGORITHM)HashAlgorithm;
                    }
                    oHashData.Hash(sUidNPwd);
                    // Value is CAPICOM's hex string form of the hash, used as plain text from here
                    // on.
                    sHashedUidNPwd = oHashData.Value;
                    bUidNPwdGiven = true;
                }

                String sTempDir = System.IO.Path.GetTempPath();

                //Check if user want to to unzip the file and file must be zip in nature.
                if ((bUnZipfile == true) && (bUidNPwdGiven == true) && (bContentAndSignatureInSeparateFiles == false))
                {
                    // UnZipFile shows its own message for a wrong password or zip error.
                    // Exceptions it throws are wrapped here and end in the outer catch. On success
                    // sChildPath is the extracted file whose base name matches the zip's.
                    try
                    {
                        // if unzip fails the drop the message box
                        if (!UnZipFile(sFingerprintFName, ref sChildPath, sPassword))
                        {
                            MessageBox.Show("cannot unzip file " + sFingerprintFName);
                            return false;
                        }
                    }
                    catch (Exception Ex)
                    {
                        throw new ApplicationException("", Ex);

                    }
                }
                else
                {
                    // Without unzipping, the given file itself is read as the signed message.
                    sChildPath = sFingerprintFName;
                }

                sOriginalFName = sOriginalFName.Trim();
                sFingerprintFName = sFingerprintFName.Trim();
                string sSignedData = null;
                String sReceivedData = null;

                SignedData oSignData = new SignedDataClass();
                Signer oSigner = new SignerClass();
                Certificate oCertificate = new Certificate();

                // No unzip happens in this mode, so sChildPath is the signature file and
                // sOriginalFName is the content file.
                if (bContentAndSignatureInSeparateFiles == true)
                {
                    // Removes every "_Signature" from the name, so passing report_Signature.txt
                    // yields report.txt as the content file.
                    sOriginalFName = sOriginalFName.Replace("_Signature", "");
                    if ((sOriginalFName.Length == 0) | (sChildPath.Length == 0))
                    {
                        throw new ApplicationException(String.Format("Signature file- {0} or original File- {1} not Found.", sFingerprintFName, sOriginalFName));
                    }
                    //NB Code for reading and calling _Signature file
                    if (!this.ReadFile(sChildPath, ref sSignedData, bBinaryEncoding))
                    {
                        throw new ApplicationException(String.Format("Signature file- {0} cannot be accessed.", sChildPath));
                    }
                    if (!this.ReadFile(sOriginalFName, ref sReceivedData, bBinaryEncoding))
                    {
                        throw new ApplicationException(String.Format("Original file- {0} cannot be accessed.", sOriginalFName));
                    }
                    // The detached signature is checked against the credential hash followed by
                    // the file text. Verification therefore fails unless the hash built here
                    // matches the prefix that was signed.
                    if (bUidNPwdGiven == true)
                    {
                        sReceivedData = sHashedUidNPwd + sReceivedData;
                    }
                    oSignData.Content = sReceivedData;
                    try
                    {
                        // VERIFY_SIGNATURE_ONLY checks the signature against the signer
                        // certificate without validating the chain. The second argument marks the
                        // signature as detached from Content.
                        oSignData.Verify(sSignedData, true, CAPICOM_SIGNED_DATA_VERIFY_FLAG.CAPICOM_VERIFY_SIGNATURE_ONLY);
                    }
                    catch (Exception Ex)
                    {
                        throw new ApplicationException("Signature or Certificate is not valid.", Ex);
                    }
                    // CAPICOM collections are 1-based. The first signer and the first certificate
                    // of its chain supply the expiry date reported.
                    oSigner = (Signer)oSignData.Signers[1];
                    oCertificate = (Certificate)oSigner.Chain.Certificates[1];
                    DateTime dtVerifyingCertificateValidToDate = oCertificate.ValidToDate;
                    // An expired certificate does not fail verification; it only changes the text
                    // in VerifyErr. The date is compared with today at midnight, so a certificate
                    // ending at any time today still counts as valid.
                    if (dtVerifyingCertificateValidToDate < System.DateTime.Today)
                    {
                        sValidTill = "Certificate Expired on '" + dtVerifyingCertificateValidToDate.ToString("dd/MM/yyyy") + "'";
                        VerifyErr = "File: " + sOriginalFName + " is verified using expired signature. " + sValidTill;
                    }
                    else
                    {
                        sValidTill = "Certificate valid until '" + dtVerifyingCertificateValidToDate.ToString("dd/MM/yyyy") + "'";
                        VerifyErr = "File: " + sOriginalFName + " is verified. " + sValidTill;
                    }
                }
                else
                {
                    //NB Code for reading and calling _Signature file
                    if (!this.ReadFile(sChildPath, ref sSignedData, bBinaryEncoding))
                    {
                        throw new ApplicationException(String.Format("Signature file- {0} cannot be accessed.", sChildPath));
                    }
                    // Decryption applies only to a file that was not unzipped and only with
                    // credentials. The signed message is decrypted in place with the credential
                    // hash as the secret.
                    if ((bUnZipfile == false) && (bDecryptFile == true)
                        && (bUidNPwdGiven == true))
                    {
                        if (!this.DecryptMessage(sHashedUidNPwd, sSignedData, ref sSignedData, EncryptionAlgorithm))
                        {
                            VerifyErr = "Signature or Certificate is not valid .";
                            throw new ApplicationException("Signature or Certificate is not valid.");
                        }
                    }
                    // Attached mode: the content is taken from inside the message, so Content is
                    // read back afterwards instead of being supplied.
                    oSignData.Verify(sSignedData, false, CAPICOM_SIGNED_DATA_VERIFY_FLAG.CAPICOM_VERIFY_SIGNATURE_ONLY);
                    oSigner = (Signer)oSignData.Signers[1];
                    oCertificate = (Certificate)oSigner.Chain.Certificates[1];
                    DateTime dtVerifyingCertificateValidToDate = oCertificate.ValidToDate;
                    if (dtVerifyingCertificateValidToDate < System.DateTime.Today)
                    {
                        sValidTill = "Certificate Expired on '" + dtVerifyingCertificateValidToDate.ToString("dd/MM/yyyy") + "'";
                        VerifyErr = "File: " + sFingerprintFName + " is verified using expired signature. " + sValidTill;
                    }
                    else
                    {
                        sValidTill = "Certificate valid until '" + dtVerifyingCertificateValidToDate.ToString("dd/MM/yyyy") + "'";
                        VerifyErr = "File: " + sFingerprintFName + " is verified. " + sValidTill;
                    }

                    sReceivedData = oSignData.Content;
                    String sLenUidNPwd = null;
                    String sFileName = null;
                    int iFNameLength = 0;
                    try
                    {
                        // Without unzip or decryption, the credential hash must stand at the start
                        // of the signed content, where it is compared and then removed. Content
                        // shorter than the hash makes Substring throw, and that is reported with
                        // the same text as any other failure here.
                        if ((bUnZipfile == false) && (bDecryptFile == false) && (bUidNPwdGiven == true))
                        {
                            sLenUidNPwd = sReceivedData.Substring(0, sHashedUidNPwd.Length);
                            if (sHashedUidNPwd != sLenUidNPwd)
                            {
                                VerifyErr = "UserID or Password is incorrect, verification fails.";
                                throw new ApplicationException("UserID or Password is incorrect, verification fails.");
                            }
                            sReceivedData = sReceivedData.Substring(sHashedUidNPwd.Length, sReceivedData.Length - sHashedUidNPwd.Length);
                        }
                    }
                    catch (Exception Ex)
                    {
                        VerifyErr = "Error while verifying userid and password.";
                        throw new ApplicationException("Error while verifying userid and password.", Ex);
                    }

                    try
                    {
                        // The content ends with the file name and then two decimal digits giving
                        // its length, so names are limited to 99 characters. For
                        // "HELLOreport.txt10" the length is 10, the name is "report.txt" and the
                        // remaining data is "HELLO". A non-numeric tail throws and is reported
                        // below.
                        iFNameLength = Convert.ToInt32(sReceivedData.Substring((sReceivedData.Length - 2), 2));
                        sFileName = sReceivedData.Substring((sReceivedData.Length - (iFNameLength + 2)), iFNameLength);
                        sReceivedData = sReceivedData.Substring(0, (sReceivedData.Length - (iFNameLength + 2)));
                    }
                    catch (Exception Ex)
                    {
                        VerifyErr = "Error while retreving filename from the message.";
                        throw new ApplicationException("Error while retreving filename from the message.", Ex);
                    }

                    //The content is written to the temp directory under its embedded file name, also when no output file is given
                    if ((sOriginalFName != "") || (sFileName != ""))
                    {
                        // FileInfo on the temp path, which ends in a separator, gives the temp
                        // directory itself as DirectoryName. The embedded name is resolved against
                        // it and rejected if the full path falls outside, as with a name starting
                        // with ..\. The trailing separator added to the base keeps a sibling
                        // folder that shares the prefix from passing.
                        FileInfo TempBackupFile = new FileInfo(sTempDir);
                        String sTempBaseDir = System.IO.Path.GetFullPath(TempBackupFile.DirectoryName).TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
                        String sTargetFName = System.IO.Path.GetFullPath(TempBackupFile.DirectoryName + @"\" + sFileName);
                        if (!sTargetFName.StartsWith(sTempBaseDir, StringComparison.OrdinalIgnoreCase))
                        {
                            VerifyErr = "Error while retreving filename from the message.";
                            throw new ApplicationException(String.Format("File name '{0}' in the message does not lie within the temp directory.", sFileName));
                        }
                        // The caller's sOriginalFName is replaced by this temp path, which is the
                        // file written, reported and later opened.
                        sOriginalFName = sTargetFName;
                    }
                    // WriteFile deletes any existing file of that name before writing.
                    if (!WriteFile(sOriginalFName, sReceivedData, bBinaryEncoding))
                    {
                        throw new ApplicationException("Cannot write verified data to file.");
                    }
                    VerifyErr = VerifyErr + " And Original content written to file: " + sOriginalFName;
                }
                // Each signer gets one entry at index i - 1, taken from the first certificate of
                // its chain. Only entry 0 is shown to the user.
                sArrVerifyingCertificateDetails = new string[oSignData.Signers.Count];
                for (int i = 1; i <= oSignData.Signers.Count; i++)
                {
                    oSigner = (Signer)oSignData.Signers[i];
                    oCertificate = (Certificate)oSigner.Chain.Certificates[1];
                    sArrVerifyingCertificateDetails[i - 1] = "certificate no 1. " + oCertificate.SubjectName + "\r\n" + oCertificate.IssuerName + " , Expiry Date :" + oCertificate.ValidToDate.ToString();
                }
                try
                {
                    MessageBox.Show("File Verified successfully. \r\n\r\n" + sArrVerifyingCertificateDetails[0], "Verify Signed Document", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // The file is started through the shell, so its associated program opens it.
                    if (bOpenFileAfterVerifyContentSign == true)
                    {
                        ProcessStartInfo ProStart = new ProcessStartInfo(sOriginalFName);
                        ProStart.UseShellExecute = true;
                        System.Diagnostics.Process.Start(ProStart);
                    }
                }
                catch (Exception Ex)
                {
                    // A failure to open the file still makes the method return false through the
                    // outer catch, even after the signature was verified.
                    VerifyErr = VerifyErr + "But unable to open file due to reason: " + Ex.Message;
                    throw new ApplicationException(string.Format("Cannot open data file- {0} to read.", sOriginalFName), Ex);
                }
                return true;
            }
            catch (Exception Ex)
            {
                MessageBox.Show("Error in main exception in VerifyFile() with .. " + Ex.Message);
                return false;
            }
        }


        //unzip file and returns the extracted file name through the ref parameter
        private bool UnZipFile(String sZipFileName, ref String sExtractedFileName, String sPwd)
        {
            // Extracts the zip with sPwd into a fresh folder and returns through
            // sExtractedFileName the extracted file whose name without extension equals the zip's,
            // such as data.txt from data.zip. When no file matches, true is still returned with an
            // empty name, and the caller's later read fails. Unzip status errors give a message
            // box and false; exceptions are rethrown wrapped with the zip name.
            XceedZipLib.xcdError exStatus = default(XceedZipLib.xcdError);
            System.IO.FileInfo oSourceFileInfo = new System.IO.FileInfo(sZipFileName);
            XceedZip oXceedZip = new XceedZip();
            sExtractedFileName = "";
            // The folder is named from the current time in sortable form with colons removed
            // (yyyy-MM-ddTHHmmss) and sits under an unzip folder beside the zip. A folder left by
            // a call in the same second is deleted first.
            string sDirName = String.Format("{0:s}", DateTime.Now).Replace(":", "");
            try
            {
                // Paths inside the archive are dropped, so every entry lands directly in the
                // folder searched below.
                oXceedZip.PreservePaths = false;

                oXceedZip.EncryptionPassword = sPwd;

                DirectoryInfo oDirInfo = new DirectoryInfo(oSourceFileInfo.DirectoryName + @"\unzip\" + sDirName);

                if (oDirInfo.Exists)
                {
                    oDirInfo.Delete(true);
                }
                oDirInfo.Create();
                oXceedZip.UnzipToFolder = oDirInfo.FullName;
                oXceedZip.ZipFilename = sZipFileName;
                exStatus = oXceedZip.Unzip();
                if (exStatus == xcdError.xerSuccess)
                {
                    foreach (FileInfo oEachSourceFile in oDirInfo.GetFiles())
                    {
                        // The first file in GetFiles order whose name, minus its extension text,
                        // equals the zip's name minus its extension wins. The comparison is
                        // case-sensitive.
                        if (oEachSourceFile.Name.Replace(oEachSourceFile.Extension, "") == oSourceFileInfo.Name.Replace(oSourceFileInfo.Extension, ""))
                        {
                            sExtractedFileName = oEachSourceFile.FullName;
                            break;
                        }
                    }
                    return true;
                }
                else
                {
                    // Only the status equal to ZipIncorrectPassword gets the fixed password
                    // message; any other status shows the library's own description.
                    if ((int)exStatus != ZipIncorrectPassword)
                    {
                        MessageBox.Show(oXceedZip.GetErrorDescription(xcdValueType.xvtError, (int)exStatus));
                    }
                    else
                    {
                        MessageBox.Show("The password does not match with the original password.");
                    }
                    return false;
                }
            }
            catch (Exception Ex)
            {
                throw new ApplicationException(string.Format("Error while unzipping file {0} with error.. {1}", sZipFileName, Ex.Message), Ex);
            }
        }

        /// <summary>
        /// Reads the whole file into sContent. Text mode decodes the bytes with the system ANSI
        /// code page, and binary mode decodes them as UTF-16 little-endian. A missing file or read
        /// error shows a message box and returns false with sContent null, or unchanged if FileInfo
        /// rejects the path itself.
        /// </summary>
        private bool ReadFile(String sInputFileName, ref String sContent, bool bBinaryEncoding)
        {
            try
            {
                FileInfo oFileInfo = new System.IO.FileInfo(sInputFileName);
                sContent = null;
                if (!oFileInfo.Exists)
                {
                    throw new ApplicationException(String.Format("Source file {0} does not exits.", sInputFileName));
                }
                byte[] arrContentBinary;
                char[] arrContentASCII;
                if (!bBinaryEncoding)
                {
                    using (FileStream fsCrptInput = new System.IO.FileStream(sInputFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        arrContentBinary = new byte[fsCrptInput.Length];
                        fsCrptInput.Read(arrContentBinary, 0, (int)fsCrptInput.Length);
                        fsCrptInput.Close();
                        arrContentASCII = System.Text.Encoding.Default.GetChars(arrContentBinary); //NB  ASCII or ANSI
                        sContent = new string(arrContentASCII);
                    }

                }
                else
                {
                    System.Text.UnicodeEncoding oUEncoding = new System.Text.UnicodeEncoding();
                    byte[] arrUByte = System.IO.File.ReadAllBytes(sInputFileName);
                    sContent = oUEncoding.GetString(arrUByte);
                }
                return true;
            }
            catch (Exception Ex)
            {
                MessageBox.Show("Error in main exception in ReadFile() with ... " + Ex.Message);
                return false;
            }

        }

        /// <summary>
        /// Replaces sOutputFileName with sContent. Text mode writes through StreamWriter, which
        /// uses UTF-8 without a byte order mark, and binary mode writes UTF-16 little-endian bytes
        /// without one. Errors give a message box and false.
        /// </summary>
        private bool WriteFile(String sOutputFileName, String sContent, bool bBinaryEncoding)
        {
            try
            {
                FileInfo oFileInfo = new System.IO.FileInfo(sOutputFileName);
                if (oFileInfo.Exists)
                {
                    oFileInfo.Delete();
                }

                if (!bBinaryEncoding)
                {
                    using (System.IO.StreamWriter swOutput = new System.IO.StreamWriter(sOutputFileName))
                    {
                        swOutput.Write(sContent);
                        swOutput.Close();
                    }
                }
                else
                {
                    System.Text.UnicodeEncoding oUEncoding = new System.Text.UnicodeEncoding();
                    System.IO.File.WriteAllBytes(sOutputFileName, oUEncoding.GetBytes(sContent));
                }
                return true;
            }
            catch (Exception Ex)
            {
                MessageBox.Show("Error in main exception in WriteFile() with ... " + Ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Checks a gzip-compressed file whose decompressed bytes start with a user ID and a
        /// password of iUidPwdLen characters each, followed by an encoded CMS signed message. The
        /// embedded credentials must equal sUid and sPwd exactly before the signature is checked.
        /// The signed content is returned as UTF-8 text in sContent and the certificates as text in
        /// sRtnCertDtl. Every outcome is reported through sRtnMsg and the bool, not by exception or
        /// message box.
        /// </summary>
        public bool VerifyX509CertFile(String sSignedFile, String sUid, String sPwd, int iUidPwdLen, ref String sContent, ref String sRtnMsg, ref String sRtnCertDtl)
        {
            FileStream fileIn = null;
            try
            {
                int offset = 0;
                SignedCms sc = new SignedCms();
                MemoryStream ms = new MemoryStream();
                byte[] buffer = new byte[8192];
                sRtnCertDtl = "";
                sRtnMsg = "";
                sContent = "";
                fileIn = new FileStream(sSignedFile, FileMode.Open, FileAccess.Read, FileShare.Read);
                // The whole decompressed stream is buffered in memory before any parsing. Read
                // returns 0 at the end, which ends the loop after a harmless empty write.
                GZipStream decompress = new GZipStream(fileIn, CompressionMode.Decompress);

                do
                {
                    offset = decompress.Read(buffer, 0, buffer.Length);
                    ms.Write(buffer, 0, offset);
                } while (offset > 0);

                byte[] memBuffer = ms.ToArray();

                // The prefix takes iUidPwdLen * 2 bytes, and with a single-byte code page each
                // byte is one character. With iUidPwdLen 8, bytes 0-7 are the user ID, bytes 8-15
                // the password, and the CMS data starts at byte 16. A negative length or one
                // larger than the data throws and is reported in sRtnMsg.
                byte[] data = new byte[memBuffer.Length - (iUidPwdLen * 2)];

                byte[] UidPwd = new byte[iUidPwdLen * 2];

                System.Array.Copy(memBuffer, iUidPwdLen * 2, data, 0, data.Length);

                System.Array.Copy(memBuffer, 0, UidPwd, 0, (iUidPwdLen * 2));

                String sUidPwd;
                String sLoginUid;
                String sLoginPwd;

                sUidPwd = System.Text.Encoding.Default.GetString(UidPwd);
                sLoginUid = sUidPwd.Substring(0, iUidPwdLen);
                sLoginPwd = sUidPwd.Substring(iUidPwdLen, iUidPwdLen);
                // The comparison is ordinal and case-sensitive, and a mismatch returns before the
                // signature is examined.
                if (sLoginUid != sUid)
                {
                    sRtnMsg = "Invalid UserId";
                    fileIn.Close();
                    return false;
                }

                if (sLoginPwd != sPwd)
                {
                    sRtnMsg = "Invalid User Passowrd";
                    fileIn.Close();
                    return false;
                }


                try
                {
                    sc.Decode(data);
                    // CheckSignature(true) verifies only the signatures, not the certificate chain
                    // or its trust.
                    sc.CheckSignature(true);
                }
                catch (Exception Ex)
                {
                    sRtnMsg = "Error while verifying signature. Error : " + Ex.Message + ".";
                    fileIn.Close();
                    return false;
                }

                sContent = System.Text.Encoding.UTF8.GetString(sc.ContentInfo.Content);
                sRtnMsg = "Signature Verified successfully.";
                int i;
                try
                {
                    // The last certificate in the collection is reported with subject, issuer and
                    // expiry, then the rest from the end backward with issuer and expiry only. An
                    // empty collection makes the index -1 throw; that replaces only the details
                    // text, and the method still returns true.
                    sRtnCertDtl = "\r\n-" + sc.Certificates[sc.Certificates.Count - 1].Subject + "\r\n" + sc.Certificates[sc.Certificates.Count - 1].Issuer + ", Expiry Date :" + sc.Certificates[sc.Certificates.Count - 1].NotAfter.ToString("dd/MM/yyyy ") + sc.Certificates[sc.Certificates.Count - 1].NotAfter.ToLongTimeString() + ".";
                    for (i = sc.Certificates.Count - 2; i >= 0; i--)
                    {
                        sRtnCertDtl = sRtnCertDtl + "\r\n-" + sc.Certificates[i].Issuer + ", Expiry Date :" + sc.Certificates[i].NotAfter.ToString("dd/MM/yyyy ") + sc.Certificates[i].NotAfter.ToLongTimeString() + ".";
                    }
                }
                catch (Exception Ex)
                {
                    sRtnCertDtl = "Error while getting certificate details. Error: " + Ex.Message;
                }

                fileIn.Close();
                return true;

            }
            catch (Exception Ex)
            {
                if (fileIn != null)
                {
                    fileIn.Close();
                }
                sRtnMsg = "Error while verifying signature. Error : " + Ex.Message + ".";
                return false;
            }


        }
    }
}
