namespace NetSetting
{
    public partial class LanguageSwitch : System.Windows.Forms.Form
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevComponents.DotNetBar.ItemPanel itemPanel1;
        private DevComponents.DotNetBar.Validator.Highlighter highlighter1;
        private DevComponents.DotNetBar.ButtonItem buttonItem2;
        private DevComponents.DotNetBar.ButtonX englishButton;
        private DevComponents.DotNetBar.ButtonX twchineseButton;
        private DevComponents.DotNetBar.ButtonX cnchineseButton;
        public LangID langID;
        private System.Resources.ResourceManager rm;
        public langNetworkSetting netSetting;
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LanguageSwitch));

            this.itemPanel1 = new DevComponents.DotNetBar.ItemPanel();
            this.cnchineseButton = new DevComponents.DotNetBar.ButtonX();
            this.twchineseButton = new DevComponents.DotNetBar.ButtonX();
            this.englishButton = new DevComponents.DotNetBar.ButtonX();
            this.highlighter1 = new DevComponents.DotNetBar.Validator.Highlighter();
            this.buttonItem2 = new DevComponents.DotNetBar.ButtonItem();
            this.itemPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // itemPanel1
            // 
            this.itemPanel1.AccessibleDescription = null;
            this.itemPanel1.AccessibleName = null;
            resources.ApplyResources(this.itemPanel1, "itemPanel1");
            this.itemPanel1.BackgroundImage = null;
            this.itemPanel1.BackgroundStyle.Class = "ItemPanel";
            this.itemPanel1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemPanel1.ContainerControlProcessDialogKey = true;
            this.itemPanel1.Controls.Add(this.cnchineseButton);
            this.itemPanel1.Controls.Add(this.twchineseButton);
            this.itemPanel1.Controls.Add(this.englishButton);
            this.highlighter1.SetHighlightColor(this.itemPanel1, ((DevComponents.DotNetBar.Validator.eHighlightColor)(resources.GetObject("itemPanel1.HighlightColor"))));
            this.highlighter1.SetHighlightOnFocus(this.itemPanel1, ((bool)(resources.GetObject("itemPanel1.HighlightOnFocus"))));
            this.itemPanel1.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemPanel1.Name = "itemPanel1";
            this.itemPanel1.ItemClick += new System.EventHandler(this.twchineseButton_Click);
            // 
            // cnchineseButton
            // 
            this.cnchineseButton.AccessibleDescription = null;
            this.cnchineseButton.AccessibleName = null;
            this.cnchineseButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.cnchineseButton, "cnchineseButton");
            this.cnchineseButton.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.cnchineseButton.CommandParameter = null;
            this.highlighter1.SetHighlightColor(this.cnchineseButton, ((DevComponents.DotNetBar.Validator.eHighlightColor)(resources.GetObject("cnchineseButton.HighlightColor"))));
            this.highlighter1.SetHighlightOnFocus(this.cnchineseButton, ((bool)(resources.GetObject("cnchineseButton.HighlightOnFocus"))));
            this.cnchineseButton.Name = "cnchineseButton";
            this.cnchineseButton.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cnchineseButton.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Right;
            this.cnchineseButton.Click += new System.EventHandler(this.cnchineseButton_Click);
            // 
            // twchineseButton
            // 
            this.twchineseButton.AccessibleDescription = null;
            this.twchineseButton.AccessibleName = null;
            this.twchineseButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.twchineseButton, "twchineseButton");
            this.twchineseButton.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.twchineseButton.CommandParameter = null;
            this.highlighter1.SetHighlightColor(this.twchineseButton, ((DevComponents.DotNetBar.Validator.eHighlightColor)(resources.GetObject("twchineseButton.HighlightColor"))));
            this.highlighter1.SetHighlightOnFocus(this.twchineseButton, ((bool)(resources.GetObject("twchineseButton.HighlightOnFocus"))));
            this.twchineseButton.Name = "twchineseButton";
            this.twchineseButton.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.twchineseButton.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Right;
            this.twchineseButton.Click += new System.EventHandler(this.twchineseButton_Click);
            // 
            // englishButton
            // 
            this.englishButton.AccessibleDescription = null;
            this.englishButton.AccessibleName = null;
            this.englishButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.englishButton, "englishButton");
            this.englishButton.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.englishButton.CommandParameter = null;
            this.highlighter1.SetHighlightColor(this.englishButton, ((DevComponents.DotNetBar.Validator.eHighlightColor)(resources.GetObject("englishButton.HighlightColor"))));
            this.highlighter1.SetHighlightOnFocus(this.englishButton, ((bool)(resources.GetObject("englishButton.HighlightOnFocus"))));
            this.englishButton.Name = "englishButton";
            this.englishButton.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.englishButton.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Right;
            this.englishButton.Click += new System.EventHandler(this.englishButton_Click);
            // 
            // highlighter1
            // 
            this.highlighter1.ContainerControl = this;
            resources.ApplyResources(this.highlighter1, "highlighter1");
            // 
            // buttonItem2
            // 
            resources.ApplyResources(this.buttonItem2, "buttonItem2");
            this.buttonItem2.AutoCheckOnClick = true;
            this.buttonItem2.Checked = true;
            this.buttonItem2.CommandParameter = null;
            this.buttonItem2.Name = "buttonItem2";
            // 
            // LanguageSwitch
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.ControlBox = false;
            this.Controls.Add(this.itemPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.highlighter1.SetHighlightColor(this, ((DevComponents.DotNetBar.Validator.eHighlightColor)(resources.GetObject("$this.HighlightColor"))));
            this.highlighter1.SetHighlightOnFocus(this, ((bool)(resources.GetObject("$this.HighlightOnFocus"))));
            this.Icon = null;
            this.Name = "LanguageSwitch";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Deactivate += new System.EventHandler(this.LanguageSwitch_Deactivate);
            this.Load += new System.EventHandler(this.LanguageSwitch_Load);
            this.itemPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }

    public enum LangID
    { EnglishID, TraditionalChineseID, SimplifiedChineseID };
}
