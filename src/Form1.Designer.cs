namespace IxlaDex
{
    partial class Form1
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage_welcome = new System.Windows.Forms.TabPage();
            this.comboBox_lang = new System.Windows.Forms.ComboBox();
            this.welcomePage_FaeMailLink = new System.Windows.Forms.LinkLabel();
            this.welcomePage_eMail = new System.Windows.Forms.Label();
            this.welcomePage_start = new System.Windows.Forms.Button();
            this.welcome_NoticeGroup = new System.Windows.Forms.GroupBox();
            this.welcome_updateContent = new System.Windows.Forms.Label();
            this.welcomePage_title = new System.Windows.Forms.Label();
            this.pb_welcomeBanner = new System.Windows.Forms.PictureBox();
            this.tabPage_Flash = new System.Windows.Forms.TabPage();
            this.FlashPage_NextGroup = new System.Windows.Forms.GroupBox();
            this.FlashPage_Next = new System.Windows.Forms.Button();
            this.FlashPage_SDSelectStatusGroup = new System.Windows.Forms.GroupBox();
            this.FlashPage_InforSDPanel = new System.Windows.Forms.Panel();
            this.FlashPage_InforSDLabel = new System.Windows.Forms.Label();
            this.FlashPage_SDSelectStartGroup = new System.Windows.Forms.GroupBox();
            this.FlashPage_SDSelectStart = new System.Windows.Forms.Button();
            this.FlashPage_SDSelectGroup = new System.Windows.Forms.GroupBox();
            this.FlashPage_SDSelectBrowser = new System.Windows.Forms.Button();
            this.FlashPage_SDSelect = new System.Windows.Forms.TextBox();
            this.FlashPage_SDSelectCard = new System.Windows.Forms.Label();
            this.tabPage_checkPage = new System.Windows.Forms.TabPage();
            this.checkPage_nextGroup = new System.Windows.Forms.GroupBox();
            this.checkPage_nextBtn = new System.Windows.Forms.Button();
            this.checkPage_checkPannelGroup = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.checkPage_noBananaPanel = new System.Windows.Forms.Panel();
            this.checkPage_noBananaLabel = new System.Windows.Forms.Label();
            this.checkPage_noUpdatePanel = new System.Windows.Forms.Panel();
            this.checkPage_noUpdateLabel = new System.Windows.Forms.Label();
            this.checkPage_mapUpdatePanel = new System.Windows.Forms.Panel();
            this.checkPage_mapUpdateLabel = new System.Windows.Forms.Label();
            this.checkPage_keyUpdatePanel = new System.Windows.Forms.Panel();
            this.checkPage_keyUpdateLabel = new System.Windows.Forms.Label();
            this.checkPage_warrantyGroup = new System.Windows.Forms.GroupBox();
            this.checkPage_textBoxWarranty = new System.Windows.Forms.TextBox();
            this.checkPage_inforGroup = new System.Windows.Forms.GroupBox();
            this.checkPage_textBoxDeviceID = new System.Windows.Forms.TextBox();
            this.checkPage_textBoxModel = new System.Windows.Forms.TextBox();
            this.checkPage_deviceIDLabel = new System.Windows.Forms.Label();
            this.checkPage_modelLabel = new System.Windows.Forms.Label();
            this.tabPage_keyPage = new System.Windows.Forms.TabPage();
            this.label2_keyBanner = new System.Windows.Forms.Label();
            this.label1_keyBanner = new System.Windows.Forms.Label();
            this.pb_keyBanner = new System.Windows.Forms.PictureBox();
            this.keyPage_modelLabel = new System.Windows.Forms.Label();
            this.keyPage_textBoxModel = new System.Windows.Forms.TextBox();
            this.keyPage_deviceIDLabel = new System.Windows.Forms.Label();
            this.keyPage_textBoxDeviceID = new System.Windows.Forms.TextBox();
            this.keyPage_SCIDGroup = new System.Windows.Forms.GroupBox();
            this.keyPage_secretCodeLabel = new System.Windows.Forms.Label();
            this.keyPage_textBoxSC1 = new System.Windows.Forms.TextBox();
            this.keyPage_textBoxPot1 = new System.Windows.Forms.Label();
            this.keyPage_textBoxSC2 = new System.Windows.Forms.TextBox();
            this.keyPage_textBoxPot2 = new System.Windows.Forms.Label();
            this.keyPage_textBoxSC3 = new System.Windows.Forms.TextBox();
            this.keyPage_textBoxPot3 = new System.Windows.Forms.Label();
            this.keyPage_textBoxSC4 = new System.Windows.Forms.TextBox();
            this.keyPage_textBoxPot4 = new System.Windows.Forms.Label();
            this.keyPage_textBoxSC5 = new System.Windows.Forms.TextBox();
            this.keyPage_getKeyBtn = new System.Windows.Forms.Button();
            this.keyPage_buySCIDBtn = new System.Windows.Forms.Button();
            this.tabPage_copyPage = new System.Windows.Forms.TabPage();
            this.pb_finishFlag = new System.Windows.Forms.PictureBox();
            this.label_finishBanner = new System.Windows.Forms.Label();
            this.pb_finishBanner = new System.Windows.Forms.PictureBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.copyPage_updateLabel = new System.Windows.Forms.Label();
            this.copyPage_updateFinishBtn = new System.Windows.Forms.Button();
            this.tabPage_Flash2 = new System.Windows.Forms.TabPage();
            this.FlashPage_ModelDeviceIDGroup = new System.Windows.Forms.GroupBox();
            this.Flash2Page_deviceId = new System.Windows.Forms.TextBox();
            this.FlashPage_infor_deviceID = new System.Windows.Forms.Label();
            this.Flash2Page_comboBox_model = new System.Windows.Forms.ComboBox();
            this.FlashPage_infor_model = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.Flash2_button_browse = new System.Windows.Forms.Button();
            this.Flash2Page_SDSelect = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.Flash2_panel = new System.Windows.Forms.Panel();
            this.Flash2_instruction = new System.Windows.Forms.Label();
            this.Flash2_button_help = new System.Windows.Forms.Button();
            this.Flash2_button_next = new System.Windows.Forms.Button();
            this.tabPage_Failed = new System.Windows.Forms.TabPage();
            this.pb_failFlag = new System.Windows.Forms.PictureBox();
            this.label_failBanner = new System.Windows.Forms.Label();
            this.pb_failBanner = new System.Windows.Forms.PictureBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label_failedPage_status = new System.Windows.Forms.Label();
            this.button_failedPage_tryAgain = new System.Windows.Forms.Button();
            this.button_failedPage_close = new System.Windows.Forms.Button();
            this.timer_sd_detect = new System.Windows.Forms.Timer(this.components);
            this.tabControl1.SuspendLayout();
            this.tabPage_welcome.SuspendLayout();
            this.welcome_NoticeGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_welcomeBanner)).BeginInit();
            this.tabPage_Flash.SuspendLayout();
            this.FlashPage_NextGroup.SuspendLayout();
            this.FlashPage_SDSelectStatusGroup.SuspendLayout();
            this.FlashPage_InforSDPanel.SuspendLayout();
            this.FlashPage_SDSelectStartGroup.SuspendLayout();
            this.FlashPage_SDSelectGroup.SuspendLayout();
            this.tabPage_checkPage.SuspendLayout();
            this.checkPage_nextGroup.SuspendLayout();
            this.checkPage_checkPannelGroup.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.checkPage_noBananaPanel.SuspendLayout();
            this.checkPage_noUpdatePanel.SuspendLayout();
            this.checkPage_mapUpdatePanel.SuspendLayout();
            this.checkPage_keyUpdatePanel.SuspendLayout();
            this.checkPage_warrantyGroup.SuspendLayout();
            this.checkPage_inforGroup.SuspendLayout();
            this.tabPage_keyPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_keyBanner)).BeginInit();
            this.keyPage_SCIDGroup.SuspendLayout();
            this.tabPage_copyPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_finishFlag)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_finishBanner)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.tabPage_Flash2.SuspendLayout();
            this.FlashPage_ModelDeviceIDGroup.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.Flash2_panel.SuspendLayout();
            this.tabPage_Failed.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_failFlag)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_failBanner)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // tabControl1
            this.tabControl1.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabControl1.Controls.Add(this.tabPage_welcome);
            this.tabControl1.Controls.Add(this.tabPage_Flash);
            this.tabControl1.Controls.Add(this.tabPage_checkPage);
            this.tabControl1.Controls.Add(this.tabPage_keyPage);
            this.tabControl1.Controls.Add(this.tabPage_copyPage);
            this.tabControl1.Controls.Add(this.tabPage_Flash2);
            this.tabControl1.Controls.Add(this.tabPage_Failed);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.ItemSize = new System.Drawing.Size(0, 1);
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(800, 560);
            this.tabControl1.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabControl1.TabIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // tabPage_welcome
            this.tabPage_welcome.BackColor = System.Drawing.Color.White;
            this.tabPage_welcome.Controls.Add(this.comboBox_lang);
            this.tabPage_welcome.Controls.Add(this.welcomePage_FaeMailLink);
            this.tabPage_welcome.Controls.Add(this.welcomePage_eMail);
            this.tabPage_welcome.Controls.Add(this.welcomePage_start);
            this.tabPage_welcome.Controls.Add(this.welcome_NoticeGroup);
            this.tabPage_welcome.Controls.Add(this.welcomePage_title);
            this.tabPage_welcome.Controls.Add(this.pb_welcomeBanner);
            this.tabPage_welcome.Location = new System.Drawing.Point(4, 5);
            this.tabPage_welcome.Name = "tabPage_welcome";
            this.tabPage_welcome.Size = new System.Drawing.Size(792, 551);
            this.tabPage_welcome.TabIndex = 0;
            this.tabPage_welcome.Text = "Welcome";
            // pb_welcomeBanner
            this.pb_welcomeBanner.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(115)))), ((int)(((byte)(231)))));
            this.pb_welcomeBanner.Location = new System.Drawing.Point(0, 0);
            this.pb_welcomeBanner.Name = "pb_welcomeBanner";
            this.pb_welcomeBanner.Size = new System.Drawing.Size(792, 100);
            this.pb_welcomeBanner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // welcomePage_title
            this.welcomePage_title.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.welcomePage_title.Location = new System.Drawing.Point(20, 115);
            this.welcomePage_title.Name = "welcomePage_title";
            this.welcomePage_title.Size = new System.Drawing.Size(600, 30);
            this.welcomePage_title.Text = "Welcome";
            this.welcomePage_title.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // comboBox_lang
            this.comboBox_lang.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_lang.Location = new System.Drawing.Point(632, 120);
            this.comboBox_lang.Name = "comboBox_lang";
            this.comboBox_lang.Size = new System.Drawing.Size(140, 21);
            this.comboBox_lang.TabIndex = 2;
            this.comboBox_lang.SelectedIndexChanged += new System.EventHandler(this.comboBox_lang_SelectedIndexChanged);
            // welcome_NoticeGroup
            this.welcome_NoticeGroup.Controls.Add(this.welcome_updateContent);
            this.welcome_NoticeGroup.Location = new System.Drawing.Point(20, 160);
            this.welcome_NoticeGroup.Name = "welcome_NoticeGroup";
            this.welcome_NoticeGroup.Size = new System.Drawing.Size(752, 285);
            this.welcome_NoticeGroup.TabIndex = 3;
            this.welcome_NoticeGroup.TabStop = false;
            this.welcome_NoticeGroup.Text = "Update notice";
            // welcome_updateContent
            this.welcome_updateContent.Location = new System.Drawing.Point(15, 25);
            this.welcome_updateContent.Name = "welcome_updateContent";
            this.welcome_updateContent.Size = new System.Drawing.Size(722, 245);
            // welcomePage_eMail
            this.welcomePage_eMail.Location = new System.Drawing.Point(20, 462);
            this.welcomePage_eMail.Name = "welcomePage_eMail";
            this.welcomePage_eMail.Size = new System.Drawing.Size(200, 20);
            this.welcomePage_eMail.Text = "Support e-mail:";
            this.welcomePage_eMail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // welcomePage_FaeMailLink
            this.welcomePage_FaeMailLink.Location = new System.Drawing.Point(225, 462);
            this.welcomePage_FaeMailLink.Name = "welcomePage_FaeMailLink";
            this.welcomePage_FaeMailLink.Size = new System.Drawing.Size(300, 20);
            this.welcomePage_FaeMailLink.TabIndex = 5;
            this.welcomePage_FaeMailLink.TabStop = true;
            this.welcomePage_FaeMailLink.Text = "support@mapupdate.example";
            this.welcomePage_FaeMailLink.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.welcomePage_FaeMailLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.welcomePage_FaeMailLink_LinkClicked);
            // welcomePage_start
            this.welcomePage_start.Location = new System.Drawing.Point(652, 490);
            this.welcomePage_start.Name = "welcomePage_start";
            this.welcomePage_start.Size = new System.Drawing.Size(120, 40);
            this.welcomePage_start.TabIndex = 6;
            this.welcomePage_start.Text = "Start";
            this.welcomePage_start.Click += new System.EventHandler(this.welcomePage_start_Click);
            // tabPage_Flash
            this.tabPage_Flash.BackColor = System.Drawing.Color.White;
            this.tabPage_Flash.Controls.Add(this.FlashPage_SDSelectGroup);
            this.tabPage_Flash.Controls.Add(this.FlashPage_SDSelectStartGroup);
            this.tabPage_Flash.Controls.Add(this.FlashPage_SDSelectStatusGroup);
            this.tabPage_Flash.Controls.Add(this.FlashPage_NextGroup);
            this.tabPage_Flash.Location = new System.Drawing.Point(4, 5);
            this.tabPage_Flash.Name = "tabPage_Flash";
            this.tabPage_Flash.Size = new System.Drawing.Size(792, 551);
            this.tabPage_Flash.TabIndex = 1;
            this.tabPage_Flash.Text = "Flash";
            // FlashPage_SDSelectGroup
            this.FlashPage_SDSelectGroup.Controls.Add(this.FlashPage_SDSelectCard);
            this.FlashPage_SDSelectGroup.Controls.Add(this.FlashPage_SDSelect);
            this.FlashPage_SDSelectGroup.Controls.Add(this.FlashPage_SDSelectBrowser);
            this.FlashPage_SDSelectGroup.Location = new System.Drawing.Point(20, 20);
            this.FlashPage_SDSelectGroup.Name = "FlashPage_SDSelectGroup";
            this.FlashPage_SDSelectGroup.Size = new System.Drawing.Size(752, 70);
            this.FlashPage_SDSelectGroup.TabIndex = 0;
            this.FlashPage_SDSelectGroup.TabStop = false;
            // FlashPage_SDSelectCard
            this.FlashPage_SDSelectCard.Location = new System.Drawing.Point(15, 28);
            this.FlashPage_SDSelectCard.Name = "FlashPage_SDSelectCard";
            this.FlashPage_SDSelectCard.Size = new System.Drawing.Size(120, 20);
            this.FlashPage_SDSelectCard.Text = "SD card / USB:";
            this.FlashPage_SDSelectCard.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // FlashPage_SDSelect
            this.FlashPage_SDSelect.Location = new System.Drawing.Point(140, 28);
            this.FlashPage_SDSelect.Name = "FlashPage_SDSelect";
            this.FlashPage_SDSelect.Size = new System.Drawing.Size(480, 20);
            this.FlashPage_SDSelect.TabIndex = 1;
            // FlashPage_SDSelectBrowser
            this.FlashPage_SDSelectBrowser.Location = new System.Drawing.Point(632, 25);
            this.FlashPage_SDSelectBrowser.Name = "FlashPage_SDSelectBrowser";
            this.FlashPage_SDSelectBrowser.Size = new System.Drawing.Size(105, 27);
            this.FlashPage_SDSelectBrowser.TabIndex = 2;
            this.FlashPage_SDSelectBrowser.Text = "Browse";
            this.FlashPage_SDSelectBrowser.Click += new System.EventHandler(this.FlashPage_SDSelectBrowser_Click);
            // FlashPage_SDSelectStartGroup
            this.FlashPage_SDSelectStartGroup.Controls.Add(this.FlashPage_SDSelectStart);
            this.FlashPage_SDSelectStartGroup.Location = new System.Drawing.Point(20, 100);
            this.FlashPage_SDSelectStartGroup.Name = "FlashPage_SDSelectStartGroup";
            this.FlashPage_SDSelectStartGroup.Size = new System.Drawing.Size(752, 70);
            this.FlashPage_SDSelectStartGroup.TabIndex = 1;
            this.FlashPage_SDSelectStartGroup.TabStop = false;
            // FlashPage_SDSelectStart
            this.FlashPage_SDSelectStart.Location = new System.Drawing.Point(15, 22);
            this.FlashPage_SDSelectStart.Name = "FlashPage_SDSelectStart";
            this.FlashPage_SDSelectStart.Size = new System.Drawing.Size(120, 35);
            this.FlashPage_SDSelectStart.TabIndex = 0;
            this.FlashPage_SDSelectStart.Text = "Start";
            this.FlashPage_SDSelectStart.Click += new System.EventHandler(this.FlashPage_SDSelectStart_Click);
            // FlashPage_SDSelectStatusGroup
            this.FlashPage_SDSelectStatusGroup.Controls.Add(this.FlashPage_InforSDPanel);
            this.FlashPage_SDSelectStatusGroup.Location = new System.Drawing.Point(20, 180);
            this.FlashPage_SDSelectStatusGroup.Name = "FlashPage_SDSelectStatusGroup";
            this.FlashPage_SDSelectStatusGroup.Size = new System.Drawing.Size(752, 280);
            this.FlashPage_SDSelectStatusGroup.TabIndex = 2;
            this.FlashPage_SDSelectStatusGroup.TabStop = false;
            this.FlashPage_SDSelectStatusGroup.Text = "Instructions";
            // FlashPage_InforSDPanel
            this.FlashPage_InforSDPanel.Controls.Add(this.FlashPage_InforSDLabel);
            this.FlashPage_InforSDPanel.Location = new System.Drawing.Point(15, 25);
            this.FlashPage_InforSDPanel.Name = "FlashPage_InforSDPanel";
            this.FlashPage_InforSDPanel.Size = new System.Drawing.Size(722, 240);
            this.FlashPage_InforSDPanel.TabIndex = 0;
            // FlashPage_InforSDLabel
            this.FlashPage_InforSDLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FlashPage_InforSDLabel.Location = new System.Drawing.Point(0, 0);
            this.FlashPage_InforSDLabel.Name = "FlashPage_InforSDLabel";
            this.FlashPage_InforSDLabel.Size = new System.Drawing.Size(722, 240);
            // FlashPage_NextGroup
            this.FlashPage_NextGroup.Controls.Add(this.FlashPage_Next);
            this.FlashPage_NextGroup.Location = new System.Drawing.Point(20, 468);
            this.FlashPage_NextGroup.Name = "FlashPage_NextGroup";
            this.FlashPage_NextGroup.Size = new System.Drawing.Size(752, 70);
            this.FlashPage_NextGroup.TabIndex = 3;
            this.FlashPage_NextGroup.TabStop = false;
            // FlashPage_Next
            this.FlashPage_Next.Enabled = false;
            this.FlashPage_Next.Location = new System.Drawing.Point(617, 22);
            this.FlashPage_Next.Name = "FlashPage_Next";
            this.FlashPage_Next.Size = new System.Drawing.Size(120, 35);
            this.FlashPage_Next.TabIndex = 0;
            this.FlashPage_Next.Text = "Next";
            this.FlashPage_Next.Click += new System.EventHandler(this.FlashPage_Next_Click);
            // tabPage_checkPage
            this.tabPage_checkPage.BackColor = System.Drawing.Color.White;
            this.tabPage_checkPage.Controls.Add(this.checkPage_inforGroup);
            this.tabPage_checkPage.Controls.Add(this.checkPage_warrantyGroup);
            this.tabPage_checkPage.Controls.Add(this.checkPage_checkPannelGroup);
            this.tabPage_checkPage.Controls.Add(this.checkPage_nextGroup);
            this.tabPage_checkPage.Location = new System.Drawing.Point(4, 5);
            this.tabPage_checkPage.Name = "tabPage_checkPage";
            this.tabPage_checkPage.Size = new System.Drawing.Size(792, 551);
            this.tabPage_checkPage.TabIndex = 2;
            this.tabPage_checkPage.Text = "Check";
            // checkPage_inforGroup
            this.checkPage_inforGroup.Controls.Add(this.checkPage_modelLabel);
            this.checkPage_inforGroup.Controls.Add(this.checkPage_textBoxModel);
            this.checkPage_inforGroup.Controls.Add(this.checkPage_deviceIDLabel);
            this.checkPage_inforGroup.Controls.Add(this.checkPage_textBoxDeviceID);
            this.checkPage_inforGroup.Location = new System.Drawing.Point(20, 15);
            this.checkPage_inforGroup.Name = "checkPage_inforGroup";
            this.checkPage_inforGroup.Size = new System.Drawing.Size(752, 65);
            this.checkPage_inforGroup.TabIndex = 0;
            this.checkPage_inforGroup.TabStop = false;
            // checkPage_modelLabel
            this.checkPage_modelLabel.Location = new System.Drawing.Point(15, 26);
            this.checkPage_modelLabel.Name = "checkPage_modelLabel";
            this.checkPage_modelLabel.Size = new System.Drawing.Size(90, 20);
            this.checkPage_modelLabel.Text = "Model:";
            this.checkPage_modelLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // checkPage_textBoxModel
            this.checkPage_textBoxModel.Location = new System.Drawing.Point(110, 26);
            this.checkPage_textBoxModel.Name = "checkPage_textBoxModel";
            this.checkPage_textBoxModel.ReadOnly = true;
            this.checkPage_textBoxModel.Size = new System.Drawing.Size(250, 20);
            this.checkPage_textBoxModel.TabIndex = 1;
            // checkPage_deviceIDLabel
            this.checkPage_deviceIDLabel.Location = new System.Drawing.Point(385, 26);
            this.checkPage_deviceIDLabel.Name = "checkPage_deviceIDLabel";
            this.checkPage_deviceIDLabel.Size = new System.Drawing.Size(90, 20);
            this.checkPage_deviceIDLabel.Text = "Device ID:";
            this.checkPage_deviceIDLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // checkPage_textBoxDeviceID
            this.checkPage_textBoxDeviceID.Location = new System.Drawing.Point(480, 26);
            this.checkPage_textBoxDeviceID.Name = "checkPage_textBoxDeviceID";
            this.checkPage_textBoxDeviceID.ReadOnly = true;
            this.checkPage_textBoxDeviceID.Size = new System.Drawing.Size(257, 20);
            this.checkPage_textBoxDeviceID.TabIndex = 3;
            // checkPage_warrantyGroup
            this.checkPage_warrantyGroup.Controls.Add(this.checkPage_textBoxWarranty);
            this.checkPage_warrantyGroup.Location = new System.Drawing.Point(20, 88);
            this.checkPage_warrantyGroup.Name = "checkPage_warrantyGroup";
            this.checkPage_warrantyGroup.Size = new System.Drawing.Size(752, 55);
            this.checkPage_warrantyGroup.TabIndex = 1;
            this.checkPage_warrantyGroup.TabStop = false;
            this.checkPage_warrantyGroup.Text = "Warranty";
            this.checkPage_warrantyGroup.Visible = false;
            // checkPage_textBoxWarranty
            this.checkPage_textBoxWarranty.Location = new System.Drawing.Point(15, 22);
            this.checkPage_textBoxWarranty.Name = "checkPage_textBoxWarranty";
            this.checkPage_textBoxWarranty.ReadOnly = true;
            this.checkPage_textBoxWarranty.Size = new System.Drawing.Size(722, 20);
            this.checkPage_textBoxWarranty.TabIndex = 0;
            // checkPage_checkPannelGroup
            this.checkPage_checkPannelGroup.Controls.Add(this.tableLayoutPanel1);
            this.checkPage_checkPannelGroup.Location = new System.Drawing.Point(20, 150);
            this.checkPage_checkPannelGroup.Name = "checkPage_checkPannelGroup";
            this.checkPage_checkPannelGroup.Size = new System.Drawing.Size(752, 310);
            this.checkPage_checkPannelGroup.TabIndex = 2;
            this.checkPage_checkPannelGroup.TabStop = false;
            this.checkPage_checkPannelGroup.Text = "Map status";
            // tableLayoutPanel1
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.checkPage_noBananaPanel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.checkPage_noUpdatePanel, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.checkPage_mapUpdatePanel, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.checkPage_keyUpdatePanel, 0, 3);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(8, 4, 8, 4);
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(746, 291);
            this.tableLayoutPanel1.TabIndex = 0;
            // checkPage_noBananaPanel
            this.checkPage_noBananaPanel.BackColor = System.Drawing.Color.LightGray;
            this.checkPage_noBananaPanel.Controls.Add(this.checkPage_noBananaLabel);
            this.checkPage_noBananaPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkPage_noBananaPanel.Name = "checkPage_noBananaPanel";
            this.checkPage_noBananaPanel.TabIndex = 0;
            // checkPage_noBananaLabel
            this.checkPage_noBananaLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkPage_noBananaLabel.ForeColor = System.Drawing.Color.SlateGray;
            this.checkPage_noBananaLabel.Name = "checkPage_noBananaLabel";
            this.checkPage_noBananaLabel.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.checkPage_noBananaLabel.Text = "Unknown SD card";
            this.checkPage_noBananaLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // checkPage_noUpdatePanel
            this.checkPage_noUpdatePanel.BackColor = System.Drawing.Color.LightGray;
            this.checkPage_noUpdatePanel.Controls.Add(this.checkPage_noUpdateLabel);
            this.checkPage_noUpdatePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkPage_noUpdatePanel.Name = "checkPage_noUpdatePanel";
            this.checkPage_noUpdatePanel.TabIndex = 1;
            // checkPage_noUpdateLabel
            this.checkPage_noUpdateLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkPage_noUpdateLabel.ForeColor = System.Drawing.Color.SlateGray;
            this.checkPage_noUpdateLabel.Name = "checkPage_noUpdateLabel";
            this.checkPage_noUpdateLabel.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.checkPage_noUpdateLabel.Text = "No need to upgrade";
            this.checkPage_noUpdateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // checkPage_mapUpdatePanel
            this.checkPage_mapUpdatePanel.BackColor = System.Drawing.Color.LightGray;
            this.checkPage_mapUpdatePanel.Controls.Add(this.checkPage_mapUpdateLabel);
            this.checkPage_mapUpdatePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkPage_mapUpdatePanel.Name = "checkPage_mapUpdatePanel";
            this.checkPage_mapUpdatePanel.TabIndex = 2;
            // checkPage_mapUpdateLabel
            this.checkPage_mapUpdateLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkPage_mapUpdateLabel.ForeColor = System.Drawing.Color.SlateGray;
            this.checkPage_mapUpdateLabel.Name = "checkPage_mapUpdateLabel";
            this.checkPage_mapUpdateLabel.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.checkPage_mapUpdateLabel.Text = "Map is out of date";
            this.checkPage_mapUpdateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // checkPage_keyUpdatePanel
            this.checkPage_keyUpdatePanel.BackColor = System.Drawing.Color.LightGray;
            this.checkPage_keyUpdatePanel.Controls.Add(this.checkPage_keyUpdateLabel);
            this.checkPage_keyUpdatePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkPage_keyUpdatePanel.Name = "checkPage_keyUpdatePanel";
            this.checkPage_keyUpdatePanel.TabIndex = 3;
            // checkPage_keyUpdateLabel
            this.checkPage_keyUpdateLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkPage_keyUpdateLabel.ForeColor = System.Drawing.Color.SlateGray;
            this.checkPage_keyUpdateLabel.Name = "checkPage_keyUpdateLabel";
            this.checkPage_keyUpdateLabel.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.checkPage_keyUpdateLabel.Text = "Key expired";
            this.checkPage_keyUpdateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // checkPage_nextGroup
            this.checkPage_nextGroup.Controls.Add(this.checkPage_nextBtn);
            this.checkPage_nextGroup.Location = new System.Drawing.Point(20, 468);
            this.checkPage_nextGroup.Name = "checkPage_nextGroup";
            this.checkPage_nextGroup.Size = new System.Drawing.Size(752, 70);
            this.checkPage_nextGroup.TabIndex = 3;
            this.checkPage_nextGroup.TabStop = false;
            // checkPage_nextBtn
            this.checkPage_nextBtn.Enabled = false;
            this.checkPage_nextBtn.Location = new System.Drawing.Point(617, 22);
            this.checkPage_nextBtn.Name = "checkPage_nextBtn";
            this.checkPage_nextBtn.Size = new System.Drawing.Size(120, 35);
            this.checkPage_nextBtn.TabIndex = 0;
            this.checkPage_nextBtn.Text = "Next";
            this.checkPage_nextBtn.Click += new System.EventHandler(this.checkPage_nextBtn_Click);
            // tabPage_keyPage
            this.tabPage_keyPage.BackColor = System.Drawing.Color.White;
            this.tabPage_keyPage.Controls.Add(this.label1_keyBanner);
            this.tabPage_keyPage.Controls.Add(this.label2_keyBanner);
            this.tabPage_keyPage.Controls.Add(this.pb_keyBanner);
            this.tabPage_keyPage.Controls.Add(this.keyPage_modelLabel);
            this.tabPage_keyPage.Controls.Add(this.keyPage_textBoxModel);
            this.tabPage_keyPage.Controls.Add(this.keyPage_deviceIDLabel);
            this.tabPage_keyPage.Controls.Add(this.keyPage_textBoxDeviceID);
            this.tabPage_keyPage.Controls.Add(this.keyPage_SCIDGroup);
            this.tabPage_keyPage.Controls.Add(this.keyPage_buySCIDBtn);
            this.tabPage_keyPage.Location = new System.Drawing.Point(4, 5);
            this.tabPage_keyPage.Name = "tabPage_keyPage";
            this.tabPage_keyPage.Size = new System.Drawing.Size(792, 551);
            this.tabPage_keyPage.TabIndex = 3;
            this.tabPage_keyPage.Text = "Key";
            // label1_keyBanner
            this.label1_keyBanner.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(115)))), ((int)(((byte)(231)))));
            this.label1_keyBanner.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1_keyBanner.ForeColor = System.Drawing.Color.White;
            this.label1_keyBanner.Location = new System.Drawing.Point(13, 10);
            this.label1_keyBanner.Name = "label1_keyBanner";
            this.label1_keyBanner.Size = new System.Drawing.Size(766, 30);
            this.label1_keyBanner.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // label2_keyBanner
            this.label2_keyBanner.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(115)))), ((int)(((byte)(231)))));
            this.label2_keyBanner.ForeColor = System.Drawing.Color.White;
            this.label2_keyBanner.Location = new System.Drawing.Point(13, 45);
            this.label2_keyBanner.Name = "label2_keyBanner";
            this.label2_keyBanner.Size = new System.Drawing.Size(766, 45);
            // pb_keyBanner
            this.pb_keyBanner.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(115)))), ((int)(((byte)(231)))));
            this.pb_keyBanner.Location = new System.Drawing.Point(0, 0);
            this.pb_keyBanner.Name = "pb_keyBanner";
            this.pb_keyBanner.Size = new System.Drawing.Size(792, 100);
            this.pb_keyBanner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // keyPage_modelLabel
            this.keyPage_modelLabel.Location = new System.Drawing.Point(20, 118);
            this.keyPage_modelLabel.Name = "keyPage_modelLabel";
            this.keyPage_modelLabel.Size = new System.Drawing.Size(90, 20);
            this.keyPage_modelLabel.Text = "Model:";
            this.keyPage_modelLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // keyPage_textBoxModel
            this.keyPage_textBoxModel.Location = new System.Drawing.Point(115, 118);
            this.keyPage_textBoxModel.Name = "keyPage_textBoxModel";
            this.keyPage_textBoxModel.ReadOnly = true;
            this.keyPage_textBoxModel.Size = new System.Drawing.Size(250, 20);
            this.keyPage_textBoxModel.TabIndex = 4;
            this.keyPage_textBoxModel.TabStop = false;
            // keyPage_deviceIDLabel
            this.keyPage_deviceIDLabel.Location = new System.Drawing.Point(390, 118);
            this.keyPage_deviceIDLabel.Name = "keyPage_deviceIDLabel";
            this.keyPage_deviceIDLabel.Size = new System.Drawing.Size(90, 20);
            this.keyPage_deviceIDLabel.Text = "Device ID:";
            this.keyPage_deviceIDLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // keyPage_textBoxDeviceID
            this.keyPage_textBoxDeviceID.Location = new System.Drawing.Point(485, 118);
            this.keyPage_textBoxDeviceID.Name = "keyPage_textBoxDeviceID";
            this.keyPage_textBoxDeviceID.ReadOnly = true;
            this.keyPage_textBoxDeviceID.Size = new System.Drawing.Size(287, 20);
            this.keyPage_textBoxDeviceID.TabIndex = 6;
            this.keyPage_textBoxDeviceID.TabStop = false;
            // keyPage_SCIDGroup
            this.keyPage_SCIDGroup.Controls.Add(this.keyPage_secretCodeLabel);
            this.keyPage_SCIDGroup.Controls.Add(this.keyPage_textBoxSC1);
            this.keyPage_SCIDGroup.Controls.Add(this.keyPage_textBoxPot1);
            this.keyPage_SCIDGroup.Controls.Add(this.keyPage_textBoxSC2);
            this.keyPage_SCIDGroup.Controls.Add(this.keyPage_textBoxPot2);
            this.keyPage_SCIDGroup.Controls.Add(this.keyPage_textBoxSC3);
            this.keyPage_SCIDGroup.Controls.Add(this.keyPage_textBoxPot3);
            this.keyPage_SCIDGroup.Controls.Add(this.keyPage_textBoxSC4);
            this.keyPage_SCIDGroup.Controls.Add(this.keyPage_textBoxPot4);
            this.keyPage_SCIDGroup.Controls.Add(this.keyPage_textBoxSC5);
            this.keyPage_SCIDGroup.Controls.Add(this.keyPage_getKeyBtn);
            this.keyPage_SCIDGroup.Location = new System.Drawing.Point(20, 155);
            this.keyPage_SCIDGroup.Name = "keyPage_SCIDGroup";
            this.keyPage_SCIDGroup.Size = new System.Drawing.Size(752, 100);
            this.keyPage_SCIDGroup.TabIndex = 7;
            this.keyPage_SCIDGroup.TabStop = false;
            this.keyPage_SCIDGroup.Text = "Input secret code";
            // keyPage_secretCodeLabel
            this.keyPage_secretCodeLabel.Location = new System.Drawing.Point(15, 25);
            this.keyPage_secretCodeLabel.Name = "keyPage_secretCodeLabel";
            this.keyPage_secretCodeLabel.Size = new System.Drawing.Size(400, 20);
            this.keyPage_secretCodeLabel.Text = "Secret code:";
            this.keyPage_secretCodeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // keyPage_textBoxSC1
            this.keyPage_textBoxSC1.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.keyPage_textBoxSC1.Location = new System.Drawing.Point(15, 55);
            this.keyPage_textBoxSC1.MaxLength = 4;
            this.keyPage_textBoxSC1.Name = "keyPage_textBoxSC1";
            this.keyPage_textBoxSC1.Size = new System.Drawing.Size(60, 20);
            this.keyPage_textBoxSC1.TabIndex = 1;
            this.keyPage_textBoxSC1.TextChanged += new System.EventHandler(this.keyPage_textBoxSC1_TextChanged);
            // keyPage_textBoxPot1
            this.keyPage_textBoxPot1.Location = new System.Drawing.Point(78, 55);
            this.keyPage_textBoxPot1.Name = "keyPage_textBoxPot1";
            this.keyPage_textBoxPot1.Size = new System.Drawing.Size(15, 20);
            this.keyPage_textBoxPot1.Text = "-";
            this.keyPage_textBoxPot1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // keyPage_textBoxSC2
            this.keyPage_textBoxSC2.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.keyPage_textBoxSC2.Location = new System.Drawing.Point(96, 55);
            this.keyPage_textBoxSC2.MaxLength = 4;
            this.keyPage_textBoxSC2.Name = "keyPage_textBoxSC2";
            this.keyPage_textBoxSC2.Size = new System.Drawing.Size(60, 20);
            this.keyPage_textBoxSC2.TabIndex = 2;
            this.keyPage_textBoxSC2.TextChanged += new System.EventHandler(this.keyPage_textBoxSC2_TextChanged);
            // keyPage_textBoxPot2
            this.keyPage_textBoxPot2.Location = new System.Drawing.Point(159, 55);
            this.keyPage_textBoxPot2.Name = "keyPage_textBoxPot2";
            this.keyPage_textBoxPot2.Size = new System.Drawing.Size(15, 20);
            this.keyPage_textBoxPot2.Text = "-";
            this.keyPage_textBoxPot2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // keyPage_textBoxSC3
            this.keyPage_textBoxSC3.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.keyPage_textBoxSC3.Location = new System.Drawing.Point(177, 55);
            this.keyPage_textBoxSC3.MaxLength = 4;
            this.keyPage_textBoxSC3.Name = "keyPage_textBoxSC3";
            this.keyPage_textBoxSC3.Size = new System.Drawing.Size(60, 20);
            this.keyPage_textBoxSC3.TabIndex = 3;
            this.keyPage_textBoxSC3.TextChanged += new System.EventHandler(this.keyPage_textBoxSC3_TextChanged);
            // keyPage_textBoxPot3
            this.keyPage_textBoxPot3.Location = new System.Drawing.Point(240, 55);
            this.keyPage_textBoxPot3.Name = "keyPage_textBoxPot3";
            this.keyPage_textBoxPot3.Size = new System.Drawing.Size(15, 20);
            this.keyPage_textBoxPot3.Text = "-";
            this.keyPage_textBoxPot3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // keyPage_textBoxSC4
            this.keyPage_textBoxSC4.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.keyPage_textBoxSC4.Location = new System.Drawing.Point(258, 55);
            this.keyPage_textBoxSC4.MaxLength = 4;
            this.keyPage_textBoxSC4.Name = "keyPage_textBoxSC4";
            this.keyPage_textBoxSC4.Size = new System.Drawing.Size(60, 20);
            this.keyPage_textBoxSC4.TabIndex = 4;
            this.keyPage_textBoxSC4.TextChanged += new System.EventHandler(this.keyPage_textBoxSC4_TextChanged);
            // keyPage_textBoxPot4
            this.keyPage_textBoxPot4.Location = new System.Drawing.Point(321, 55);
            this.keyPage_textBoxPot4.Name = "keyPage_textBoxPot4";
            this.keyPage_textBoxPot4.Size = new System.Drawing.Size(15, 20);
            this.keyPage_textBoxPot4.Text = "-";
            this.keyPage_textBoxPot4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // keyPage_textBoxSC5
            this.keyPage_textBoxSC5.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.keyPage_textBoxSC5.Location = new System.Drawing.Point(339, 55);
            this.keyPage_textBoxSC5.MaxLength = 4;
            this.keyPage_textBoxSC5.Name = "keyPage_textBoxSC5";
            this.keyPage_textBoxSC5.Size = new System.Drawing.Size(60, 20);
            this.keyPage_textBoxSC5.TabIndex = 5;
            this.keyPage_textBoxSC5.TextChanged += new System.EventHandler(this.keyPage_textBoxSC5_TextChanged);
            // keyPage_getKeyBtn
            this.keyPage_getKeyBtn.Location = new System.Drawing.Point(617, 50);
            this.keyPage_getKeyBtn.Name = "keyPage_getKeyBtn";
            this.keyPage_getKeyBtn.Size = new System.Drawing.Size(120, 32);
            this.keyPage_getKeyBtn.TabIndex = 6;
            this.keyPage_getKeyBtn.Text = "Get key";
            this.keyPage_getKeyBtn.Click += new System.EventHandler(this.keyPage_getKeyBtn_Click);
            // keyPage_buySCIDBtn
            this.keyPage_buySCIDBtn.Location = new System.Drawing.Point(20, 270);
            this.keyPage_buySCIDBtn.Name = "keyPage_buySCIDBtn";
            this.keyPage_buySCIDBtn.Size = new System.Drawing.Size(200, 35);
            this.keyPage_buySCIDBtn.TabIndex = 8;
            this.keyPage_buySCIDBtn.Text = "Buy online";
            this.keyPage_buySCIDBtn.Click += new System.EventHandler(this.keyPage_buySCIDBtn_Click);
            // tabPage_copyPage
            this.tabPage_copyPage.BackColor = System.Drawing.Color.White;
            this.tabPage_copyPage.Controls.Add(this.pb_finishFlag);
            this.tabPage_copyPage.Controls.Add(this.label_finishBanner);
            this.tabPage_copyPage.Controls.Add(this.pb_finishBanner);
            this.tabPage_copyPage.Controls.Add(this.groupBox1);
            this.tabPage_copyPage.Controls.Add(this.copyPage_updateFinishBtn);
            this.tabPage_copyPage.Location = new System.Drawing.Point(4, 5);
            this.tabPage_copyPage.Name = "tabPage_copyPage";
            this.tabPage_copyPage.Size = new System.Drawing.Size(792, 551);
            this.tabPage_copyPage.TabIndex = 4;
            this.tabPage_copyPage.Text = "Copy";
            // pb_finishFlag
            this.pb_finishFlag.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(115)))), ((int)(((byte)(231)))));
            this.pb_finishFlag.Location = new System.Drawing.Point(10, 10);
            this.pb_finishFlag.Name = "pb_finishFlag";
            this.pb_finishFlag.Size = new System.Drawing.Size(80, 80);
            this.pb_finishFlag.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // label_finishBanner
            this.label_finishBanner.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(115)))), ((int)(((byte)(231)))));
            this.label_finishBanner.ForeColor = System.Drawing.Color.White;
            this.label_finishBanner.Location = new System.Drawing.Point(120, 10);
            this.label_finishBanner.Name = "label_finishBanner";
            this.label_finishBanner.Size = new System.Drawing.Size(660, 80);
            this.label_finishBanner.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // pb_finishBanner
            this.pb_finishBanner.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(115)))), ((int)(((byte)(231)))));
            this.pb_finishBanner.Location = new System.Drawing.Point(0, 0);
            this.pb_finishBanner.Name = "pb_finishBanner";
            this.pb_finishBanner.Size = new System.Drawing.Size(792, 100);
            this.pb_finishBanner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // groupBox1
            this.groupBox1.Controls.Add(this.copyPage_updateLabel);
            this.groupBox1.Location = new System.Drawing.Point(20, 115);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(752, 360);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            // copyPage_updateLabel
            this.copyPage_updateLabel.Location = new System.Drawing.Point(15, 25);
            this.copyPage_updateLabel.Name = "copyPage_updateLabel";
            this.copyPage_updateLabel.Size = new System.Drawing.Size(722, 320);
            // copyPage_updateFinishBtn
            this.copyPage_updateFinishBtn.Location = new System.Drawing.Point(652, 490);
            this.copyPage_updateFinishBtn.Name = "copyPage_updateFinishBtn";
            this.copyPage_updateFinishBtn.Size = new System.Drawing.Size(120, 40);
            this.copyPage_updateFinishBtn.TabIndex = 4;
            this.copyPage_updateFinishBtn.Text = "Close";
            this.copyPage_updateFinishBtn.Click += new System.EventHandler(this.copyPage_updateFinishBtn_Click);
            // tabPage_Flash2
            this.tabPage_Flash2.BackColor = System.Drawing.Color.White;
            this.tabPage_Flash2.Controls.Add(this.FlashPage_ModelDeviceIDGroup);
            this.tabPage_Flash2.Controls.Add(this.groupBox4);
            this.tabPage_Flash2.Controls.Add(this.Flash2_panel);
            this.tabPage_Flash2.Controls.Add(this.Flash2_button_help);
            this.tabPage_Flash2.Controls.Add(this.Flash2_button_next);
            this.tabPage_Flash2.Location = new System.Drawing.Point(4, 5);
            this.tabPage_Flash2.Name = "tabPage_Flash2";
            this.tabPage_Flash2.Size = new System.Drawing.Size(792, 551);
            this.tabPage_Flash2.TabIndex = 5;
            this.tabPage_Flash2.Text = "Flash2";
            // FlashPage_ModelDeviceIDGroup
            this.FlashPage_ModelDeviceIDGroup.Controls.Add(this.FlashPage_infor_model);
            this.FlashPage_ModelDeviceIDGroup.Controls.Add(this.Flash2Page_comboBox_model);
            this.FlashPage_ModelDeviceIDGroup.Controls.Add(this.FlashPage_infor_deviceID);
            this.FlashPage_ModelDeviceIDGroup.Controls.Add(this.Flash2Page_deviceId);
            this.FlashPage_ModelDeviceIDGroup.Location = new System.Drawing.Point(20, 20);
            this.FlashPage_ModelDeviceIDGroup.Name = "FlashPage_ModelDeviceIDGroup";
            this.FlashPage_ModelDeviceIDGroup.Size = new System.Drawing.Size(752, 95);
            this.FlashPage_ModelDeviceIDGroup.TabIndex = 0;
            this.FlashPage_ModelDeviceIDGroup.TabStop = false;
            // FlashPage_infor_model
            this.FlashPage_infor_model.Location = new System.Drawing.Point(15, 27);
            this.FlashPage_infor_model.Name = "FlashPage_infor_model";
            this.FlashPage_infor_model.Size = new System.Drawing.Size(120, 21);
            this.FlashPage_infor_model.Text = "Model:";
            this.FlashPage_infor_model.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // Flash2Page_comboBox_model
            this.Flash2Page_comboBox_model.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Flash2Page_comboBox_model.Location = new System.Drawing.Point(140, 27);
            this.Flash2Page_comboBox_model.Name = "Flash2Page_comboBox_model";
            this.Flash2Page_comboBox_model.Size = new System.Drawing.Size(250, 21);
            this.Flash2Page_comboBox_model.TabIndex = 1;
            // FlashPage_infor_deviceID
            this.FlashPage_infor_deviceID.Location = new System.Drawing.Point(15, 59);
            this.FlashPage_infor_deviceID.Name = "FlashPage_infor_deviceID";
            this.FlashPage_infor_deviceID.Size = new System.Drawing.Size(120, 20);
            this.FlashPage_infor_deviceID.Text = "Device ID:";
            this.FlashPage_infor_deviceID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // Flash2Page_deviceId
            this.Flash2Page_deviceId.Location = new System.Drawing.Point(140, 59);
            this.Flash2Page_deviceId.Name = "Flash2Page_deviceId";
            this.Flash2Page_deviceId.Size = new System.Drawing.Size(250, 20);
            this.Flash2Page_deviceId.TabIndex = 3;
            // groupBox4
            this.groupBox4.Controls.Add(this.label1);
            this.groupBox4.Controls.Add(this.Flash2Page_SDSelect);
            this.groupBox4.Controls.Add(this.Flash2_button_browse);
            this.groupBox4.Location = new System.Drawing.Point(20, 125);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(752, 70);
            this.groupBox4.TabIndex = 1;
            this.groupBox4.TabStop = false;
            // label1
            this.label1.Location = new System.Drawing.Point(15, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(120, 20);
            this.label1.Text = "SD card / USB:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // Flash2Page_SDSelect
            this.Flash2Page_SDSelect.Location = new System.Drawing.Point(140, 28);
            this.Flash2Page_SDSelect.Name = "Flash2Page_SDSelect";
            this.Flash2Page_SDSelect.Size = new System.Drawing.Size(480, 20);
            this.Flash2Page_SDSelect.TabIndex = 1;
            // Flash2_button_browse
            this.Flash2_button_browse.Location = new System.Drawing.Point(632, 25);
            this.Flash2_button_browse.Name = "Flash2_button_browse";
            this.Flash2_button_browse.Size = new System.Drawing.Size(105, 27);
            this.Flash2_button_browse.TabIndex = 2;
            this.Flash2_button_browse.Text = "Browse";
            this.Flash2_button_browse.Click += new System.EventHandler(this.Flash2_button_browse_Click);
            // Flash2_panel
            this.Flash2_panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Flash2_panel.Controls.Add(this.Flash2_instruction);
            this.Flash2_panel.Location = new System.Drawing.Point(20, 205);
            this.Flash2_panel.Name = "Flash2_panel";
            this.Flash2_panel.Padding = new System.Windows.Forms.Padding(10);
            this.Flash2_panel.Size = new System.Drawing.Size(752, 270);
            this.Flash2_panel.TabIndex = 2;
            // Flash2_instruction
            this.Flash2_instruction.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Flash2_instruction.Location = new System.Drawing.Point(10, 10);
            this.Flash2_instruction.Name = "Flash2_instruction";
            this.Flash2_instruction.Size = new System.Drawing.Size(730, 248);
            // Flash2_button_help
            this.Flash2_button_help.Location = new System.Drawing.Point(20, 490);
            this.Flash2_button_help.Name = "Flash2_button_help";
            this.Flash2_button_help.Size = new System.Drawing.Size(120, 40);
            this.Flash2_button_help.TabIndex = 3;
            this.Flash2_button_help.Text = "Help";
            this.Flash2_button_help.Click += new System.EventHandler(this.Flash2_button_help_Click);
            // Flash2_button_next
            this.Flash2_button_next.Location = new System.Drawing.Point(652, 490);
            this.Flash2_button_next.Name = "Flash2_button_next";
            this.Flash2_button_next.Size = new System.Drawing.Size(120, 40);
            this.Flash2_button_next.TabIndex = 4;
            this.Flash2_button_next.Text = "Next";
            this.Flash2_button_next.Click += new System.EventHandler(this.Flash2_button_next_Click);
            // tabPage_Failed
            this.tabPage_Failed.BackColor = System.Drawing.Color.White;
            this.tabPage_Failed.Controls.Add(this.pb_failFlag);
            this.tabPage_Failed.Controls.Add(this.label_failBanner);
            this.tabPage_Failed.Controls.Add(this.pb_failBanner);
            this.tabPage_Failed.Controls.Add(this.groupBox2);
            this.tabPage_Failed.Controls.Add(this.button_failedPage_tryAgain);
            this.tabPage_Failed.Controls.Add(this.button_failedPage_close);
            this.tabPage_Failed.Location = new System.Drawing.Point(4, 5);
            this.tabPage_Failed.Name = "tabPage_Failed";
            this.tabPage_Failed.Size = new System.Drawing.Size(792, 551);
            this.tabPage_Failed.TabIndex = 6;
            this.tabPage_Failed.Text = "Failed";
            // pb_failFlag
            this.pb_failFlag.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(115)))), ((int)(((byte)(231)))));
            this.pb_failFlag.Location = new System.Drawing.Point(10, 10);
            this.pb_failFlag.Name = "pb_failFlag";
            this.pb_failFlag.Size = new System.Drawing.Size(80, 80);
            this.pb_failFlag.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // label_failBanner
            this.label_failBanner.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(115)))), ((int)(((byte)(231)))));
            this.label_failBanner.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_failBanner.ForeColor = System.Drawing.Color.White;
            this.label_failBanner.Location = new System.Drawing.Point(120, 10);
            this.label_failBanner.Name = "label_failBanner";
            this.label_failBanner.Size = new System.Drawing.Size(660, 80);
            this.label_failBanner.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // pb_failBanner
            this.pb_failBanner.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(115)))), ((int)(((byte)(231)))));
            this.pb_failBanner.Location = new System.Drawing.Point(0, 0);
            this.pb_failBanner.Name = "pb_failBanner";
            this.pb_failBanner.Size = new System.Drawing.Size(792, 100);
            this.pb_failBanner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // groupBox2
            this.groupBox2.Controls.Add(this.label_failedPage_status);
            this.groupBox2.Location = new System.Drawing.Point(20, 115);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(752, 360);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            // label_failedPage_status
            this.label_failedPage_status.Location = new System.Drawing.Point(15, 25);
            this.label_failedPage_status.Name = "label_failedPage_status";
            this.label_failedPage_status.Size = new System.Drawing.Size(722, 320);
            // button_failedPage_tryAgain
            this.button_failedPage_tryAgain.Location = new System.Drawing.Point(520, 490);
            this.button_failedPage_tryAgain.Name = "button_failedPage_tryAgain";
            this.button_failedPage_tryAgain.Size = new System.Drawing.Size(120, 40);
            this.button_failedPage_tryAgain.TabIndex = 4;
            this.button_failedPage_tryAgain.Text = "Try again";
            this.button_failedPage_tryAgain.Click += new System.EventHandler(this.button_failedPage_tryAgain_Click);
            // button_failedPage_close
            this.button_failedPage_close.Location = new System.Drawing.Point(652, 490);
            this.button_failedPage_close.Name = "button_failedPage_close";
            this.button_failedPage_close.Size = new System.Drawing.Size(120, 40);
            this.button_failedPage_close.TabIndex = 5;
            this.button_failedPage_close.Text = "Close";
            this.button_failedPage_close.Click += new System.EventHandler(this.button_failedPage_close_Click);
            // timer_sd_detect
            this.timer_sd_detect.Interval = 1000;
            this.timer_sd_detect.Tick += new System.EventHandler(this.timer_sd_detect_Tick);
            // Form1
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 560);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage_welcome.ResumeLayout(false);
            this.welcome_NoticeGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pb_welcomeBanner)).EndInit();
            this.tabPage_Flash.ResumeLayout(false);
            this.FlashPage_NextGroup.ResumeLayout(false);
            this.FlashPage_SDSelectStatusGroup.ResumeLayout(false);
            this.FlashPage_InforSDPanel.ResumeLayout(false);
            this.FlashPage_SDSelectStartGroup.ResumeLayout(false);
            this.FlashPage_SDSelectGroup.ResumeLayout(false);
            this.FlashPage_SDSelectGroup.PerformLayout();
            this.tabPage_checkPage.ResumeLayout(false);
            this.checkPage_nextGroup.ResumeLayout(false);
            this.checkPage_checkPannelGroup.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.checkPage_noBananaPanel.ResumeLayout(false);
            this.checkPage_noUpdatePanel.ResumeLayout(false);
            this.checkPage_mapUpdatePanel.ResumeLayout(false);
            this.checkPage_keyUpdatePanel.ResumeLayout(false);
            this.checkPage_warrantyGroup.ResumeLayout(false);
            this.checkPage_warrantyGroup.PerformLayout();
            this.checkPage_inforGroup.ResumeLayout(false);
            this.checkPage_inforGroup.PerformLayout();
            this.tabPage_keyPage.ResumeLayout(false);
            this.tabPage_keyPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_keyBanner)).EndInit();
            this.keyPage_SCIDGroup.ResumeLayout(false);
            this.keyPage_SCIDGroup.PerformLayout();
            this.tabPage_copyPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pb_finishFlag)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_finishBanner)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.tabPage_Flash2.ResumeLayout(false);
            this.FlashPage_ModelDeviceIDGroup.ResumeLayout(false);
            this.FlashPage_ModelDeviceIDGroup.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.Flash2_panel.ResumeLayout(false);
            this.tabPage_Failed.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pb_failFlag)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_failBanner)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
