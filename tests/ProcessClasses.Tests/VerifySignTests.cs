/*
 * Tests cVerifySign against files built the way the signing side writes them: a .NET CMS message
 * gzipped behind the padded user id and password, or a CAPICOM base64 signature that is
 * password-zipped, password-encrypted, or detached from its content. The helpers NetFile,
 * CapicomSigned and CapicomFile produce these inputs in a per-test temporary directory, and Verify
 * calls VerifyFile with the option set used by most tests. Tests that may raise message boxes run
 * their calls inside Dialogs.Dismiss and check the text it returns. Content written to the system
 * temp folder under its embedded name is deleted by each test itself, because Dispose only removes
 * the per-test directory.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using CAPICOM;
using EhastaksharCommon.ProcessClasses;
using XceedZipLib;
using ZalsaLix.Common;
using Xunit;

namespace ProcessClasses.Tests
{
    /// <summary>cVerifySign (J27, J28) on files signed the way cThreadProcess signs them.</summary>
    [Collection("Message boxes")] // Dialogs.Dismiss answers every open message box: one class at a time.
    public class VerifySignTests : IDisposable
    {
        /// <summary>
        /// Signing certificate for every helper; both SignedCms and CAPICOM open it with the
        /// password "test".
        /// </summary>
        private static readonly string Pfx = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestData", "TestSigner.pfx");
        // cThreadProcess pads the client code and password with '*' to 20 characters (system parameter 43).
        private const string Uid = "C001****************";
        private const string Pwd = "secret**************";
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own Guid-named
        /// directory, which Dispose deletes recursively.
        /// </summary>
        private readonly string m_sDir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "VerifySignTests", Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose()
        {
            Directory.Delete(m_sDir, true);
        }

        /// <summary>.NET mode: GZip of user id, password and the PKCS#7 signed content (.FTIL).</summary>
        private string NetFile(byte[] p_arrContent, bool p_bTamper = false)
        {
            // SignedCms built from a ContentInfo alone is not detached, so the content travels
            // inside the encoded message and the verifier can return it.
            SignedCms l_objCms = new SignedCms(new ContentInfo(p_arrContent));
            // The second argument is silent mode, so no certificate or PIN prompt is shown during
            // the test run.
            l_objCms.ComputeSignature(new CmsSigner(new X509Certificate2(Pfx, "test")), true);
            byte[] l_arrSigned = l_objCms.Encode();
            // Flipping the lowest bit of the third-last byte of the encoded message corrupts it,
            // so verification must fail without the user id or password check being involved.
            if (p_bTamper)
                l_arrSigned[l_arrSigned.Length - 3] ^= 1;
            string l_sFile = Path.Combine(m_sDir, "C001_Bill_Signed.FTIL");
            using (GZipStream l_objZip = new GZipStream(File.Create(l_sFile), CompressionMode.Compress))
            {
                // Uid and Pwd are 20 ASCII characters each, so exactly 40 bytes of header come
                // before the signed message.
                l_objZip.Write(Encoding.Default.GetBytes(Uid + Pwd), 0, 40);
                l_objZip.Write(l_arrSigned, 0, l_arrSigned.Length);
            }
            return l_sFile;
        }

        /// <summary>CAPICOM mode: the content with its file-name suffix signed (base64); detached leaves the content out.</summary>
        private static string CapicomSigned(string p_sContent, bool p_bDetached = false)
        {
            Signer l_objSigner = new Signer { Certificate = new Certificate() };
            l_objSigner.Certificate.Load(Pfx, "test");
            l_objSigner.AuthenticatedAttributes.Add(new CAPICOM.Attribute { Name = CAPICOM_ATTRIBUTE.CAPICOM_AUTHENTICATED_ATTRIBUTE_SIGNING_TIME, Value = DateTime.Now });
            // The last argument picks base64 output, so the result is a string that
            // File.WriteAllText can store and EncryptedData can take as Content.
            return new SignedData { Content = p_sContent }.Sign(l_objSigner, p_bDetached, CAPICOM_ENCODING_TYPE.CAPICOM_ENCODE_BASE64);
        }

        /// <summary>The signed file zipped with the password.</summary>
        private string CapicomFile(string p_sContent)
        {
            string l_sSigned = Path.Combine(m_sDir, "C001_Bill_Signed.txt");
            File.WriteAllText(l_sSigned, CapicomSigned(p_sContent));
            // PreservePaths false stores only the file name in the archive, and the archive takes
            // the signed file's name with the .FTIL extension.
            XceedZip l_objZip = new XceedZip { PreservePaths = false, EncryptionPassword = Pwd, FilesToProcess = l_sSigned, ZipFilename = Path.ChangeExtension(l_sSigned, ".FTIL") };
            Assert.Equal(xcdError.xerSuccess, l_objZip.Zip());
            // Only the encrypted archive is left, so the verifier has to unzip it with the
            // password to reach the signature.
            File.Delete(l_sSigned);
            return l_objZip.ZipFilename;
        }

        /// <summary>A zipped file is unzipped; one that is not zipped is decrypted, as SignFile encrypts exactly when it does not zip.</summary>
        private static bool Verify(string p_sFile, string p_sPwd, ref string[] p_arrCerts, ref string p_sErr, bool p_bZipped = true, string p_sOut = "out")
        {
            // The flag before the algorithms and the last flag are always opposite: a zipped input
            // is unzipped and not decrypted, an unzipped one is decrypted.
            return new cVerifySign().VerifyFile(p_sFile, false, false, ref p_arrCerts, p_sOut, ref p_sErr, false, Uid, p_sPwd, !p_bZipped,
                CDSF_HASH_ALGORITHM.HASH_ALGORITHM_SHA1, CDSF_ENCRYPTION_ALGORITHM.ENCRYPTION_ALGORITHM_DES, p_bZipped);
        }

        [Fact]
        public void J27_VerifyX509CertFileGivesTheContentAndTheCertificate()
        {
            // More than the 8 KB read buffer: the whole signed message must be read back.
            string l_sBill = new string('B', 20000) + " end";
            string l_sContent = "", l_sMsg = "", l_sCert = "";

            // 20 matches the padded length of Uid and Pwd; on failure the returned message is
            // shown as the assertion text.
            Assert.True(new cVerifySign().VerifyX509CertFile(NetFile(Encoding.UTF8.GetBytes(l_sBill)), Uid, Pwd, 20, ref l_sContent, ref l_sMsg, ref l_sCert), l_sMsg);
            Assert.Equal(l_sBill, l_sContent);
            Assert.Equal("Signature Verified successfully.", l_sMsg);
            Assert.Contains("CN=Test Signer", l_sCert);
        }

        [Fact]
        public void X509File_WrongUserIdOrPasswordOrTamperedSignatureIsRefused()
        {
            string l_sFile = NetFile(Encoding.UTF8.GetBytes("Bill")), l_sContent = "", l_sMsg = "", l_sCert = "";
            cVerifySign l_objVerify = new cVerifySign();

            // Only the client code differs, so the refusal comes from the user id part of the
            // 40-byte header.
            Assert.False(l_objVerify.VerifyX509CertFile(l_sFile, "C002****************", Pwd, 20, ref l_sContent, ref l_sMsg, ref l_sCert));
            Assert.Equal("Invalid UserId", l_sMsg);
            // The password differs from Pwd only in the case of one letter, which is enough for it
            // to be refused.
            Assert.False(l_objVerify.VerifyX509CertFile(l_sFile, Uid, "secreT**************", 20, ref l_sContent, ref l_sMsg, ref l_sCert));
            Assert.Equal("Invalid User Passowrd", l_sMsg);
            Assert.False(l_objVerify.VerifyX509CertFile(NetFile(Encoding.UTF8.GetBytes("Bill"), true), Uid, Pwd, 20, ref l_sContent, ref l_sMsg, ref l_sCert));
            Assert.StartsWith("Error while verifying signature.", l_sMsg);
            // The tampered run must leave no content behind, even though earlier calls shared the
            // same ref variables.
            Assert.Equal("", l_sContent);
        }

        [Fact]
        public void J28_VerifyFileUnzipsChecksAndWritesTheContent_DecryptMessage()
        {
            string l_sOut = Path.Combine(Path.GetTempPath(), "PCT_C001_Bill.txt");
            string[] l_arrCerts = null;
            string l_sErr = "";
            bool l_bOk = false;

            // The content ends with "PCT_C001_Bill.txt17": a file name followed by its length in
            // two digits (17). Verify reads it back and writes "Bill for C001" to that name under
            // the temp path.
            string l_sShown = Dialogs.Dismiss(() => l_bOk = Verify(CapicomFile("Bill for C001" + "PCT_C001_Bill.txt17"), Pwd, ref l_arrCerts, ref l_sErr));
            Assert.True(l_bOk, l_sErr + l_sShown);
            Assert.StartsWith("File Verified successfully.", l_sShown);
            Assert.Equal("Bill for C001", File.ReadAllText(l_sOut));
            // l_sErr carries the progress text, and its last part names the file the content went
            // to.
            Assert.EndsWith("Original content written to file: " + l_sOut, l_sErr);
            Assert.Contains("CN=Test Signer", l_arrCerts[0]);
            File.Delete(l_sOut);

            // DecryptMessage reads what cThreadProcess's EncryptMessage writes.
            EncryptedData l_objData = new EncryptedData { Content = "signed message" };
            // The plain string "HASH" is the secret, and DecryptMessage below is given the same
            // string.
            l_objData.SetSecret("HASH", CAPICOM_SECRET_TYPE.CAPICOM_SECRET_PASSWORD);
            string l_sPlain = "";
            Assert.True(new cVerifySign().DecryptMessage("HASH", l_objData.Encrypt(CAPICOM_ENCODING_TYPE.CAPICOM_ENCODE_BASE64), ref l_sPlain, CDSF_ENCRYPTION_ALGORITHM.ENCRYPTION_ALGORITHM_DES));
            Assert.Equal("signed message", l_sPlain);
        }

        [Fact]
        public void VerifyFileWithoutUnzipDecryptsTheSignedFile_AWrongPasswordIsRefused()
        {
            // As SignFile writes it without the zip step: the signed message encrypted with the hash of user id and password.
            HashedData l_objHash = new HashedData { Algorithm = CAPICOM_HASH_ALGORITHM.CAPICOM_HASH_ALGORITHM_SHA1 };
            l_objHash.Hash(Uid + Pwd);
            // The signed base64 message is encrypted with the SHA-1 hash of Uid + Pwd, so the
            // password given to Verify decides whether decryption can succeed.
            EncryptedData l_objData = new EncryptedData { Content = CapicomSigned("Bill for C001" + "PCT_C001_Bill.txt17") };
            l_objData.SetSecret(l_objHash.Value, CAPICOM_SECRET_TYPE.CAPICOM_SECRET_PASSWORD);
            string l_sFile = Path.Combine(m_sDir, "C001_Bill_Signed.txt"), l_sOut = Path.Combine(Path.GetTempPath(), "PCT_C001_Bill.txt"), l_sErr = "";
            File.WriteAllText(l_sFile, l_objData.Encrypt(CAPICOM_ENCODING_TYPE.CAPICOM_ENCODE_BASE64));
            string[] l_arrCerts = null;
            bool l_bOk = false;
            // Right password first, then a wrong one of the same padded length; the same file is
            // used in both passes.
            foreach (string l_sPwd in new[] { Pwd, "wrong***************" })
            {
                string l_sShown = Dialogs.Dismiss(() => l_bOk = Verify(l_sFile, l_sPwd, ref l_arrCerts, ref l_sErr, false));
                Assert.Equal(l_sPwd == Pwd, l_bOk);
                Assert.Equal(l_sPwd == Pwd, l_sShown.StartsWith("File Verified successfully."));
                Assert.Equal(l_sPwd == Pwd, File.Exists(l_sOut) && File.ReadAllText(l_sOut) == "Bill for C001");
                // Deleting the output after each pass keeps the correct-password run from making
                // the wrong-password pass appear to have written the file.
                File.Delete(l_sOut);
            }
        }

        [Fact]
        public void VerifyFileWithNoOutputNameWritesTheContentUnderItsEmbeddedName()
        {
            string l_sOut = Path.Combine(Path.GetTempPath(), "PCT_C001_Bill.txt");
            string[] l_arrCerts = null;
            string l_sErr = "";
            bool l_bOk = false;

            // An empty output name makes VerifyFile fall back to the name embedded in the content
            // suffix, so the same temp path is expected.
            string l_sShown = Dialogs.Dismiss(() => l_bOk = Verify(CapicomFile("Bill for C001" + "PCT_C001_Bill.txt17"), Pwd, ref l_arrCerts, ref l_sErr, true, ""));
            Assert.True(l_bOk, l_sErr + l_sShown);
            Assert.Equal("Bill for C001", File.ReadAllText(l_sOut));
            File.Delete(l_sOut);
        }

        [Fact]
        public void VerifyFileWithSeparateSignatureChecksTheOriginalFile()
        {
            // As SignFile writes it in separate mode: the hash of user id and password before the content, signed detached.
            HashedData l_objHash = new HashedData { Algorithm = CAPICOM_HASH_ALGORITHM.CAPICOM_HASH_ALGORITHM_SHA1 };
            l_objHash.Hash(Uid + Pwd);
            string l_sFile = Path.Combine(m_sDir, "C001_Bill.html"), l_sSignature = Path.Combine(m_sDir, "C001_Bill_Signature.html"), l_sErr = "";
            File.WriteAllText(l_sFile, "Bill for C001");
            // The detached signature covers the hash value followed by the content, while the file
            // on disk holds only the content, so the verifier has to rebuild the same prefix from
            // Uid and Pwd.
            File.WriteAllText(l_sSignature, CapicomSigned(l_objHash.Value + "Bill for C001", true));
            string[] l_arrCerts = null;
            bool l_bOk = false;
            foreach (string l_sContent in new[] { "Bill for C001", "Bill for C002" })
            {
                // The second pass changes the content after signing, so the detached signature no
                // longer matches it.
                File.WriteAllText(l_sFile, l_sContent);
                // Separate mode is switched on and neither unzip nor decrypt is used; the
                // signature file is passed as both the input and the output name.
                string l_sShown = Dialogs.Dismiss(() => l_bOk = new cVerifySign().VerifyFile(l_sSignature, true, false, ref l_arrCerts, l_sSignature, ref l_sErr, false, Uid, Pwd, false,
                    CDSF_HASH_ALGORITHM.HASH_ALGORITHM_SHA1, CDSF_ENCRYPTION_ALGORITHM.ENCRYPTION_ALGORITHM_DES, false));
                Assert.Equal(l_sContent == "Bill for C001", l_bOk);
                Assert.Equal(l_sContent == "Bill for C001", l_sShown.StartsWith("File Verified successfully."));
            }
            // After both passes the error text still has to start with the success line that names
            // the original content file.
            Assert.StartsWith("File: " + l_sFile + " is verified.", l_sErr);
        }

        [Fact]
        public void CapicomFile_WrongPasswordIsRefused()
        {
            string[] l_arrCerts = null;
            string l_sErr = "", l_sPlain = "";
            bool l_bOk = true;
            EncryptedData l_objData = new EncryptedData { Content = "signed message" };
            l_objData.SetSecret("HASH", CAPICOM_SECRET_TYPE.CAPICOM_SECRET_PASSWORD);
            string l_sEncrypted = l_objData.Encrypt(CAPICOM_ENCODING_TYPE.CAPICOM_ENCODE_BASE64);

            string l_sFile = CapicomFile("Bill" + "PCT_Bill.txt12");
            // The archive was zipped with Pwd, so a different password makes the unzip step fail
            // before any signature check.
            string l_sShown = Dialogs.Dismiss(() => l_bOk = Verify(l_sFile, "wrong***************", ref l_arrCerts, ref l_sErr));
            Assert.False(l_bOk);
            Assert.Equal("The password does not match with the original password.\ncannot unzip file " + l_sFile + "\n", l_sShown);
            // No certificate is returned when the unzip fails, so the array keeps its initial
            // null.
            Assert.Null(l_arrCerts);
            Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), "PCT_Bill.txt")));
            // "HSAH" differs from the secret "HASH" that encrypted l_sEncrypted, so decryption
            // must fail and leave the plain text empty.
            l_sShown = Dialogs.Dismiss(() => l_bOk = new cVerifySign().DecryptMessage("HSAH", l_sEncrypted, ref l_sPlain, CDSF_ENCRYPTION_ALGORITHM.ENCRYPTION_ALGORITHM_DES));
            Assert.False(l_bOk);
            Assert.StartsWith("Error in main exception in DecryptMessage()", l_sShown);
            Assert.Equal("", l_sPlain);
        }

        [Fact]
        public void FileNameSuffix_ShortNamesArePaddedAndBadSuffixesRefused()
        {
            string l_sOut = Path.Combine(Path.GetTempPath(), "a.txt");
            string[] l_arrCerts = null;
            string l_sErr = "";
            bool l_bOk = false;

            // "a.txt05" is accepted: a five-character name needs a leading zero to fill the
            // two-digit length field.
            Dialogs.Dismiss(() => l_bOk = Verify(CapicomFile("Bill" + "a.txt05"), Pwd, ref l_arrCerts, ref l_sErr));
            Assert.True(l_bOk, l_sErr);
            Assert.Equal("Bill", File.ReadAllText(l_sOut));
            File.Delete(l_sOut);

            // "a.txt5" has a one-digit length field, and "..\a.txt08" has the correct length (8)
            // but contains a relative path, so both must be refused with the same message.
            foreach (string l_sBad in new[] { "Bill" + "a.txt5", "Bill" + @"..\a.txt08" })
            {
                Dialogs.Dismiss(() => l_bOk = Verify(CapicomFile(l_sBad), Pwd, ref l_arrCerts, ref l_sErr));
                Assert.False(l_bOk);
                Assert.Equal("Error while retreving filename from the message.", l_sErr);
            }
        }
    }
}
