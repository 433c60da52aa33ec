/*
 * Password encryption used by CCommon. The FT algorithm is the one in
 * EhastaksharCommon.CEncryptDecrypt.Decrypt: each character is averaged with a key character
 * (System1) and the lost half bit goes to a parity string (System2), which decryption needs
 * back. Decrypt reads a stored password kept as that cipher text followed by its parity
 * digits, keyed by the ApplicationID, and hands it back as Unicode bytes and as text.
 */
using System;
using System.Text;

namespace ZalsaLix
{
    public class CEncryptDecrypt
    {
        private string m_sApplicationID = "";

        public CEncryptDecrypt(bool p_vbolFlag)
        {
        }

        public string ApplicationID
        {
            get { return m_sApplicationID; }
            set { m_sApplicationID = value; }
        }

        /// <summary>
        /// Encrypts p_vsPassword with the key p_vsSystem1; the parity digits come back in
        /// p_rsSystem2. Returns "" on failure.
        /// </summary>
        public string FTAlgoEncrypt(string p_vsSystem1, string p_vsPassword, ref string p_rsSystem2)
        {
            p_rsSystem2 = "";
            return EhastaksharCommon.CEncryptDecrypt.Decrypt(p_vsPassword, p_vsSystem1, ref p_rsSystem2, true);
        }

        /// <summary>
        /// Decrypts p_vsEncrypted with the key p_vsSystem1 and the parity digits p_vsSystem2.
        /// Returns "" on failure.
        /// </summary>
        public string FTAlgoDecrypt(string p_vsSystem1, string p_vsEncrypted, string p_vsSystem2)
        {
            if (p_vsSystem2 == null || p_vsEncrypted == null || p_vsSystem2.Length != p_vsEncrypted.Length)
            {
                return "";
            }
            return EhastaksharCommon.CEncryptDecrypt.Decrypt(p_vsEncrypted, p_vsSystem1, ref p_vsSystem2, false);
        }

        /// <summary>
        /// Decrypts a stored password (cipher text followed by its parity digits, keyed by
        /// ApplicationID). Returns 0 with the password in p_rbPassword (Unicode) and
        /// p_rsPassword, or -1 with p_rsErrorDesc.
        /// </summary>
        public long Decrypt(string p_vsEncrypted, ref byte[] p_rbPassword, ref string p_rsPassword, ref string p_rsErrorDesc)
        {
            int l_iLength;
            string l_sPassword;
            try
            {
                if (m_sApplicationID == null || m_sApplicationID.Trim() == "")
                {
                    p_rsErrorDesc = "ApplicationID is not set";
                    return -1;
                }
                if (p_vsEncrypted == null || p_vsEncrypted.Length == 0 || p_vsEncrypted.Length % 2 != 0)
                {
                    p_rsErrorDesc = "Invalid encrypted password";
                    return -1;
                }
                l_iLength = p_vsEncrypted.Length / 2;
                l_sPassword = FTAlgoDecrypt(m_sApplicationID, p_vsEncrypted.Substring(0, l_iLength), p_vsEncrypted.Substring(l_iLength));
                if (l_sPassword == "")
                {
                    p_rsErrorDesc = "Invalid encrypted password";
                    return -1;
                }
                p_rsPassword = l_sPassword;
                p_rbPassword = Encoding.Unicode.GetBytes(l_sPassword);
                p_rsErrorDesc = "";
            }
            catch (Exception ex)
            {
                p_rsErrorDesc = ex.Message;
                return -1;
            }
            return 0;
        }
    }
}
