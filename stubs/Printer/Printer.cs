// Stand-in for the label printer, a device that is not rebuilt here. On TCP 9100 it takes print
// jobs and writes each label's commands to its log, one command a line.
// Start: mono Printer.exe <address to listen on>
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Printer
{
    public class Printer
    {
        public const int PrintPort = 9100;

        private readonly IPAddress address;
        private readonly Action<string> log;
        private TcpListener printListener;

        public Printer(IPAddress address, Action<string> log)
        {
            this.address = address;
            this.log = log;
        }

        public static void Main(string[] args)
        {
            new Printer(IPAddress.Parse(args[0]), Console.WriteLine).Start();
            Console.WriteLine("printer stand-in on " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            printListener = new TcpListener(address, PrintPort);
            printListener.Start();
            new Thread(() => Serve(printListener, ReadPrintJob)) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            printListener.Stop();
        }

        private void Serve(TcpListener listener, Action<Stream> handle)
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (SocketException)
                {
                    return; // the listener was stopped
                }
                try
                {
                    using (client)
                        handle(client.GetStream());
                }
                catch (Exception e)
                {
                    log("error: " + e.Message);
                }
            }
        }

        /// <summary>
        /// Logs each command of the job: a line, except that a W command's data is read by its
        /// length field and a Q bitmap's rows by the size in its header.
        /// </summary>
        private void ReadPrintJob(Stream stream)
        {
            string line;
            while ((line = ReadLine(stream)) != null)
            {
                if (line.Length == 0)
                    continue;
                string[] fields = line.Substring(1).Split(',');
                if (line[0] == 'Q' && fields.Length > 3)
                {
                    byte[] rows = ReadBytes(stream, int.Parse(fields[2]) * int.Parse(fields[3]));
                    int dots = 0;
                    foreach (byte b in rows)
                        for (int bit = b; bit != 0; bit >>= 1)
                            dots += bit & 1;
                    log(line + " (" + rows.Length + " bytes, " + dots + " black dots)");
                    continue;
                }
                log(line);
                if (line[0] == 'W' && fields.Length > 7)
                    log(Encoding.Default.GetString(ReadBytes(stream, int.Parse(fields[7]))));
            }
        }

        private static string ReadLine(Stream stream)
        {
            MemoryStream line = new MemoryStream();
            int b;
            while ((b = stream.ReadByte()) != '\n')
            {
                if (b < 0)
                    return line.Length == 0 ? null : Encoding.Default.GetString(line.ToArray());
                if (b != '\r')
                    line.WriteByte((byte)b);
            }
            return Encoding.Default.GetString(line.ToArray());
        }

        private static byte[] ReadBytes(Stream stream, int count)
        {
            byte[] data = new byte[count];
            for (int read = 0, n; read < count; read += n)
                if ((n = stream.Read(data, read, count - read)) == 0)
                    throw new EndOfStreamException();
            return data;
        }
    }
}
