/*
 * Shows a borderless language picker with three buttons. Each click stores the choice in langID,
 * hides the form and passes its integer to netSetting.SetLangID, so netSetting must be set before
 * any click. LanguageSwitch_Shown relabels the buttons for a culture and checks the matching one.
 * Losing focus hides the form.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.Resources;
using System.Threading;
using DevComponents.DotNetBar;

namespace NetSetting
{
    
    public partial class LanguageSwitch : Form
    {

        public LanguageSwitch()
        {
            // rm must exist before SetControlsTextID runs.
            rm = new ResourceManager(typeof(LanguageSwitch));
            InitializeComponent();
            
        }

        private void twchineseButton_Click(object sender, EventArgs e)
        {
            langID = LangID.TraditionalChineseID;
            this.Hide();
            // The integer follows LangID declaration order: English 0, Traditional Chinese 1,
            // Simplified Chinese 2.
            netSetting.SetLangID((int)langID);
        }

        private void englishButton_Click(object sender, EventArgs e)
        {
            langID = LangID.EnglishID;
            this.Hide();
            netSetting.SetLangID((int)langID);
        }

        private void LanguageSwitch_Load(object sender, EventArgs e)
        {

        }

        private void cnchineseButton_Click(object sender, EventArgs e)
        {
            langID = LangID.SimplifiedChineseID;
            this.Hide();
            netSetting.SetLangID((int)langID);
        }
        public void LanguageSwitch_Shown(CultureInfo culture)
        {
            Thread.CurrentThread.CurrentUICulture = culture;
            SetControlsTextID(englishButton);
            SetControlsTextID(twchineseButton);
            SetControlsTextID(cnchineseButton);

            // Only exact names match, so "zh-HK" or "fr-FR" leaves English checked.
            twchineseButton.Checked = culture.Name == "zh-TW";
            cnchineseButton.Checked = culture.Name == "zh-CN";
            englishButton.Checked = !twchineseButton.Checked && !cnchineseButton.Checked;
        }

        private void SetControlsTextID(ButtonX control)
        {
            // Looks up keys such as "englishButton.Text" in the UI culture set above. A missing or
            // empty string keeps the current caption.
            string strID = rm.GetString(control.Name + ".Text");
            if (!string.IsNullOrEmpty(strID))
            {
                control.Text = strID;
            }
        }

        private void LanguageSwitch_Deactivate(object sender, EventArgs e)
        {
            this.Hide();
        }
    }
}
