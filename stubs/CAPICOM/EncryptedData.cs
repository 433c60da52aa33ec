// Stand-in for CAPICOM (the COM signing library): HashedData and EncryptedData on .NET's hash
// algorithms and ciphers. Strings are taken as their UTF-16 bytes.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace CAPICOM
{
    #region HashedData
    /// <summary>Hashes the strings given to Hash; Value is the digest in upper-case hex.</summary>
    public class HashedData
    {
        private readonly MemoryStream m_msData = new MemoryStream();

        public CAPICOM_HASH_ALGORITHM Algorithm { get; set; }

        public void Hash(string newVal)
        {
            byte[] l_arrData = Encoding.Unicode.GetBytes(newVal ?? "");
            m_msData.Write(l_arrData, 0, l_arrData.Length);
        }

        public string Value
        {
            get
            {
                HashAlgorithm l_objHash;
                switch (Algorithm)
                {
                    case CAPICOM_HASH_ALGORITHM.CAPICOM_HASH_ALGORITHM_SHA1: l_objHash = SHA1.Create(); break;
                    case CAPICOM_HASH_ALGORITHM.CAPICOM_HASH_ALGORITHM_MD5: l_objHash = MD5.Create(); break;
                    case CAPICOM_HASH_ALGORITHM.CAPICOM_HASH_ALGORITHM_SHA_256: l_objHash = SHA256.Create(); break;
                    case CAPICOM_HASH_ALGORITHM.CAPICOM_HASH_ALGORITHM_SHA_384: l_objHash = SHA384.Create(); break;
                    case CAPICOM_HASH_ALGORITHM.CAPICOM_HASH_ALGORITHM_SHA_512: l_objHash = SHA512.Create(); break;
                    // MD2 and MD4 end up at this throw, although CAPICOM hashes with both.
                    default: throw new CryptographicException("Hash algorithm " + Algorithm + " is not available.");
                }
                using (l_objHash)
                {
                    byte[] l_arrDigest = l_objHash.ComputeHash(m_msData.ToArray());
                    m_msData.SetLength(0);
                    return BitConverter.ToString(l_arrDigest).Replace("-", "");
                }
            }
        }
    }

    public class HashedDataClass : HashedData
    {
    }
    #endregion

    #region EncryptedData
    public class EncryptionAlgorithm
    {
        public CAPICOM_ENCRYPTION_ALGORITHM Name { get; set; } = CAPICOM_ENCRYPTION_ALGORITHM.CAPICOM_ENCRYPTION_ALGORITHM_DES;
    }

    /// <summary>
    ///     Password encryption of Content. The message holds the algorithm, a salt, the IV, the
    ///     ciphertext and an HMAC-SHA256 over them; the keys come from the password by PBKDF2.
    ///     Decrypt takes the algorithm from the message and refuses a wrong password (CryptographicException).
    /// </summary>
    public class EncryptedData
    {
        private const int SaltLength = 16;
        private const int MacLength = 32;
        private const int Iterations = 10000;
        private readonly EncryptionAlgorithm m_objAlgorithm = new EncryptionAlgorithm();
        private string m_sContent = "";
        private string m_sSecret;

        public string Content
        {
            get { return m_sContent; }
            set { m_sContent = value ?? ""; }
        }

        public EncryptionAlgorithm Algorithm
        {
            get { return m_objAlgorithm; }
        }

        public void SetSecret(string newVal, CAPICOM_SECRET_TYPE SecretType)
        {
            m_sSecret = newVal;
        }

        public string Encrypt(CAPICOM_ENCODING_TYPE EncodingType)
        {
            byte[] l_arrSalt = new byte[SaltLength];
            using (RandomNumberGenerator l_objRng = RandomNumberGenerator.Create())
                l_objRng.GetBytes(l_arrSalt);
            using (SymmetricAlgorithm l_objCipher = CreateCipher(m_objAlgorithm.Name))
            {
                byte[] l_arrMacKey = DeriveKeys(l_objCipher, l_arrSalt);
                l_objCipher.GenerateIV();
                MemoryStream l_msOut = new MemoryStream();
                // This stub defines its own message layout: algorithm byte, salt, IV, ciphertext
                // and HMAC. CAPICOM itself does not write this layout, so Decrypt here cannot read
                // messages made by the real library, and the real library cannot read these.
                l_msOut.WriteByte((byte)m_objAlgorithm.Name);
                l_msOut.Write(l_arrSalt, 0, l_arrSalt.Length);
                l_msOut.Write(l_objCipher.IV, 0, l_objCipher.IV.Length);
                byte[] l_arrPlain = Encoding.Unicode.GetBytes(m_sContent);
                using (ICryptoTransform l_objEncryptor = l_objCipher.CreateEncryptor())
                {
                    byte[] l_arrCipher = l_objEncryptor.TransformFinalBlock(l_arrPlain, 0, l_arrPlain.Length);
                    l_msOut.Write(l_arrCipher, 0, l_arrCipher.Length);
                }
                using (HMACSHA256 l_objMac = new HMACSHA256(l_arrMacKey))
                {
                    byte[] l_arrMac = l_objMac.ComputeHash(l_msOut.ToArray());
                    l_msOut.Write(l_arrMac, 0, l_arrMac.Length);
                }
                return SignedData.Encode(l_msOut.ToArray(), EncodingType);
            }
        }

        public void Decrypt(string EncryptedMessage)
        {
            byte[] l_arrMessage = SignedData.Decode(EncryptedMessage);
            if (l_arrMessage.Length < 1 + SaltLength + MacLength)
                throw new CryptographicException("The encrypted message is damaged.");
            using (SymmetricAlgorithm l_objCipher = CreateCipher((CAPICOM_ENCRYPTION_ALGORITHM)l_arrMessage[0]))
            {
                byte[] l_arrSalt = new byte[SaltLength];
                Array.Copy(l_arrMessage, 1, l_arrSalt, 0, SaltLength);
                byte[] l_arrMacKey = DeriveKeys(l_objCipher, l_arrSalt);
                int l_iIvLength = l_objCipher.BlockSize / 8;
                int l_iBodyLength = l_arrMessage.Length - MacLength;
                using (HMACSHA256 l_objMac = new HMACSHA256(l_arrMacKey))
                {
                    byte[] l_arrMac = l_objMac.ComputeHash(l_arrMessage, 0, l_iBodyLength);
                    int l_iDiff = 0;
                    for (int i = 0; i < MacLength; i++)
                        l_iDiff |= l_arrMac[i] ^ l_arrMessage[l_iBodyLength + i];
                    if (l_iDiff != 0)
                        throw new CryptographicException("The password is incorrect or the encrypted message is damaged.");
                }
                byte[] l_arrIv = new byte[l_iIvLength];
                Array.Copy(l_arrMessage, 1 + SaltLength, l_arrIv, 0, l_iIvLength);
                l_objCipher.IV = l_arrIv;
                int l_iStart = 1 + SaltLength + l_iIvLength;
                using (ICryptoTransform l_objDecryptor = l_objCipher.CreateDecryptor())
                {
                    byte[] l_arrPlain = l_objDecryptor.TransformFinalBlock(l_arrMessage, l_iStart, l_iBodyLength - l_iStart);
                    m_sContent = Encoding.Unicode.GetString(l_arrPlain);
                }
            }
        }

        /// <summary>Sets the cipher key from the secret and returns the MAC key.</summary>
        private byte[] DeriveKeys(SymmetricAlgorithm p_objCipher, byte[] p_arrSalt)
        {
            if (string.IsNullOrEmpty(m_sSecret))
                throw new CryptographicException("No password was set (SetSecret).");
            int l_iKeyLength = p_objCipher.KeySize / 8;
            using (Rfc2898DeriveBytes l_objKdf = new Rfc2898DeriveBytes(m_sSecret, p_arrSalt, Iterations))
            {
                byte[] l_arrKeys = l_objKdf.GetBytes(l_iKeyLength + MacLength);
                byte[] l_arrKey = new byte[l_iKeyLength];
                byte[] l_arrMacKey = new byte[MacLength];
                Array.Copy(l_arrKeys, 0, l_arrKey, 0, l_iKeyLength);
                Array.Copy(l_arrKeys, l_iKeyLength, l_arrMacKey, 0, MacLength);
                p_objCipher.Key = l_arrKey;
                return l_arrMacKey;
            }
        }

        private static SymmetricAlgorithm CreateCipher(CAPICOM_ENCRYPTION_ALGORITHM p_enAlgorithm)
        {
            SymmetricAlgorithm l_objCipher;
            // Each cipher gets a fixed key size here, and EncryptionAlgorithm in this stub has
            // only Name. CAPICOM's EncryptionAlgorithm also has a KeyLength property that chooses
            // the key size.
            switch (p_enAlgorithm)
            {
                case CAPICOM_ENCRYPTION_ALGORITHM.CAPICOM_ENCRYPTION_ALGORITHM_RC2: l_objCipher = RC2.Create(); l_objCipher.KeySize = 128; break;
                case CAPICOM_ENCRYPTION_ALGORITHM.CAPICOM_ENCRYPTION_ALGORITHM_DES: l_objCipher = DES.Create(); break;
                case CAPICOM_ENCRYPTION_ALGORITHM.CAPICOM_ENCRYPTION_ALGORITHM_3DES: l_objCipher = TripleDES.Create(); l_objCipher.KeySize = 192; break;
                case CAPICOM_ENCRYPTION_ALGORITHM.CAPICOM_ENCRYPTION_ALGORITHM_AES: l_objCipher = Aes.Create(); l_objCipher.KeySize = 256; break;
                // RC4 ends up at this throw, although CAPICOM encrypts with it.
                default: throw new CryptographicException("Encryption algorithm " + p_enAlgorithm + " is not available.");
            }
            return l_objCipher;
        }
    }

    public class EncryptedDataClass : EncryptedData
    {
    }
    #endregion
}
