// Stand-in for FTILPDFSigning.SignPDF (the maker's PDF signing library): signs a PDF with the given
// certificate through the PDFsharp package (PdfSharp.Pdf.Signatures, a PKCS#7 signature in the PDF).
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using PdfSharp.Pdf.Signatures;

namespace FTILPDFSigning
{
    public class SignPDF
    {
        #region Return codes of InitSignPDF
        private const long Success = 0;
        private const long Failure = -1;
        private const long IncorrectCertificatePassword = -1100;
        #endregion

        private static readonly object m_objFontLock = new object();
        private string m_sSourceFile = "";
        private string m_sSignedFile = "";
        private X509Certificate2 m_objCertificate;
        private XRect m_rcSignature = new XRect(0, 0, 100, 50);

        /// <summary>
        ///     Prepares signing p_sSourceFile into p_sSignedFile with the certificate and private key of
        ///     the PKCS#12 (.pfx) file p_sCertificate, opened with p_sNameAsPerReg (the name the
        ///     certificate is registered under) as its password.
        ///     Returns 0, -1100 when the name does not open the certificate file, -1 otherwise.
        /// </summary>
        public long InitSignPDF(string p_sSourceFile, string p_sSignedFile, string p_sNameAsPerReg, string p_sCertificate)
        {
            m_objCertificate = null;
            if (!File.Exists(p_sSourceFile) || !File.Exists(p_sCertificate))
                return Failure;
            try
            {
                m_objCertificate = new X509Certificate2(p_sCertificate, p_sNameAsPerReg);
            }
            catch (CryptographicException)
            {
                return IncorrectCertificatePassword;
            }
            if (!m_objCertificate.HasPrivateKey)
            {
                m_objCertificate = null;
                return Failure;
            }
            m_sSourceFile = p_sSourceFile;
            m_sSignedFile = p_sSignedFile;
            return Success;
        }

        /// <summary>The signature box on the first page, in points from the page's lower-left corner.</summary>
        public void SetSignatureLocation(long p_lLeft, long p_lBottom, long p_lRight, long p_lTop)
        {
            m_rcSignature = new XRect(new XPoint(p_lLeft, p_lBottom), new XPoint(p_lRight, p_lTop));
        }

        /// <summary>Writes the signed PDF; p_bVisible draws the signature box, p_bPasswordProtect
        /// encrypts the PDF with p_sUserPassword as the password that opens it.</summary>
        public void Sign(string p_sReason, string p_sContactInfo, string p_sLocation, bool p_bVisible, bool p_bPasswordProtect, string p_sUserPassword)
        {
            if (m_objCertificate == null)
                throw new InvalidOperationException("The PDF signer is not set (InitSignPDF).");
            lock (m_objFontLock)
            {
                if (GlobalFontSettings.FontResolver == null && GlobalFontSettings.FallbackFontResolver == null)
                    GlobalFontSettings.FallbackFontResolver = new PdfSharp.Snippets.Font.FailsafeFontResolver();
            }
            using (PdfDocument l_objDocument = PdfReader.Open(m_sSourceFile, PdfDocumentOpenMode.Modify))
            {
                DigitalSignatureOptions l_objOptions = new DigitalSignatureOptions
                {
                    Reason = p_sReason,
                    ContactInfo = p_sContactInfo,
                    Location = p_sLocation,
                    PageIndex = 0,
                    Rectangle = p_bVisible ? m_rcSignature : new XRect(0, 0, 0, 0)
                };
                DigitalSignatureHandler.ForDocument(l_objDocument, new PdfSharpDefaultSigner(m_objCertificate, PdfMessageDigestType.SHA256, null), l_objOptions);
                if (p_bPasswordProtect)
                    l_objDocument.SecuritySettings.UserPassword = p_sUserPassword;
                l_objDocument.Save(m_sSignedFile);
            }
        }
    }
}
