/*
 * Decryption of the passwords and codes that cThreadProcess reads from fixed-width fields (the
 * client password of ClientMaster, the Outlook password of ClientRegistration, the mail component's
 * code of the config): the stored form of CEncryptDecrypt (FT cipher text followed by its parity
 * digits), left-padded with blanks to the field's width (100), keyed by a seed instead of the
 * ApplicationID.
 */
using System;

namespace ZalsaLix
{
    public static class CEncryptDecrypDerivatives
    {
        /// <summary>
        /// Decrypts p_vsEncrypted (blank-padded on the left) with the key p_vsSeed.
        /// Throws an ArgumentException when the value cannot be decrypted.
        /// </summary>
        public static string Decrypt(string p_vsEncrypted, string p_vsSeed)
        {
            byte[] l_arrPassword = null;
            string l_sPassword = "";
            string l_sErrorDesc = "";
            CEncryptDecrypt l_objEncryptDecrypt = new CEncryptDecrypt(true);
            l_objEncryptDecrypt.ApplicationID = p_vsSeed;
            if (l_objEncryptDecrypt.Decrypt(p_vsEncrypted.TrimStart(' '), ref l_arrPassword, ref l_sPassword, ref l_sErrorDesc) != 0)
            {
                throw new ArgumentException(l_sErrorDesc);
            }
            return l_sPassword;
        }
    }
}
