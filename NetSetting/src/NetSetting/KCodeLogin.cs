/*
 * Login dialog that checks a user name and password against a printer. On OK it builds a 52-byte
 * request in GetSendDataByte. When the printer is on the local card's subnet, it sends through
 * SocketSDK on port 7305; otherwise it sends by UDP on port 7303. DialogResult becomes OK only
 * when a reply arrives and its byte 14 is not 1.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Resources;
using SocketSDK;
using QLabelSDK;

namespace NetSetting
{
    public partial class KCodeLogin : Form
    {
        private PrintJob printjob = null;

        ResourceManager rm = new ResourceManager(typeof(KCodeLogin));
        private strcNetCard localNetCard = null;
        private string printerMAC = null; 

        public KCodeLogin(string printerMAC, strcNetCard localNetCard, PrintJob printjob)
        {
            InitializeComponent();
            this.printerMAC = printerMAC;
            this.localNetCard = localNetCard;
            this.printjob = printjob;
        }



        private void BtnShowPWD_MouseUp(object sender, MouseEventArgs e)
        {
            this.txt_Pwd.UseSystemPasswordChar = true;
        }

        /// <summary>
        /// The password shows in clear only while this button is held down.
        /// </summary>
        private void BtnShowPWD_MouseDown(object sender, MouseEventArgs e)
        {
            this.txt_Pwd.UseSystemPasswordChar = false;
        }



        private void langCancel_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        private void langOK_Click(object sender, EventArgs e)
        {
            // SocketSDK keeps its target in static fields, so these are set before every attempt,
            // even when the UDP path is taken.
            SocketSDK.SocketSDK.NetworkIP = PrinterHandshake.LongToIP(printjob.NetworkIPAddress);         
            SocketSDK.SocketSDK.PortNo = 7305;
            if (string.IsNullOrEmpty(this.txt_User.Text) || string.IsNullOrEmpty(this.txt_Pwd.Text))
            {
                MessageBox.Show(rm.GetString("EmptyText"),  this.Text);
            }
            else
            {
                Byte[] ReceiveData = null;
                bool getDataFail = false;
                if ((langNetworkSetting.CheckSameSubnet(SocketSDK.SocketSDK.NetworkIP, localNetCard.SubNet, localNetCard.IPv4Mask)))
                {
                    if (SocketSDK.SocketSDK.OpenPort()
                        && SocketSDK.SocketSDK.SendByteToPrinter(GetSendDataByte())
                        && SocketSDK.SocketSDK.ReadByteArrary())
                    {
                        ReceiveData = SocketSDK.SocketSDK.GetReceiveByteArray();
                    }
                    else
                        getDataFail = true;
                    // Runs after success and after a failure at any step of the chain above, so
                    // the port is not left open.
                    SocketSDK.SocketSDK.ClosePort();
                }
                else
                {
                    using (UDPConnection udp = new UDPConnection(localNetCard.IP, 7303))
                    {
                        this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                        if (udp.Send(GetSendDataByte(), true))
                            ReceiveData = udp.GetDataBytes();

                        // A failed send or an empty reply both leave ReceiveData null and count as
                        // failure.
                        if (ReceiveData == null)
                            getDataFail = true;
                    }
                }

                // Restores the cursor set in the UDP path; the subnet path never changes it.
                this.Cursor = System.Windows.Forms.Cursors.Arrow;
                if (getDataFail)
                {
                    MessageBox.Show(rm.GetString("MsglangGetDataFail.Text"), this.Text);
                    return;
                }

                // Reply byte 14 equal to 1 means the credentials were rejected; any other value is
                // accepted.
                if (ReceiveData[14] == 1)
                {
                    MessageBox.Show(rm.GetString("LoginErrorText"),this.Text);
                    return;
                }
                DialogResult = System.Windows.Forms.DialogResult.OK;
            }
        }

        private byte[] GetSendDataByte()
        {
            // Printer MAC "00-11-22-33-44-55" becomes "334455" and is padded with NULs to 52
            // bytes: bytes 0–5 hold those six characters as text and all other bytes start at
            // zero.
            Byte[] SendData = Encoding.Default.GetBytes(printerMAC.Replace("-", "").Substring(6).PadRight(52, '\0'));
            SendData[6] = 1;
            string MAC = localNetCard.MAC;
            // Bytes 14–19 carry the local MAC as raw bytes, so localNetCard.MAC must be 12 hex
            // digits with no separators; for example, "A1B2C3D4E5F6" gives 0xA1 through 0xF6.
            SendData[14] = (byte)Convert.ToInt32(MAC.Substring(0, 2), 16);
            SendData[15] = (byte)Convert.ToInt32(MAC.Substring(2, 2), 16);
            SendData[16] = (byte)Convert.ToInt32(MAC.Substring(4, 2), 16);
            SendData[17] = (byte)Convert.ToInt32(MAC.Substring(6, 2), 16);
            SendData[18] = (byte)Convert.ToInt32(MAC.Substring(8, 2), 16);
            SendData[19] = (byte)Convert.ToInt32(MAC.Substring(10, 2), 16);
            Byte[] login = Encoding.Default.GetBytes(this.txt_User.Text);
            // The user name fills bytes 20–35 and is cut at 16 bytes; a shorter name leaves
            // trailing zeros.
            for (int i = 0; i < login.Length && i < 16; i++)
                SendData[i + 20] = login[i];
            // The password uses UTF-8 while the user name uses Encoding.Default; it fills bytes
            // 36–51 with the same 16-byte cut.
            Byte[] pwd = Encoding.UTF8.GetBytes(this.txt_Pwd.Text);
            for (int i = 0; i < pwd.Length && i < 16; i++)
                SendData[i + 36] = pwd[i];
            return SendData;
        }
    }
}
