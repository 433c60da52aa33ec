// Stand-in for CAPICOM (the COM signing library): SignedData, Signer, Certificate, Attribute and
// their collections, on System.Security.Cryptography.Pkcs (SignedCms, PKCS#7) and X509.
// Content is a string signed as its UTF-16 bytes; collections are 1-based, as the callers index them.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace CAPICOM
{
    #region Certificate
    /// <summary>An X.509 certificate (with its private key when loaded from a PKCS#12 file).</summary>
    public class Certificate
    {
        private X509Certificate2 m_objX509;

        public Certificate()
        {
        }

        internal Certificate(X509Certificate2 p_objX509)
        {
            m_objX509 = p_objX509;
        }

        internal X509Certificate2 X509
        {
            get
            {
                if (m_objX509 == null)
                    throw new CryptographicException("The certificate object is empty.");
                return m_objX509;
            }
        }

        /// <summary>Loads a certificate and its private key from a PKCS#12 (.pfx) file; used by the
        /// calling program that hands cThreadProcess its Signer.</summary>
        public void Load(string FileName, string Password)
        {
            m_objX509 = new X509Certificate2(FileName, Password);
        }

        public string SubjectName
        {
            get { return X509.Subject; }
        }

        public string IssuerName
        {
            get { return X509.Issuer; }
        }

        public DateTime ValidToDate
        {
            get { return X509.NotAfter; }
        }

        public string GetInfo(CAPICOM_CERT_INFO_TYPE InfoType)
        {
            // InfoType is ignored, so every call returns the subject's simple name. CAPICOM
            // instead returns whichever item the info type asks for.
            return X509.GetNameInfo(X509NameType.SimpleName, false);
        }
    }

    /// <summary>The certificates of a signer's chain, the signer's own first.</summary>
    public class Certificates
    {
        private readonly List<Certificate> m_lstItems = new List<Certificate>();

        internal void Add(Certificate p_objCertificate)
        {
            m_lstItems.Add(p_objCertificate);
        }

        public int Count
        {
            get { return m_lstItems.Count; }
        }

        public Certificate this[int Index]
        {
            get { return m_lstItems[Index - 1]; }
        }
    }

    public class Chain
    {
        private readonly Certificates m_objCertificates = new Certificates();

        public Certificates Certificates
        {
            get { return m_objCertificates; }
        }
    }
    #endregion

    #region Attribute
    public class Attribute
    {
        public CAPICOM_ATTRIBUTE Name { get; set; }

        public object Value { get; set; }
    }

    public class AttributeClass : Attribute
    {
    }

    public class Attributes
    {
        private readonly List<Attribute> m_lstItems = new List<Attribute>();

        internal List<Attribute> Items
        {
            get { return m_lstItems; }
        }

        public void Add(Attribute pVal)
        {
            m_lstItems.Add(pVal);
        }

        public void Clear()
        {
            m_lstItems.Clear();
        }
    }
    #endregion

    #region Signer
    public class Signer
    {
        private readonly Attributes m_objAuthenticatedAttributes = new Attributes();
        private readonly Chain m_objChain = new Chain();

        public Signer()
        {
        }

        /// <summary>The signer of a verified message: its certificate, then the message's other certificates.</summary>
        internal Signer(SignerInfo p_objSignerInfo, X509Certificate2Collection p_colCertificates)
        {
            Certificate = new Certificate(p_objSignerInfo.Certificate);
            m_objChain.Certificates.Add(Certificate);
            // The chain is only the signer's certificate followed by the message's other
            // certificates, in the order they are stored. Unlike CAPICOM, no chain is built or
            // validated from the system stores, so an unrelated certificate in the message also
            // lands here.
            foreach (X509Certificate2 l_objX509 in p_colCertificates)
            {
                if (l_objX509.Thumbprint != p_objSignerInfo.Certificate.Thumbprint)
                    m_objChain.Certificates.Add(new Certificate(l_objX509));
            }
        }

        public Certificate Certificate { get; set; }

        public Attributes AuthenticatedAttributes
        {
            get { return m_objAuthenticatedAttributes; }
        }

        public Chain Chain
        {
            get { return m_objChain; }
        }
    }

    public class SignerClass : Signer
    {
    }

    public class Signers
    {
        private readonly List<Signer> m_lstItems = new List<Signer>();

        internal void Add(Signer p_objSigner)
        {
            m_lstItems.Add(p_objSigner);
        }

        public int Count
        {
            get { return m_lstItems.Count; }
        }

        public Signer this[int Index]
        {
            get { return m_lstItems[Index - 1]; }
        }
    }
    #endregion

    #region SignedData
    /// <summary>PKCS#7 signed data over the Content string.</summary>
    public class SignedData
    {
        private string m_sContent = "";
        private Signers m_objSigners = new Signers();

        public string Content
        {
            get { return m_sContent; }
            set { m_sContent = value ?? ""; }
        }

        public Signers Signers
        {
            get { return m_objSigners; }
        }

        /// <summary>Signs Content with the signer's certificate (and its signing-time attribute);
        /// bDetached leaves the content out of the message.</summary>
        public string Sign(Signer pSigner, bool bDetached, CAPICOM_ENCODING_TYPE EncodingType)
        {
            if (pSigner == null || pSigner.Certificate == null)
                throw new CryptographicException("No signer certificate was given.");
            SignedCms l_objCms = new SignedCms(new ContentInfo(Encoding.Unicode.GetBytes(m_sContent)), bDetached);
            CmsSigner l_objCmsSigner = new CmsSigner(pSigner.Certificate.X509);
            // Only the signer's own certificate is embedded in the message. CAPICOM's default
            // signer options embed the whole chain except the root, so a verifier that needs
            // intermediate certificates will not find them in these messages.
            l_objCmsSigner.IncludeOption = X509IncludeOption.EndCertOnly;
            foreach (Attribute l_objAttribute in pSigner.AuthenticatedAttributes.Items)
            {
                if (l_objAttribute.Name == CAPICOM_ATTRIBUTE.CAPICOM_AUTHENTICATED_ATTRIBUTE_SIGNING_TIME)
                    l_objCmsSigner.SignedAttributes.Add(new Pkcs9SigningTime(Convert.ToDateTime(l_objAttribute.Value)));
            }
            l_objCms.ComputeSignature(l_objCmsSigner, true);
            return Encode(l_objCms.Encode(), EncodingType);
        }

        /// <summary>Checks the signature (throws when it does not hold) and fills Signers; an attached
        /// message also sets Content, a detached one is checked against the Content already set.</summary>
        public void Verify(string SignedMessage, bool bDetached, CAPICOM_SIGNED_DATA_VERIFY_FLAG VerifyFlag)
        {
            byte[] l_arrMessage = Decode(SignedMessage);
            SignedCms l_objCms = bDetached ? new SignedCms(new ContentInfo(Encoding.Unicode.GetBytes(m_sContent)), true) : new SignedCms();
            l_objCms.Decode(l_arrMessage);
            l_objCms.CheckSignature(VerifyFlag == CAPICOM_SIGNED_DATA_VERIFY_FLAG.CAPICOM_VERIFY_SIGNATURE_ONLY);
            if (!bDetached)
                m_sContent = Encoding.Unicode.GetString(l_objCms.ContentInfo.Content);
            m_objSigners = new Signers();
            foreach (SignerInfo l_objSignerInfo in l_objCms.SignerInfos)
                m_objSigners.Add(new Signer(l_objSignerInfo, l_objCms.Certificates));
        }

        internal static string Encode(byte[] p_arrData, CAPICOM_ENCODING_TYPE p_enEncoding)
        {
            if (p_enEncoding == CAPICOM_ENCODING_TYPE.CAPICOM_ENCODE_BASE64)
                return Convert.ToBase64String(p_arrData);
            char[] l_arrChars = new char[p_arrData.Length];
            for (int i = 0; i < p_arrData.Length; i++)
                l_arrChars[i] = (char)p_arrData[i];
            return new string(l_arrChars);
        }

        /// <summary>Base64 text, or else one byte per character (binary encoding).</summary>
        internal static byte[] Decode(string p_sData)
        {
            if (string.IsNullOrEmpty(p_sData))
                throw new CryptographicException("The message is empty.");
            try
            {
                return Convert.FromBase64String(p_sData);
            }
            catch (FormatException)
            {
                byte[] l_arrData = new byte[p_sData.Length];
                for (int i = 0; i < p_sData.Length; i++)
                {
                    if (p_sData[i] > 0xFF)
                        throw new CryptographicException("The message is neither base64 nor binary encoded.");
                    l_arrData[i] = (byte)p_sData[i];
                }
                return l_arrData;
            }
        }
    }

    public class SignedDataClass : SignedData
    {
    }
    #endregion
}
