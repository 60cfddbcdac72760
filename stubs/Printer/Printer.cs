// Stand-in for the label printer, a device that is not rebuilt here. On TCP 9100 it takes print
// jobs and writes each label's commands to its log, one command a line; on TCP 7305 and UDP 7303
// it answers the network login, checking the user and password it was started with.
// Start: mono Printer.exe <address to listen on> <MAC> <user> <password>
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
        public const int PrintPort = 9100, LoginPort = 7305, UdpLoginPort = 7303;
        private const int LoginLength = 52;

        private readonly IPAddress address;
        private readonly string printerId, user, password;
        private readonly Action<string> log;
        private TcpListener printListener, loginListener;
        private UdpClient udpLogin;

        /// <summary>
        /// The printer's id in login packets is the last six hex digits of its MAC.
        /// </summary>
        public Printer(IPAddress address, string mac, string user, string password, Action<string> log)
        {
            this.address = address;
            printerId = mac.Replace("-", "").Replace(":", "").Substring(6);
            this.user = user;
            this.password = password;
            this.log = log;
        }

        public static void Main(string[] args)
        {
            new Printer(IPAddress.Parse(args[0]), args[1], args[2], args[3], Console.WriteLine).Start();
            Console.WriteLine("printer stand-in on " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            printListener = new TcpListener(address, PrintPort);
            loginListener = new TcpListener(address, LoginPort);
            udpLogin = new UdpClient(new IPEndPoint(address, UdpLoginPort));
            printListener.Start();
            loginListener.Start();
            new Thread(() => Serve(printListener, ReadPrintJob)) { IsBackground = true }.Start();
            new Thread(() => Serve(loginListener, AnswerLogin)) { IsBackground = true }.Start();
            new Thread(AnswerUdpLogins) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            printListener.Stop();
            loginListener.Stop();
            udpLogin.Close();
        }

        private void AnswerLogin(Stream stream)
        {
            byte[] answer = Answer(ReadBytes(stream, LoginLength));
            if (answer != null)
                stream.Write(answer, 0, answer.Length);
        }

        private void AnswerUdpLogins()
        {
            try
            {
                while (true)
                {
                    IPEndPoint sender = new IPEndPoint(IPAddress.Any, 0);
                    byte[] answer = Answer(udpLogin.Receive(ref sender));
                    if (answer != null)
                        udpLogin.Send(answer, answer.Length, sender);
                }
            }
            catch (Exception)
            {
                // the socket was closed
            }
        }

        /// <summary>
        /// The answer to a login packet (bytes 0-5 printer id, 6 = 1, 14-19 the PC's MAC, 20-35
        /// user, 36-51 password): its first six bytes, and byte 14 = 0 when user and password
        /// match, 1 when not. Null for a packet to another printer.
        /// </summary>
        private byte[] Answer(byte[] packet)
        {
            if (packet.Length < LoginLength || packet[6] != 1
                || !string.Equals(Encoding.ASCII.GetString(packet, 0, 6), printerId, StringComparison.OrdinalIgnoreCase))
                return null;
            string packetUser = Encoding.UTF8.GetString(packet, 20, 16).TrimEnd('\0');
            string packetPassword = Encoding.UTF8.GetString(packet, 36, 16).TrimEnd('\0');
            bool accepted = packetUser == user && packetPassword == password;
            log("login " + packetUser + (accepted ? " accepted" : " refused"));
            byte[] answer = new byte[LoginLength];
            Array.Copy(packet, answer, 6);
            answer[14] = (byte)(accepted ? 0 : 1);
            return answer;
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
