namespace NetSetting
{
    partial class Confirm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Confirm));
            this.panelEx1 = new System.Windows.Forms.Panel();
            this.langCancel = new System.Windows.Forms.Button();
            this.langYes = new System.Windows.Forms.Button();
            this.langAction = new System.Windows.Forms.Label();
            this.langWarning = new System.Windows.Forms.Label();
            this.panelEx1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelEx1
            // 
            this.panelEx1.Controls.Add(this.langCancel);
            this.panelEx1.Controls.Add(this.langYes);
            this.panelEx1.Controls.Add(this.langAction);
            this.panelEx1.Controls.Add(this.langWarning);
            resources.ApplyResources(this.panelEx1, "panelEx1");
            this.panelEx1.Name = "panelEx1";
            // 
            // langCancel
            // 
            this.langCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.langCancel, "langCancel");
            this.langCancel.Name = "langCancel";
            this.langCancel.Click += new System.EventHandler(this.langCancel_Click);
            // 
            // langYes
            // 
            this.langYes.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.langYes, "langYes");
            this.langYes.Name = "langYes";
            this.langYes.Click += new System.EventHandler(this.langYes_Click);
            // 
            // langAction
            // 
            resources.ApplyResources(this.langAction, "langAction");
            this.langAction.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.langAction.Name = "langAction";
            // 
            // langWarning
            // 
            this.langWarning.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            resources.ApplyResources(this.langWarning, "langWarning");
            this.langWarning.ForeColor = System.Drawing.Color.Red;
            this.langWarning.Name = "langWarning";
            // 
            // Confirm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.panelEx1);
            this.Name = "Confirm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.panelEx1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelEx1;
        private System.Windows.Forms.Label langWarning;
        private System.Windows.Forms.Label langAction;
        private System.Windows.Forms.Button langYes;
        private System.Windows.Forms.Button langCancel;
    }
}
