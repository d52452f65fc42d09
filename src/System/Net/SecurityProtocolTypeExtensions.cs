/*
 * Exposes SecurityProtocolType constants cast from plain integers, so they compile without
 * matching enum members.
 */
namespace System.Net
{
    public static class SecurityProtocolTypeExtensions
    {
        public const SecurityProtocolType Tls12 = (SecurityProtocolType)3072;
        public const SecurityProtocolType Tls11 = (SecurityProtocolType)768;
        /// <summary>
        /// Zero is also default(SecurityProtocolType), the value of any unassigned field.
        /// </summary>
        public const SecurityProtocolType SystemDefault = (SecurityProtocolType)0;
    }
}
