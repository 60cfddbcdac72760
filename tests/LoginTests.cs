/*
 * Tests KCodeLogin's printer login against the Printer class listening on 127.0.0.2. It goes over
 * TCP when the printer's address is on the local subnet, and otherwise by UDP to the broadcast
 * address read from NetSetting.ini; a round trip through IniFile is also tested. The tests expect
 * the printer to accept user admin with password 1234, and Printer.Answer sets byte 14 of its
 * reply to 0 on a match and 1 otherwise.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using NetSetting;
using Xunit;
using static Tests.NetSettingTests;
using static Tests.PrintTests;

namespace Tests
{
    public class LoginTests
    {
        /// <summary>
        /// Logs in through KCodeLogin's OK button with the printer's stand-in on 127.0.0.2; gives
        /// the message shown, or "OK" when the login closed with DialogResult.OK.
        /// </summary>
        private static string LogIn(string printerIP, string password)
        {
            // A fresh printer for each login, stopped in finally so that the next start can bind
            // ports 9100, 7305 and 7303 again.
            Printer.Printer printer = StartPrinter(text => { });
            try
            {
                using (KCodeLogin login = NewLogin(printerIP))
                {
                    login.txt_User.Text = "admin";
                    login.txt_Pwd.Text = password;
                    string message = Answering(() => Click(login, "langOK_Click"));
                    return login.DialogResult == DialogResult.OK ? "OK" : message;
                }
            }
            finally
            {
                printer.Stop();
            }
        }

        [Fact]
        public void LoginOnTheSameSubnetGoesOverTcp()
        {
            Assert.Equal("OK", LogIn("127.0.0.2", "1234"));
            Assert.Equal("Wrong user name or password.", LogIn("127.0.0.2", "4321"));
            // The password field holds 16 bytes.
            Assert.Equal("Wrong user name or password.", LogIn("127.0.0.2", new string('9', 20)));
            Assert.Equal("The printer did not answer.", LogIn("127.0.0.3", "1234"));
        }

        [Fact]
        public void LoginOnAnotherSubnetGoesByUdpToTheBroadcastAddress()
        {
            string settings = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NetSetting.ini");
            new IniFile(settings).WriteString("Network", "BroadcastAddress", "127.0.0.2");
            try
            {
                Assert.Equal("OK", LogIn("192.0.2.200", "1234"));

                // One connection sends again: first to no printer without waiting, then twice
                // waiting for the printer's answer.
                Printer.Printer printer = StartPrinter(text => { });
                try
                {
                    using (KCodeLogin login = NewLogin("192.0.2.200"))
                    using (UDPConnection udp = new UDPConnection("127.0.0.1", Printer.Printer.UdpLoginPort))
                    {
                        // Builds the 52-byte login packet from the current user and password
                        // fields through KCodeLogin's private GetSendDataByte.
                        Func<string, byte[]> packet = password =>
                        {
                            login.txt_User.Text = "admin";
                            login.txt_Pwd.Text = password;
                            return (byte[])typeof(KCodeLogin).GetMethod("GetSendDataByte", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(login, null);
                        };
                        // Passing false sends without waiting for a reply.
                        Assert.True(udp.Send(new byte[52], false));
                        Assert.True(udp.Send(packet("1234")));
                        // Byte 14 of the reply is 0 for the right password and 1 for the wrong
                        // one.
                        Assert.Equal(0, udp.GetDataBytes()[14]);
                        Assert.True(udp.Send(packet("4321")));
                        Assert.Equal(1, udp.GetDataBytes()[14]);
                    }
                }
                finally
                {
                    printer.Stop();
                }
            }
            finally
            {
                // Deleting the settings file makes later tests fall back to the default broadcast
                // address.
                File.Delete(settings);
            }
        }

        [Fact]
        public void IniFileReadsBackWhatItWrote()
        {
            string path = Path.GetTempFileName();
            try
            {
                IniFile ini = new IniFile(path);
                ini.WriteString("Network", "BroadcastAddress", "127.0.0.9");
                ini.WriteBool("Network", "Enabled", true);
                ini.WriteInt("Printer", "Port", 9100);
                ini.WriteFloat("Printer", "Dpi", 203.5f);
                ini.WriteInt("Network", "Port", 7303);
                // Writing an existing key replaces its value rather than adding a second line.
                ini.WriteString("Network", "BroadcastAddress", "127.0.0.2");

                Assert.Equal("127.0.0.2", ini.ReadString("Network", "BroadcastAddress", ""));
                Assert.True(ini.ReadBool("Network", "Enabled", false));
                Assert.Equal(9100, ini.ReadInt("Printer", "Port", 0));
                Assert.Equal(7303, ini.ReadInt("Network", "Port", 0));
                Assert.Equal(203.5f, ini.ReadFloat("Printer", "Dpi", 0f));
                // A key missing from its section gives back the default.
                Assert.Equal("none", ini.ReadString("Printer", "BroadcastAddress", "none"));
                // Five keys remain after the overwrite; the two section headers make seven lines
                // in all.
                Assert.Equal(5, File.ReadAllLines(path).Length - 2);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
