/*
 * Exposes SslProtocols constants cast from the same integers used for SecurityProtocolType.
 */
namespace System.Security.Authentication
{
    public static class SslProtocolsExtensions
    {
        public const SslProtocols Tls12 = (SslProtocols)3072;
        public const SslProtocols Tls11 = (SslProtocols)768;
    }
}
