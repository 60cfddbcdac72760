/*
 * Checks that each language button of LanguageSwitch retitles the already open network settings
 * window, checks only its own button when the switch is shown again, and sets the language of
 * Confirm and KCodeLogin dialogs created afterwards. The thread's UI culture changes along the way
 * and is put back at the end.
 */
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using NetSetting;
using Xunit;
using static Tests.NetSettingTests;

namespace Tests
{
    public class LanguageTests
    {
        [Fact]
        public void EachLanguagePickTextsTheMainWindowAndTheDialogsMadeAfterIt()
        {
            // Each row gives the handler to click, then the expected login button text, third
            // card-column header, Confirm title, login title, and the message for a login with
            // empty fields.
            string[][] picks =
            {
                new[] { "twchineseButton_Click", "登入", "子網路遮罩", "確認", "印表機登入", "請輸入使用者名稱與密碼。" },
                new[] { "cnchineseButton_Click", "登录", "子网掩码", "确认", "打印机登录", "请输入用户名和密码。" },
                new[] { "englishButton_Click", "Login", "Subnet mask", "Confirm", "Printer login", "Please enter the user name and the password." },
            };
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                using (langNetworkSetting window = new langNetworkSetting())
                using (LanguageSwitch languages = new LanguageSwitch { netSetting = window })
                {
                    foreach (string[] pick in picks)
                    {
                        Click(languages, pick[0]);
                        Assert.Equal(pick[1], Find<Button>(window, "langLogin").Text);
                        Assert.Equal(pick[2], Find<ListView>(window, "listCards").Columns[2].Text);
                        // The culture the click left on the thread is passed in, so only that
                        // language's button should end up checked.
                        languages.LanguageSwitch_Shown(Thread.CurrentThread.CurrentUICulture);
                        foreach (string button in new[] { "englishButton", "twchineseButton", "cnchineseButton" })
                            Assert.Equal(pick[0] == button + "_Click", Find<ButtonX>(languages, button).Checked);
                        using (Confirm confirm = new Confirm())
                            Assert.Equal(pick[3], confirm.Text);
                        using (KCodeLogin login = NewLogin("127.0.0.2"))
                        {
                            Assert.Equal(pick[4], login.Text);
                            Assert.Equal(pick[5], Answering(() => Click(login, "langOK_Click")));
                        }
                    }
                }
            }
            finally
            {
                // The UI culture belongs to the thread and outlives the test, so it is restored
                // even when an assertion fails.
                Thread.CurrentThread.CurrentUICulture = culture;
            }
        }
    }
}
