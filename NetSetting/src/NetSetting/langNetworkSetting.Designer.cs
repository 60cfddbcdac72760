namespace NetSetting
{
    partial class langNetworkSetting
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(langNetworkSetting));
            this.langCards = new System.Windows.Forms.Label();
            this.listCards = new System.Windows.Forms.ListView();
            this.langColName = new System.Windows.Forms.ColumnHeader();
            this.langColIP = new System.Windows.Forms.ColumnHeader();
            this.langColMask = new System.Windows.Forms.ColumnHeader();
            this.langColSubNet = new System.Windows.Forms.ColumnHeader();
            this.langColMAC = new System.Windows.Forms.ColumnHeader();
            this.langPrinterMAC = new System.Windows.Forms.Label();
            this.txtPrinterMAC = new System.Windows.Forms.TextBox();
            this.langPrinterIP = new System.Windows.Forms.Label();
            this.txtPrinterIP = new System.Windows.Forms.TextBox();
            this.langLogin = new System.Windows.Forms.Button();
            this.langLanguage = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // langCards
            // 
            resources.ApplyResources(this.langCards, "langCards");
            this.langCards.Location = new System.Drawing.Point(12, 9);
            this.langCards.Name = "langCards";
            this.langCards.Size = new System.Drawing.Size(560, 20);
            // 
            // listCards
            // 
            this.listCards.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.langColName,
            this.langColIP,
            this.langColMask,
            this.langColSubNet,
            this.langColMAC});
            this.listCards.FullRowSelect = true;
            this.listCards.HideSelection = false;
            this.listCards.Location = new System.Drawing.Point(12, 32);
            this.listCards.MultiSelect = false;
            this.listCards.Name = "listCards";
            this.listCards.Size = new System.Drawing.Size(560, 120);
            this.listCards.TabIndex = 0;
            this.listCards.View = System.Windows.Forms.View.Details;
            // 
            // langColName
            // 
            resources.ApplyResources(this.langColName, "langColName");
            this.langColName.Name = "langColName";
            this.langColName.Width = 110;
            // 
            // langColIP
            // 
            resources.ApplyResources(this.langColIP, "langColIP");
            this.langColIP.Name = "langColIP";
            this.langColIP.Width = 110;
            // 
            // langColMask
            // 
            resources.ApplyResources(this.langColMask, "langColMask");
            this.langColMask.Name = "langColMask";
            this.langColMask.Width = 110;
            // 
            // langColSubNet
            // 
            resources.ApplyResources(this.langColSubNet, "langColSubNet");
            this.langColSubNet.Name = "langColSubNet";
            this.langColSubNet.Width = 110;
            // 
            // langColMAC
            // 
            resources.ApplyResources(this.langColMAC, "langColMAC");
            this.langColMAC.Name = "langColMAC";
            this.langColMAC.Width = 112;
            // 
            // langPrinterMAC
            // 
            resources.ApplyResources(this.langPrinterMAC, "langPrinterMAC");
            this.langPrinterMAC.Location = new System.Drawing.Point(12, 168);
            this.langPrinterMAC.Name = "langPrinterMAC";
            this.langPrinterMAC.Size = new System.Drawing.Size(140, 20);
            // 
            // txtPrinterMAC
            // 
            this.txtPrinterMAC.Location = new System.Drawing.Point(160, 165);
            this.txtPrinterMAC.Name = "txtPrinterMAC";
            this.txtPrinterMAC.Size = new System.Drawing.Size(200, 23);
            this.txtPrinterMAC.TabIndex = 1;
            // 
            // langPrinterIP
            // 
            resources.ApplyResources(this.langPrinterIP, "langPrinterIP");
            this.langPrinterIP.Location = new System.Drawing.Point(12, 200);
            this.langPrinterIP.Name = "langPrinterIP";
            this.langPrinterIP.Size = new System.Drawing.Size(140, 20);
            // 
            // txtPrinterIP
            // 
            this.txtPrinterIP.Location = new System.Drawing.Point(160, 197);
            this.txtPrinterIP.Name = "txtPrinterIP";
            this.txtPrinterIP.Size = new System.Drawing.Size(200, 23);
            this.txtPrinterIP.TabIndex = 2;
            // 
            // langLogin
            // 
            resources.ApplyResources(this.langLogin, "langLogin");
            this.langLogin.Location = new System.Drawing.Point(372, 195);
            this.langLogin.Name = "langLogin";
            this.langLogin.Size = new System.Drawing.Size(96, 27);
            this.langLogin.TabIndex = 3;
            this.langLogin.Click += new System.EventHandler(this.langLogin_Click);
            // 
            // langLanguage
            // 
            resources.ApplyResources(this.langLanguage, "langLanguage");
            this.langLanguage.Location = new System.Drawing.Point(476, 195);
            this.langLanguage.Name = "langLanguage";
            this.langLanguage.Size = new System.Drawing.Size(96, 27);
            this.langLanguage.TabIndex = 4;
            this.langLanguage.Click += new System.EventHandler(this.langLanguage_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(12, 236);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(560, 40);
            // 
            // langNetworkSetting
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 286);
            this.Controls.Add(this.langCards);
            this.Controls.Add(this.listCards);
            this.Controls.Add(this.langPrinterMAC);
            this.Controls.Add(this.txtPrinterMAC);
            this.Controls.Add(this.langPrinterIP);
            this.Controls.Add(this.txtPrinterIP);
            this.Controls.Add(this.langLogin);
            this.Controls.Add(this.langLanguage);
            this.Controls.Add(this.lblStatus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "langNetworkSetting";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label langCards;
        private System.Windows.Forms.ListView listCards;
        private System.Windows.Forms.ColumnHeader langColName;
        private System.Windows.Forms.ColumnHeader langColIP;
        private System.Windows.Forms.ColumnHeader langColMask;
        private System.Windows.Forms.ColumnHeader langColSubNet;
        private System.Windows.Forms.ColumnHeader langColMAC;
        private System.Windows.Forms.Label langPrinterMAC;
        public System.Windows.Forms.TextBox txtPrinterMAC;
        private System.Windows.Forms.Label langPrinterIP;
        public System.Windows.Forms.TextBox txtPrinterIP;
        private System.Windows.Forms.Button langLogin;
        private System.Windows.Forms.Button langLanguage;
        private System.Windows.Forms.Label lblStatus;
    }
}
