using System;
using System.Windows.Forms;

namespace NetSetting
{
    static class Program
    {
        /// <summary>
        /// The program's start: the network setting window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new langNetworkSetting());
        }
    }
}
