/*
 * Lists this computer's network cards that have a six-byte MAC, with each card's first IPv4
 * address, mask and subnet, and logs in to a printer from the chosen card. Each list row carries
 * its strcNetCard in Tag. langLogin_Click checks the selection and the MAC and IP boxes, asks
 * Confirm, then hands the typed MAC, that card and a PrintJob on the printer's IP to KCodeLogin.
 * SetLangID reloads the visible texts in a new UI culture.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using QLabelSDK;

namespace NetSetting
{
    /// <summary>
    /// The main window: one of this computer's network cards and the printer's MAC and IP, the
    /// login to the printer and the language switch.
    /// </summary>
    public partial class langNetworkSetting : Form
    {
        /// <summary>
        /// UI cultures in LangID order.
        /// </summary>
        private static readonly string[] cultures = { "en", "zh-TW", "zh-CN" };
        /// <summary>
        /// Made on the first click of langLanguage and kept, so later clicks show the same window
        /// again.
        /// </summary>
        private LanguageSwitch languageSwitch;

        public langNetworkSetting()
        {
            InitializeComponent();
            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                string mac = adapter.GetPhysicalAddress().ToString();
                // GetPhysicalAddress gives 12 hex digits for a six-byte MAC; adapters with no MAC
                // or a longer one get no row.
                if (mac.Length != 12)
                    continue;
                foreach (UnicastIPAddressInformation address in adapter.GetIPProperties().UnicastAddresses)
                {
                    if (address.Address.AddressFamily != AddressFamily.InterNetwork)
                        continue;
                    strcNetCard card = new strcNetCard
                    {
                        Name = adapter.Name,
                        MAC = mac,
                        IP = address.Address.ToString(),
                        IPv4Mask = address.IPv4Mask.ToString(),
                        SubNet = new IPAddress(address.Address.Address & address.IPv4Mask.Address).ToString(),
                    };
                    listCards.Items.Add(new ListViewItem(new[] { card.Name, card.IP, card.IPv4Mask, card.SubNet, card.MAC }) { Tag = card });
                    // Only the first IPv4 address of a card gets a row.
                    break;
                }
            }
            if (listCards.Items.Count > 0)
                listCards.Items[0].Selected = true;
        }

        /// <summary>
        /// True when ip AND mask is subNet.
        /// </summary>
        public static bool CheckSameSubnet(string ip, string subNet, string mask)
        {
            return (IPAddress.Parse(ip).Address & IPAddress.Parse(mask).Address) == IPAddress.Parse(subNet).Address;
        }

        /// <summary>
        /// Sets the UI culture of the LangID and gives this window's texts in it; the dialogs read
        /// theirs when they are made.
        /// </summary>
        public void SetLangID(int langID)
        {
            // langID must be 0, 1 or 2, or the index throws; the resource manager made next reads
            // its strings in this culture.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(cultures[langID]);
            ComponentResourceManager resources = new ComponentResourceManager(typeof(langNetworkSetting));
            Text = resources.GetString("$this.Text");
            // Only controls placed directly on the form and named lang... are retitled; column
            // headers are not in Controls, hence the second loop.
            foreach (Control control in Controls)
                if (control.Name.StartsWith("lang"))
                    control.Text = resources.GetString(control.Name + ".Text");
            foreach (ColumnHeader column in listCards.Columns)
                column.Text = resources.GetString(column.Name + ".Text");
        }

        private void langLanguage_Click(object sender, EventArgs e)
        {
            if (languageSwitch == null)
                languageSwitch = new LanguageSwitch { netSetting = this };
            languageSwitch.Location = PointToScreen(new Point(langLanguage.Right, langLanguage.Top));
            languageSwitch.LanguageSwitch_Shown(Thread.CurrentThread.CurrentUICulture);
            languageSwitch.Show(this);
        }

        private void langLogin_Click(object sender, EventArgs e)
        {
            ResourceManager rm = new ResourceManager(typeof(langNetworkSetting));
            IPAddress printerIP;
            // Only the MAC's length is checked: with the hyphens taken out it must have 12
            // characters.
            if (listCards.SelectedItems.Count == 0 || txtPrinterMAC.Text.Replace("-", "").Length != 12
                || !IPAddress.TryParse(txtPrinterIP.Text, out printerIP))
            {
                lblStatus.Text = rm.GetString("InputErrorText");
                return;
            }
            using (Confirm confirm = new Confirm())
                if (confirm.ShowDialog(this) != DialogResult.Yes)
                    return;
            PrintJob printjob = new PrintJob { NetworkIPAddress = printerIP.Address };
            // KCodeLogin gets the MAC as typed, hyphens included, and the card stored in the
            // selected row's Tag.
            using (KCodeLogin login = new KCodeLogin(txtPrinterMAC.Text, (strcNetCard)listCards.SelectedItems[0].Tag, printjob))
                lblStatus.Text = rm.GetString(login.ShowDialog(this) == DialogResult.OK ? "LoginOKText" : "LoginCancelText");
        }
    }
}
