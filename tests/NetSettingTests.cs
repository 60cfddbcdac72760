/*
 * Drives the network-setting window, the Confirm dialog and the login dialog through their own
 * controls and private handlers. Find locates a control by name, Click invokes a named handler by
 * reflection, and Answering runs an action while a timer answers each modal dialog it opens, so
 * ShowDialog and message boxes return without a user. NewLogin builds a login dialog for a
 * loopback card and a printer at a given address.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using NetSetting;
using QLabelSDK;
using Xunit;

namespace Tests
{
    public class NetSettingTests
    {
        /// <summary>
        /// Searches nested controls too; with no match the [0] index throws, and a control of
        /// another type fails the cast, so a renamed control shows up as an exception rather than a
        /// null.
        /// </summary>
        internal static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// The login for this computer's card 127.0.0.1 and the printer 00-11-22-33-44-55 at printerIP.
        /// </summary>
        internal static KCodeLogin NewLogin(string printerIP)
        {
            strcNetCard card = new strcNetCard { IP = "127.0.0.1", MAC = "0A1B2C3D4E5F", IPv4Mask = "255.0.0.0", SubNet = "127.0.0.0" };
            return new KCodeLogin("00-11-22-33-44-55", card, new PrintJob { NetworkIPAddress = IPAddress.Parse(printerIP).Address });
        }

        /// <summary>
        /// Calls one of the form's own event handlers, as a click on its control does.
        /// </summary>
        internal static void Click(Form form, string handler)
        {
            // The handler gets a null sender and EventArgs.Empty; an exception thrown inside it
            // arrives wrapped in a TargetInvocationException.
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// Runs the action while each dialog that it opens is answered with answer(dialog); a
        /// message box is read and closed. Gives the message box's text, or null when none showed.
        /// </summary>
        internal static string Answering(Action action, Action<Form> answer = null)
        {
            string message = null;
            // A Windows Forms timer ticks through this thread's message loop, which a modal dialog
            // keeps pumping, so the tick can close the dialog that is blocking action.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                // The forms are copied to a list first because closing a dialog changes
                // Application.OpenForms during the loop; hidden and non-modal forms, such as the
                // main window, are skipped.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!form.Visible || !form.Modal)
                        continue;
                    if (form.GetType().Name == "MessageBoxForm")
                    {
                        // When several message boxes appear, only the last one's text is returned.
                        // Setting DialogResult on a modal form closes it.
                        message = (string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                        form.DialogResult = DialogResult.OK;
                    }
                    else if (answer != null)
                        answer(form);
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // Disposing in finally stops the timer even when action throws, so it cannot
                // answer dialogs opened in a later test.
                timer.Dispose();
            }
            return message;
        }

        [Fact]
        public void CheckSameSubnetComparesTheMaskedAddress()
        {
            Assert.True(langNetworkSetting.CheckSameSubnet("192.168.10.25", "192.168.10.0", "255.255.255.0"));
            Assert.False(langNetworkSetting.CheckSameSubnet("192.168.11.25", "192.168.10.0", "255.255.255.0"));
            Assert.True(langNetworkSetting.CheckSameSubnet("127.0.0.2", "127.0.0.0", "255.0.0.0"));
        }

        [Fact]
        public void TheMainWindowListsTheCardsWithTheirIPMaskAndSubnet()
        {
            List<string> expected = new List<string>();
            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                string mac = adapter.GetPhysicalAddress().ToString();
                UnicastIPAddressInformation ipv4 = adapter.GetIPProperties().UnicastAddresses
                    .FirstOrDefault(a => a.Address.AddressFamily == AddressFamily.InterNetwork);
                if (mac.Length != 12 || ipv4 == null)
                    continue;
                byte[] ip = ipv4.Address.GetAddressBytes(), mask = ipv4.IPv4Mask.GetAddressBytes();
                string subnet = string.Join(".", ip.Select((b, i) => b & mask[i]));
                expected.Add(string.Join(" ", adapter.Name, ipv4.Address, ipv4.IPv4Mask, subnet, mac));
            }
            using (langNetworkSetting window = new langNetworkSetting())
            {
                ListView cards = Find<ListView>(window, "listCards");
                Assert.Equal(expected, cards.Items.Cast<ListViewItem>().Select(item =>
                    string.Join(" ", item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))));
            }
        }

        [Fact]
        public void ConfirmAnswersYesAndNo()
        {
            // langCancel is expected to give No rather than Cancel.
            foreach (var button in new Dictionary<string, DialogResult> { { "langYes", DialogResult.Yes }, { "langCancel", DialogResult.No } })
                using (Confirm confirm = new Confirm())
                {
                    DialogResult result = DialogResult.None;
                    Answering(() => result = confirm.ShowDialog(), dialog => Find<Button>(dialog, button.Key).PerformClick());
                    Assert.Equal(button.Value, result);
                }
        }

        [Fact]
        public void LoginAsksConfirmThenShowsTheLoginForTheCardAndPrinter()
        {
            using (langNetworkSetting window = new langNetworkSetting())
            {
                window.Show();
                ListView cards = Find<ListView>(window, "listCards");
                cards.Items.Add(new ListViewItem("test") { Tag = new strcNetCard { IP = "127.0.0.1" } }).Selected = true;
                window.txtPrinterMAC.Text = "00-11-22-33-44-55";
                window.txtPrinterIP.Text = "127.0.0.2";
                Label status = Find<Label>(window, "lblStatus");

                List<string> shown = new List<string>();
                // Cancel at Confirm leaves the status empty and opens nothing else; yes at Confirm
                // then cancel at the login dialog gives "Not logged in."; an address that does not
                // parse opens no dialog and asks for a card.
                Answering(() => Click(window, "langLogin_Click"), dialog =>
                {
                    shown.Add(dialog.Name);
                    Find<Button>(dialog, "langCancel").PerformClick();
                });
                Assert.Equal("", status.Text);
                Assert.Equal(new[] { "Confirm" }, shown);

                shown.Clear();
                Answering(() => Click(window, "langLogin_Click"), dialog =>
                {
                    shown.Add(dialog.Name);
                    Find<Button>(dialog, dialog is Confirm ? "langYes" : "langCancel").PerformClick();
                });
                Assert.Equal(new[] { "Confirm", "KCodeLogin" }, shown);
                Assert.Equal("Not logged in.", status.Text);

                window.txtPrinterIP.Text = "printer";
                Answering(() => Click(window, "langLogin_Click"), dialog => Assert.Fail(dialog.Name + " opened"));
                Assert.StartsWith("Choose a network card", status.Text);
            }
        }

        [Fact]
        public void LoginWithoutUserOrPasswordSaysSoAndSendsNothing()
        {
            // The listener records any connection attempt, so Pending staying false after both
            // tries shows the dialog refused before contacting the printer.
            TcpListener printer = new TcpListener(IPAddress.Parse("127.0.0.2"), Printer.Printer.LoginPort);
            printer.Start();
            try
            {
                foreach (string user in new[] { "", "admin" })
                    using (KCodeLogin login = NewLogin("127.0.0.2"))
                    {
                        login.txt_User.Text = user;
                        Assert.Equal("Please enter the user name and the password.", Answering(() => Click(login, "langOK_Click")));
                        Assert.Equal(DialogResult.None, login.DialogResult);
                    }
                Assert.False(printer.Pending());
            }
            finally
            {
                printer.Stop();
            }
        }
    }
}
