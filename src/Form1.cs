/*
 * Declares the fields of a Windows Forms window and the cleanup that releases its resources. The
 * window is built as one TabControl with a TabPage per screen: welcome, two SD card and flash
 * screens, device check, key entry, copy and finish, and failure. Each screen's controls are
 * grouped under it by name prefix. Alongside the controls, a few integer and boolean fields hold
 * the form's own state. Dispose frees the designer component container before handing off to the
 * base Form.
 */
namespace IxlaDex
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The single tab control that hosts all the TabPage fields below, so each screen is one
        /// page of it.
        /// </summary>
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage_welcome;
        private System.Windows.Forms.GroupBox welcome_NoticeGroup;
        private System.Windows.Forms.Label welcome_updateContent;
        private System.Windows.Forms.Label welcomePage_title;
        private System.Windows.Forms.Button welcomePage_start;
        private System.Windows.Forms.PictureBox pb_welcomeBanner;
        /// <summary>
        /// The Flash screen holds an SD card path box, a browse button, a status label and panel,
        /// and start and next buttons, each in its own group box.
        /// </summary>
        private System.Windows.Forms.TabPage tabPage_Flash;
        private System.Windows.Forms.GroupBox FlashPage_SDSelectGroup;
        private System.Windows.Forms.TextBox FlashPage_SDSelect;
        private System.Windows.Forms.Label FlashPage_SDSelectCard;
        private System.Windows.Forms.GroupBox FlashPage_NextGroup;
        private System.Windows.Forms.Button FlashPage_Next;
        private System.Windows.Forms.GroupBox FlashPage_SDSelectStatusGroup;
        private System.Windows.Forms.Label FlashPage_InforSDLabel;
        private System.Windows.Forms.GroupBox FlashPage_SDSelectStartGroup;
        private System.Windows.Forms.Button FlashPage_SDSelectStart;
        /// <summary>
        /// The check screen shows model and device ID in text boxes, a warranty box, and one panel
        /// per outcome: no banana, key update, map update, or no update.
        /// </summary>
        private System.Windows.Forms.TabPage tabPage_checkPage;
        private System.Windows.Forms.GroupBox checkPage_inforGroup;
        private System.Windows.Forms.TextBox checkPage_textBoxDeviceID;
        private System.Windows.Forms.TextBox checkPage_textBoxModel;
        private System.Windows.Forms.Label checkPage_deviceIDLabel;
        private System.Windows.Forms.Label checkPage_modelLabel;
        private System.Windows.Forms.GroupBox checkPage_nextGroup;
        private System.Windows.Forms.Button checkPage_nextBtn;
        private System.Windows.Forms.GroupBox checkPage_checkPannelGroup;
        private System.Windows.Forms.Panel checkPage_noBananaPanel;
        private System.Windows.Forms.Label checkPage_noBananaLabel;
        private System.Windows.Forms.Panel checkPage_keyUpdatePanel;
        private System.Windows.Forms.Label checkPage_keyUpdateLabel;
        private System.Windows.Forms.Panel checkPage_mapUpdatePanel;
        private System.Windows.Forms.Label checkPage_mapUpdateLabel;
        private System.Windows.Forms.Panel checkPage_noUpdatePanel;
        private System.Windows.Forms.Label checkPage_noUpdateLabel;
        private System.Windows.Forms.TabPage tabPage_keyPage;
        private System.Windows.Forms.Button keyPage_buySCIDBtn;
        private System.Windows.Forms.GroupBox keyPage_SCIDGroup;
        /// <summary>
        /// The five secret code boxes are internal rather than private, so any type in the same
        /// assembly can read or set them directly. Four Pot labels are declared alongside them.
        /// </summary>
        internal System.Windows.Forms.TextBox keyPage_textBoxSC5;
        internal System.Windows.Forms.TextBox keyPage_textBoxSC4;
        private System.Windows.Forms.Label keyPage_textBoxPot4;
        internal System.Windows.Forms.TextBox keyPage_textBoxSC3;
        private System.Windows.Forms.Label keyPage_textBoxPot3;
        internal System.Windows.Forms.TextBox keyPage_textBoxSC2;
        private System.Windows.Forms.Label keyPage_textBoxPot2;
        internal System.Windows.Forms.TextBox keyPage_textBoxSC1;
        private System.Windows.Forms.Label keyPage_textBoxPot1;
        private System.Windows.Forms.Label keyPage_secretCodeLabel;
        private System.Windows.Forms.Button keyPage_getKeyBtn;
        private System.Windows.Forms.TextBox keyPage_textBoxDeviceID;
        private System.Windows.Forms.TextBox keyPage_textBoxModel;
        private System.Windows.Forms.Label keyPage_deviceIDLabel;
        private System.Windows.Forms.Label keyPage_modelLabel;
        private System.Windows.Forms.TabPage tabPage_copyPage;
        private System.Windows.Forms.Button copyPage_updateFinishBtn;
        private System.Windows.Forms.Label label_finishBanner;
        private System.Windows.Forms.Label copyPage_updateLabel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label2_keyBanner;
        /// <summary>
        /// The second flash screen asks for the model from a combo box and a device ID, plus an SD
        /// path with a browse button, a help button and an instruction panel.
        /// </summary>
        private System.Windows.Forms.TabPage tabPage_Flash2;
        private System.Windows.Forms.GroupBox FlashPage_ModelDeviceIDGroup;
        private System.Windows.Forms.Button Flash2_button_next;
        private System.Windows.Forms.ComboBox Flash2Page_comboBox_model;
        private System.Windows.Forms.Label FlashPage_infor_model;
        private System.Windows.Forms.Label FlashPage_infor_deviceID;
        private System.Windows.Forms.TextBox Flash2Page_deviceId;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Button Flash2_button_browse;
        private System.Windows.Forms.TextBox Flash2Page_SDSelect;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label welcomePage_eMail;
        private System.Windows.Forms.LinkLabel welcomePage_FaeMailLink;
        private System.Windows.Forms.Label label1_keyBanner;
        private System.Windows.Forms.Panel Flash2_panel;
        private System.Windows.Forms.Label Flash2_instruction;
        private System.Windows.Forms.Button Flash2_button_help;
        /// <summary>
        /// The failure screen shows a status label and offers close and try-again buttons.
        /// </summary>
        private System.Windows.Forms.TabPage tabPage_Failed;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label_failedPage_status;
        private System.Windows.Forms.Button button_failedPage_close;
        private System.Windows.Forms.Button button_failedPage_tryAgain;
        private System.Windows.Forms.Button FlashPage_SDSelectBrowser;
        /// <summary>
        /// A Windows Forms Timer raises Tick on the UI thread, so a handler can update these
        /// controls without marshalling.
        /// </summary>
        private System.Windows.Forms.Timer timer_sd_detect;
        private System.Windows.Forms.GroupBox checkPage_warrantyGroup;
        private System.Windows.Forms.TextBox checkPage_textBoxWarranty;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// A combo box for choosing the language.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBox_lang;
        private System.Windows.Forms.PictureBox pb_failFlag;
        private System.Windows.Forms.Label label_failBanner;
        private System.Windows.Forms.PictureBox pb_failBanner;
        private System.Windows.Forms.PictureBox pb_finishFlag;
        private System.Windows.Forms.PictureBox pb_finishBanner;
        private System.Windows.Forms.PictureBox pb_keyBanner;
        private System.Windows.Forms.Panel FlashPage_InforSDPanel;

        /// <summary>
        /// These integers start at zero for every new form.
        /// </summary>
        int m_version = 0;
        int m_errorNo = 0;
        /// <summary>
        /// These flags all start false and are instance fields, so any member of this partial class
        /// can read or change them.
        /// </summary>
        bool m_warrantyFudExpired = false;
        bool m_modelAllowNoKey = false;
        bool m_modelWarrantyByFud = false;
        bool m_modelNoWarranty = false;
        bool m_after_form_load = false;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // The check on disposing matters: when it is false the call comes from the finalizer,
            // and managed objects may already be finalized, so they are only touched when it is
            // true. components stays null unless something assigns a container, and the null check
            // skips that case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // This runs whether or not disposing is true, so Form's own cleanup of its handle and
            // child controls always happens.
            base.Dispose(disposing);
        }

    }
}
