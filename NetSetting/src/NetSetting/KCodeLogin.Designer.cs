namespace NetSetting
{
    partial class KCodeLogin
    {
        /// <summary>
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置 Managed 資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 設計工具產生的程式碼

        /// <summary>
        /// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KCodeLogin));
            this.panelEx1 = new System.Windows.Forms.Panel();
            this.BtnShowPWD = new System.Windows.Forms.Button();
            this.txt_Pwd = new System.Windows.Forms.TextBox();
            this.langPWD = new System.Windows.Forms.Label();
            this.langCancel = new System.Windows.Forms.Button();
            this.langOK = new System.Windows.Forms.Button();
            this.txt_User = new System.Windows.Forms.TextBox();
            this.langUser = new System.Windows.Forms.Label();
            this.panelEx1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelEx1
            // 
            this.panelEx1.Controls.Add(this.BtnShowPWD);
            this.panelEx1.Controls.Add(this.txt_Pwd);
            this.panelEx1.Controls.Add(this.langPWD);
            this.panelEx1.Controls.Add(this.langCancel);
            this.panelEx1.Controls.Add(this.langOK);
            this.panelEx1.Controls.Add(this.txt_User);
            this.panelEx1.Controls.Add(this.langUser);
            resources.ApplyResources(this.panelEx1, "panelEx1");
            this.panelEx1.Name = "panelEx1";
            // 
            // BtnShowPWD
            // 
            this.BtnShowPWD.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnShowPWD.Image = global::NetSetting.Properties.Resources.eye;
            resources.ApplyResources(this.BtnShowPWD, "BtnShowPWD");
            this.BtnShowPWD.Name = "BtnShowPWD";
            this.BtnShowPWD.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BtnShowPWD_MouseDown);
            this.BtnShowPWD.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BtnShowPWD_MouseUp);
            // 
            // txt_Pwd
            // 
            resources.ApplyResources(this.txt_Pwd, "txt_Pwd");
            this.txt_Pwd.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txt_Pwd.Name = "txt_Pwd";
            this.txt_Pwd.UseSystemPasswordChar = true;
            // 
            // langPWD
            // 
            resources.ApplyResources(this.langPWD, "langPWD");
            this.langPWD.Name = "langPWD";
            // 
            // langCancel
            // 
            this.langCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.langCancel, "langCancel");
            this.langCancel.Name = "langCancel";
            this.langCancel.Click += new System.EventHandler(this.langCancel_Click);
            // 
            // langOK
            // 
            this.langOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.langOK, "langOK");
            this.langOK.Name = "langOK";
            this.langOK.Click += new System.EventHandler(this.langOK_Click);
            // 
            // txt_User
            // 
            resources.ApplyResources(this.txt_User, "txt_User");
            this.txt_User.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txt_User.Name = "txt_User";
            // 
            // langUser
            // 
            resources.ApplyResources(this.langUser, "langUser");
            this.langUser.Name = "langUser";
            // 
            // KCodeLogin
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.panelEx1);
            this.Name = "KCodeLogin";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.panelEx1.ResumeLayout(false);
            this.panelEx1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelEx1;
        public System.Windows.Forms.TextBox txt_User;
        private System.Windows.Forms.Label langUser;
        private System.Windows.Forms.Button langOK;
        private System.Windows.Forms.Button langCancel;
        public System.Windows.Forms.TextBox txt_Pwd;
        private System.Windows.Forms.Label langPWD;
        private System.Windows.Forms.Button BtnShowPWD;
    }
}
