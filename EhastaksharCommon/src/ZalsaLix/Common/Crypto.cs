/*
 * Declares hash and encryption algorithm choices as enums whose member order fixes their numeric
 * values. It also declares numeric error codes and certificate filter message strings. None of
 * these members performs hashing, encryption or signing itself.
 */
using System.Windows.Forms;



namespace ZalsaLix.Common
{
    public enum CDSF_HASH_ALGORITHM
    {
        HASH_ALGORITHM_SHA1, //0
        HASH_ALGORITHM_MD2,  //1
        HASH_ALGORITHM_MD4,  //2
        HASH_ALGORITHM_MD5,  //3
        HASH_ALGORITHM_SHA_256, //4
        HASH_ALGORITHM_SHA_384, //5
        HASH_ALGORITHM_SHA_512  //6
    }

    public enum CDSF_ENCRYPTION_ALGORITHM
    {
        ENCRYPTION_ALGORITHM_RC2, //0
        ENCRYPTION_ALGORITHM_RC4, //1
        ENCRYPTION_ALGORITHM_DES, //2
        ENCRYPTION_ALGORITHM_3DES, //3
        /// <summary>
        /// Implicitly takes the value 4, one after 3DES.
        /// </summary>
        ENCRYPTION_ALGORITHM_AES
    }

    public static class CryptoConstants
    {

        /// <summary>
        /// The codes run from 1 through 6 and none uses zero, so each new code needs a value of its
        /// own.
        /// </summary>
        public const short ERR_SIGN_FILE_NOT_FOUND = 1;
        public const short ERR_FINGERPRINT_FIlE_CANT_CREATE = 2;
        public const short ERR_SIGNING = 3;
        public const short ERR_NO_STORE_FOUND = 4;
        public const short ERR_NO_CERT_SELECTED = 5;
        public const short ERR_ONE_CERTIFICATE = 6;

        /// <summary>
        /// Each string starts with "for" and ends with a period, so it reads as the tail of a
        /// sentence added after other text.
        /// </summary>
        public const string FILTER_CERTIFICATE_NONE = "for this machine.";
        public const string FILTER_CERTIFICATE_PRIVATE_KEY = "for -Private Key.";
        public const string FILTER_CERTIFICATE_TIME_VALID = "for -Time Valid.";
        public const string FILTER_CERTIFICATE_ISSUE_TO_PERSON = "for -Issue To Person.";
        public const string FILTER_CERTIFICATE_ISSUE_TO_MAIL_ID = "for -Issue To Mail ID.";
        public const string FILTER_CERTIFICATE_ISSUE_TO_COMPANY = "for -Issue To Company.";
        public const string FILTER_CERTIFICATE_NO_SELECT = "for -No selection.";

    }
}
