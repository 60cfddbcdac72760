/*
 * Yes/no dialog: Yes sets DialogResult to Yes and the cancel button sets No, which closes the form
 * when it is shown with ShowDialog.
 */
using System;
using System.Windows.Forms;

namespace NetSetting
{
    public partial class Confirm : Form
    {
        public Confirm()
        {
            InitializeComponent();
        }

        private void langCancel_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.No;
        }

        private void langYes_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Yes;
        }
    }
}
