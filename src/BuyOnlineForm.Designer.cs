namespace IxlaDex {
    partial class BuyOnlineForm {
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

        private string m_server = "";
        private string m_model = "";
        private string m_deviceId = "";
        private string m_mapVersion = "";
        private string m_price = "";
        private bool m_result = true;

        public BuyOnlineForm(
            string server, 
            string model, 
            string deviceId, 
            string mapVersion,
            string price)
        {
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            m_server = server;
            m_model = model;
            m_deviceId = deviceId;
            m_mapVersion = mapVersion;
            m_price = price;

            InitializeComponent();
        }

        public void setTitle(string title) {
            this.Text = title;
        }

        public bool result() {
            return m_result;
        }

        #region Windows Form 設計工具產生的程式碼

        /// <summary>
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器
        /// 修改這個方法的內容。
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BuyOnlineForm));
            this.label_banner = new System.Windows.Forms.Label();
            this.groupBox_email = new System.Windows.Forms.GroupBox();
            this.input_mailTextBox = new System.Windows.Forms.TextBox();
            this.buyDialogTitle = new System.Windows.Forms.Label();
            this.closeDialogBtn = new System.Windows.Forms.Button();
            this.openBuyBtn = new System.Windows.Forms.Button();
            this.groupBox_price = new System.Windows.Forms.GroupBox();
            this.label_price = new System.Windows.Forms.Label();
            this.pb_banner = new System.Windows.Forms.PictureBox();
            this.groupBox_email.SuspendLayout();
            this.groupBox_price.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_banner)).BeginInit();
            this.SuspendLayout();
            // 
            // label_banner
            // 
            this.label_banner.Font = new System.Drawing.Font("Microsoft JhengHei", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label_banner.ForeColor = System.Drawing.Color.DimGray;
            this.label_banner.Location = new System.Drawing.Point(60, 74);
            this.label_banner.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label_banner.Name = "label_banner";
            this.label_banner.Size = new System.Drawing.Size(570, 137);
            this.label_banner.TabIndex = 0;
            this.label_banner.Text = "1. Please fill in your email address.\r\n\r\n2. System will automatically send you a" +
    " purchase\r\n    confirmation letter to your mailbox \r\n    after clicking \"Buy Onli" +
    "ne\".";
            // 
            // groupBox_email
            // 
            this.groupBox_email.Controls.Add(this.input_mailTextBox);
            this.groupBox_email.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox_email.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.groupBox_email.Location = new System.Drawing.Point(28, 366);
            this.groupBox_email.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.groupBox_email.Name = "groupBox_email";
            this.groupBox_email.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.groupBox_email.Size = new System.Drawing.Size(624, 89);
            this.groupBox_email.TabIndex = 11;
            this.groupBox_email.TabStop = false;
            this.groupBox_email.Text = "Please input your email";
            // 
            // input_mailTextBox
            // 
            this.input_mailTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.input_mailTextBox.Font = new System.Drawing.Font("Microsoft JhengHei", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.input_mailTextBox.Location = new System.Drawing.Point(22, 36);
            this.input_mailTextBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.input_mailTextBox.Name = "input_mailTextBox";
            this.input_mailTextBox.Size = new System.Drawing.Size(580, 34);
            this.input_mailTextBox.TabIndex = 4;
            // 
            // buyDialogTitle
            // 
            this.buyDialogTitle.AutoSize = true;
            this.buyDialogTitle.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buyDialogTitle.Location = new System.Drawing.Point(39, 16);
            this.buyDialogTitle.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.buyDialogTitle.Name = "buyDialogTitle";
            this.buyDialogTitle.Size = new System.Drawing.Size(470, 30);
            this.buyDialogTitle.TabIndex = 10;
            this.buyDialogTitle.Text = "Instructions of Purchasing a Secret Code";
            this.buyDialogTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // closeDialogBtn
            // 
            this.closeDialogBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(115)))), ((int)(((byte)(231)))));
            this.closeDialogBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.closeDialogBtn.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.closeDialogBtn.ForeColor = System.Drawing.Color.White;
            this.closeDialogBtn.Location = new System.Drawing.Point(480, 466);
            this.closeDialogBtn.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.closeDialogBtn.Name = "closeDialogBtn";
            this.closeDialogBtn.Size = new System.Drawing.Size(172, 53);
            this.closeDialogBtn.TabIndex = 9;
            this.closeDialogBtn.Text = "Close";
            this.closeDialogBtn.UseVisualStyleBackColor = false;
            this.closeDialogBtn.Click += new System.EventHandler(this.closeDialogBtn_Click);
            // 
            // openBuyBtn
            // 
            this.openBuyBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(115)))), ((int)(((byte)(231)))));
            this.openBuyBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.openBuyBtn.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.openBuyBtn.ForeColor = System.Drawing.Color.White;
            this.openBuyBtn.Location = new System.Drawing.Point(28, 466);
            this.openBuyBtn.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.openBuyBtn.Name = "openBuyBtn";
            this.openBuyBtn.Size = new System.Drawing.Size(172, 53);
            this.openBuyBtn.TabIndex = 8;
            this.openBuyBtn.Text = "Buy Online";
            this.openBuyBtn.UseVisualStyleBackColor = false;
            this.openBuyBtn.Click += new System.EventHandler(this.openBrowserBtn_Click);
            // 
            // groupBox_price
            // 
            this.groupBox_price.Controls.Add(this.label_price);
            this.groupBox_price.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox_price.Location = new System.Drawing.Point(28, 241);
            this.groupBox_price.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.groupBox_price.Name = "groupBox_price";
            this.groupBox_price.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.groupBox_price.Size = new System.Drawing.Size(624, 115);
            this.groupBox_price.TabIndex = 12;
            this.groupBox_price.TabStop = false;
            this.groupBox_price.Text = "Price";
            // 
            // label_price
            // 
            this.label_price.AutoSize = true;
            this.label_price.Font = new System.Drawing.Font("Microsoft JhengHei", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_price.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.label_price.Location = new System.Drawing.Point(18, 38);
            this.label_price.Name = "label_price";
            this.label_price.Size = new System.Drawing.Size(102, 27);
            this.label_price.TabIndex = 0;
            this.label_price.Text = "TWD 960";
            // 
            // pb_banner
            // 
            this.pb_banner.Image = ((System.Drawing.Image)(resources.GetObject("pb_banner.Image")));
            this.pb_banner.Location = new System.Drawing.Point(31, 53);
            this.pb_banner.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.pb_banner.Name = "pb_banner";
            this.pb_banner.Size = new System.Drawing.Size(624, 170);
            this.pb_banner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pb_banner.TabIndex = 15;
            this.pb_banner.TabStop = false;
            // 
            // BuyOnlineForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(250)))), ((int)(((byte)(251)))));
            this.ClientSize = new System.Drawing.Size(667, 535);
            this.Controls.Add(this.label_banner);
            this.Controls.Add(this.pb_banner);
            this.Controls.Add(this.groupBox_price);
            this.Controls.Add(this.groupBox_email);
            this.Controls.Add(this.buyDialogTitle);
            this.Controls.Add(this.closeDialogBtn);
            this.Controls.Add(this.openBuyBtn);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "BuyOnlineForm";
            this.Text = "Buy Online";
            this.Load += new System.EventHandler(this.BuyOnlineForm_Load);
            this.groupBox_email.ResumeLayout(false);
            this.groupBox_email.PerformLayout();
            this.groupBox_price.ResumeLayout(false);
            this.groupBox_price.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_banner)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label label_banner;
        private System.Windows.Forms.GroupBox groupBox_email;
        private System.Windows.Forms.TextBox input_mailTextBox;
        private System.Windows.Forms.Label buyDialogTitle;
        private System.Windows.Forms.Button closeDialogBtn;
        private System.Windows.Forms.Button openBuyBtn;
        private System.Windows.Forms.GroupBox groupBox_price;
        private System.Windows.Forms.Label label_price;
        private System.Windows.Forms.PictureBox pb_banner;
    }
}
