/*
 * Holds one TCP connection to the printer in static state shared by every caller. NetworkIP and
 * PortNo must be set before OpenPort, and SendByteToPrinter and ReadByteArrary work only between
 * OpenPort and ClosePort. Opening, sending and reading catch exceptions and return false instead.
 * PrintJob.Print follows this order and closes the port in a finally block.
 */
using System;
using System.Net.Sockets;

namespace SocketSDK
{
    /// <summary>
    /// The one TCP connection to the printer: open it on NetworkIP:PortNo, send, read the answer,
    /// close.
    /// </summary>
    public static class SocketSDK
    {
        /// <summary>
        /// Milliseconds for the connect wait and for each send and read.
        /// </summary>
        private const int TimeoutMs = 3000;
        private static TcpClient client;
        private static byte[] received;

        public static string NetworkIP { get; set; }
        public static int PortNo { get; set; }

        public static bool OpenPort()
        {
            // Opening again drops any earlier connection first.
            ClosePort();
            try
            {
                client = new TcpClient();
                IAsyncResult connecting = client.BeginConnect(NetworkIP, PortNo, null, null);
                // On timeout the client is closed and false returned.
                if (!connecting.AsyncWaitHandle.WaitOne(TimeoutMs))
                {
                    ClosePort();
                    return false;
                }
                // EndConnect throws when the connection failed, which the catch turns into false.
                client.EndConnect(connecting);
                client.ReceiveTimeout = client.SendTimeout = TimeoutMs;
                return true;
            }
            catch (Exception)
            {
                ClosePort();
                return false;
            }
        }

        public static bool SendByteToPrinter(byte[] data)
        {
            try
            {
                // With no open port client is null; the exception is caught and false returned.
                client.GetStream().Write(data, 0, data.Length);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the printer's answer; false when none comes before the timeout.
        /// </summary>
        public static bool ReadByteArrary()
        {
            received = null;
            try
            {
                byte[] buffer = new byte[1024];
                // One Read of up to 1024 bytes, so a longer answer needs several calls; zero means
                // the printer closed the connection.
                int count = client.GetStream().Read(buffer, 0, buffer.Length);
                if (count <= 0)
                    return false;
                received = new byte[count];
                Array.Copy(buffer, received, count);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static byte[] GetReceiveByteArray()
        {
            // Null until a read succeeds, and again after a failed one.
            return received;
        }

        public static void ClosePort()
        {
            if (client != null)
                client.Close();
            // Cleared so a later send fails instead of using a closed client.
            client = null;
        }
    }
}
