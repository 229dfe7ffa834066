/*
 * Shared default limits for packet size and I/O buffer size.
 */
namespace VALDENOR.Car
{
    internal static class Constants
    {
        /// <summary>
        /// 4096; the I/O buffer default is 25 times this.
        /// </summary>
        public const int DEF_MAX_PACKET_SIZE = 4 * 1024;
        public const int DEF_MAX_IO_BUF = 100 * 1024;
    }
}
