/*
 * Enumerates authentication mechanism names as values of one enum.
 */
namespace DXLtoPSTConverter
{
    public enum AuthType
    {
        Plain,
        APOP,
        LOGIN,
        CRAM_MD5,
        DIGEST_MD5
    }
}
