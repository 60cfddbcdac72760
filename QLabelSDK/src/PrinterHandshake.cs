using System.Net;

namespace QLabelSDK
{
    public static class PrinterHandshake
    {
        /// <summary>
        /// Dotted IPv4 text of an address held as IPAddress.Address holds it.
        /// </summary>
        public static string LongToIP(long address)
        {
            return new IPAddress(address).ToString();
        }
    }
}
