/*
 * Enumerates disposition kinds; Attachment and Inline implicitly take 0 and 1.
 */
namespace DXLtoPSTConverter
{
    public enum ContentDisposition_enum
    {
        Attachment,
        Inline,
        NotSpecified = 30,
        Unknown = 40
    }

}
