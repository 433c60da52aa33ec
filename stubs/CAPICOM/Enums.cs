// Stand-in for CAPICOM (the COM signing library): the enumerations its callers name.
// Hash and encryption values follow ZalsaLix.Common.CDSF_HASH_ALGORITHM / CDSF_ENCRYPTION_ALGORITHM,
// which the callers cast to these types.
namespace CAPICOM
{
    public enum CAPICOM_HASH_ALGORITHM
    {
        CAPICOM_HASH_ALGORITHM_SHA1 = 0,
        CAPICOM_HASH_ALGORITHM_MD2 = 1,
        CAPICOM_HASH_ALGORITHM_MD4 = 2,
        CAPICOM_HASH_ALGORITHM_MD5 = 3,
        CAPICOM_HASH_ALGORITHM_SHA_256 = 4,
        CAPICOM_HASH_ALGORITHM_SHA_384 = 5,
        CAPICOM_HASH_ALGORITHM_SHA_512 = 6
    }

    public enum CAPICOM_ENCRYPTION_ALGORITHM
    {
        CAPICOM_ENCRYPTION_ALGORITHM_RC2 = 0,
        CAPICOM_ENCRYPTION_ALGORITHM_RC4 = 1,
        CAPICOM_ENCRYPTION_ALGORITHM_DES = 2,
        CAPICOM_ENCRYPTION_ALGORITHM_3DES = 3,
        CAPICOM_ENCRYPTION_ALGORITHM_AES = 4
    }

    /// <summary>BASE64: text; BINARY: one byte per character.</summary>
    public enum CAPICOM_ENCODING_TYPE
    {
        CAPICOM_ENCODE_BASE64 = 0,
        CAPICOM_ENCODE_BINARY = 1
    }

    public enum CAPICOM_SECRET_TYPE
    {
        CAPICOM_SECRET_PASSWORD = 0
    }

    public enum CAPICOM_SIGNED_DATA_VERIFY_FLAG
    {
        CAPICOM_VERIFY_SIGNATURE_ONLY = 0
    }

    public enum CAPICOM_ATTRIBUTE
    {
        CAPICOM_AUTHENTICATED_ATTRIBUTE_SIGNING_TIME = 0
    }

    public enum CAPICOM_CERT_INFO_TYPE
    {
        CAPICOM_CERT_INFO_SUBJECT_SIMPLE_NAME = 0
    }
}
