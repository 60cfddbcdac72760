/*
 * Broadcasts a datagram from a socket bound to a local address and can wait for a reply whose
 * first six characters match the request's. Send blocks its caller on sendMRE while a worker
 * thread runs UDPSend, which resends the payload every second through TimeSend until three sends
 * are counted or a reply is stored. When a reply is wanted, UDPReadCallback keeps receiving until
 * a matching datagram from another endpoint arrives, and the ten-second timer is the fallback.
 * Either path sets sendMRE and closes the socket, and GetDataBytes then yields the stored reply or
 * null.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Diagnostics;
using System.Timers;

namespace NetSetting
{
    /// <summary>
    /// Description of UDPConnection.
    /// </summary>
    internal class UDPConnection : IDisposable
    {
	    #region 成员
	    private int port;
        private IPEndPoint localEP = null;
        private IPEndPoint sendEP = null;
        private EndPoint ep = null;
        private Socket outSocket = null;
        private Socket inSocket = null;
        private ManualResetEvent sendMRE = new ManualResetEvent(false);
        private ManualResetEvent readMRE = new ManualResetEvent(false);
        private System.Timers.Timer timerout = null;
        private Stopwatch sw = new Stopwatch();
        private byte[] sendBytes = null;       //UDP发送的数据
        private byte[] readBytes = new byte[1024]; //UDP接收的数据
        private byte[] getBytes = null;        //接收到的数据
        private string send_MAC = null;
        private bool disposed = false;
        private string localIP = null;
        private int sendCount = 0;   //UDP发送次数

        #endregion 成员

        #region 构造
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="localIP"></param>
        /// <param name="port"></param>
        public UDPConnection(string localIP, int port)
        {
            this.localIP = localIP;
            this.port = port;
            localEP = new IPEndPoint(IPAddress.Parse(this.localIP), this.port);
            sendEP = new IPEndPoint(IPAddress.Parse(new IniFile(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NetSetting.ini")).ReadString("Network", "BroadcastAddress", "255.255.255.255")), this.port);
            // Passed by ref to every receive call, so after each datagram it holds the sender's
            // address that the callback compares.
            ep = new IPEndPoint(IPAddress.Any, this.port);

            // Stays disabled until UDPSend starts waiting for a reply, so sends without a reply
            // never time out.
            timerout = new System.Timers.Timer(10000) { Enabled = false };//设定10S的超时
            timerout.Elapsed += new ElapsedEventHandler(Timerout_Elapsed);
        }
        #endregion 构造

        #region 公开函数
        /// <summary>
        /// 发送UDP数据
        /// </summary>
        /// <param name="data">发送数据</param>
        /// <param name="returnValue">返回值</param>
        /// <returns>发送成功返回true，否则返回false</returns>
        public bool Send(byte[] data, bool returnValue = true)
        {
            try
            {
                // A send before this one may have left its socket bound, its event set and its reply stored.
                if (outSocket != null) outSocket.Close();
                sendMRE.Reset();
                getBytes = null;
                outSocket = new System.Net.Sockets.Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                outSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, true);//允许广播
                // Replies, and the host's own echoed broadcast, arrive at localIP:port; a Bind
                // failure such as a port in use is caught and returns false.
                outSocket.Bind(localEP);//绑定客户端的IP和端口
                sendBytes = data;//这段byte[]
                // These six characters become the key a reply must share; data decoding to fewer
                // than six characters throws here and Send returns false.
                send_MAC = Encoding.Default.GetString(sendBytes).Substring(0, 6);
                Thread thSend = new Thread(new ParameterizedThreadStart(UDPSend));
                thSend.Start(returnValue);
                // Released by a matching reply, by the timeout, or by UDPSend itself when no reply
                // is wanted.
                sendMRE.WaitOne();
                // Also true after a timeout, so callers must check GetDataBytes for null.
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="state">是否等待返回值</param>
        private void UDPSend(object state)
        {
            bool returnValue = (bool)state;
            if (returnValue)
            {
                //异步等待回复消息
                outSocket.BeginReceiveFrom(readBytes, 0, readBytes.Length, SocketFlags.None, ref ep, new AsyncCallback(UDPReadCallback), null);
                // The ten-second window and the stopwatch both start here, together with the
                // receive.
                timerout.Enabled = true;
                sw.Start();
            }
            sendCount = 0;
            TimerCallback tcb = new TimerCallback(TimeSend);
                //开启一个计时器来进行多次数据发送，但是发送3次也就是3s的时间
            System.Threading.Timer t = new System.Threading.Timer(tcb, null, 0, 1000);
            // sendCount rises on the timer thread, and getBytes is the field set only by a
            // matching reply.
            while (sendCount < 3 && getBytes == null)
            {
            }
             t.Dispose();

            // When a reply is wanted, the callback or the timeout sets the event instead.
            if (!returnValue)
                sendMRE.Set();  //没有数据返回值的情况下提前取消LOCK
        }

        /// <summary>
        /// 发送UDP数据（超时重发）
        /// </summary>
        /// <param name="state"></param>
        private void TimeSend(object state)
        {
            outSocket.SendTo(sendBytes, sendEP);
            sendCount++;
            Console.WriteLine(string.Format("Count === {0}", sendCount));
        }

        /// <summary>
        /// 读取UDP套接字的反馈
        /// </summary>
        /// <param name="result"></param>
        private void UDPReadCallback(IAsyncResult result)
        {
            try
            {
                Console.WriteLine("ReadCallback");
                if (outSocket == null) return;
                // EndReceiveFrom rewrites ep with the sender's address.
                int count = outSocket.EndReceiveFrom(result, ref ep);
                // This local shadows the field, which is assigned only on a match below.
                byte[] getBytes = new byte[count];
                System.Array.Copy(readBytes, getBytes, count);
                string getMac = Encoding.Default.GetString(getBytes).Substring(0, 6);

                if (ep.ToString() != string.Format("{0}:{1}", localIP, port))    //只接收自己以外的返回值
                {
                    if (getMac == send_MAC)      //如果收到返回值，且返回值符合要求
                    {
                        this.getBytes = getBytes;
                        sendMRE.Set();    //释放SEND时候的线程LOCK
                        outSocket.Close();
                        timerout.Enabled = false;
                        return;
                    }
                }
                // A non-matching datagram re-arms the receive; once the socket is closed the next
                // EndReceiveFrom throws and the catch ends the chain.
                outSocket.BeginReceiveFrom(readBytes, 0, readBytes.Length, SocketFlags.None, ref ep, new AsyncCallback(UDPReadCallback), null);
            }
            catch { }
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        /// <returns></returns>
        public byte[] GetDataBytes()
        {
            // Null until a matching reply arrives, and cleared at the start of each Send.
            return getBytes;
        }

        /// <summary>
        /// 超时处理事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Timerout_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Measures from the start of the receive to the timeout, logs it and resets for the
            // next send.
            sw.Stop();
            Console.WriteLine(string.Format("-----------------> {0} ms", sw.ElapsedMilliseconds));
            sw.Reset();

            timerout.Enabled = false;
            // Releases Send with getBytes still null.
            sendMRE.Set();
            outSocket.Close();
        }
        #endregion

        #region 机制
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls return here without touching the sockets again.
            if (disposed) return;
            if (disposing)
            {
                if (outSocket != null)
                {
                    outSocket.Close();
                    outSocket = null;
                }
                if (inSocket != null)
                {
                    inSocket.Close();
                    inSocket = null;
                }
            }
            disposed = true;
        }
        #endregion 机制
    }
}
