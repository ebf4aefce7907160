/*
 * Builds a purchase dialog: on load it localizes the labels and shows the map version and price
 * from the constructor arguments, and the Buy button checks the entered email, opens the default
 * browser on a purchase URL and reports success or failure through the owner form's m_result.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

namespace IxlaDex {
    public partial class BuyOnlineForm : Form {
        private void BuyOnlineForm_Load(object sender, EventArgs e) {

            // Reparenting the label onto the picture box makes its Transparent background show the
            // banner image, and its location becomes relative to the picture box.
            this.label_banner.Parent = this.pb_banner;
            this.label_banner.ForeColor = Color.White;
            this.label_banner.BackColor = Color.Transparent;
            this.label_banner.Location = new Point(10, 10);
            this.pb_banner.Controls.Add(this.label_banner);

            // 設定主程式圖示。
            string toolIcon = @".\Images\PAPAYA.ico";
            if (Utility.Instance.getToolName().Equals("tomato4")) {
                toolIcon = @".\Images\TOMATO.ico";
            }
            if (System.IO.File.Exists(toolIcon)) {
                this.Icon = new Icon(toolIcon);
            }

            buyDialogTitle.Text = Tr.Instance.text("TR_BuyOnlineInstruction");
            label_banner.Text = Tr.Instance.text("TR_BuyOnlineTip");
            groupBox_price.Text = Tr.Instance.text("TR_BuyOnlinePrice");
            groupBox_email.Text = Tr.Instance.text("TR_InputEmail");
            openBuyBtn.Text = Tr.Instance.text("TR_BuyOnline");
            closeDialogBtn.Text = Tr.Instance.text("TR_Close");

            // 設定「地圖版本」
            string mapVersionCode = "";
            // The third comma-separated field is the version code; with fewer than three fields an
            // empty code is passed on.
            string[] v1 = m_mapVersion.Split(new char[] { ',' });
            if (v1.Length >= 3) {
                mapVersionCode = v1[2];
            }
            string year_quarter = Utility.Instance.Version2YearQuarter(mapVersionCode);
            string trMapVersion = Tr.Instance.text("TR_BuyOnlineMapVersion");

            string[] arr_price = m_price.Split(new char[] { '|' });
            // Exactly three '|' parts: the first is skipped and the rest are appended, so
            // "x|100|200" shows "TWD$ 100 200 ".
            if (arr_price.Length == 3) {
                label_price.Text = trMapVersion + ": " + year_quarter + System.Environment.NewLine + Tr.Instance.text("TR_BuyOnlinePrice") + ": TWD$ ";
                for (int i = 0; i < arr_price.Length; i++) {
                    if (i != 0) {
                        label_price.Text += arr_price[i] + " ";
                    }
                }
                return;
            }
            label_price.Text = trMapVersion + ": " + year_quarter + System.Environment.NewLine + Tr.Instance.text("TR_BuyOnlinePrice") + ": " + m_price;
        }

        private void closeDialogBtn_Click(object sender, EventArgs e) {
            Close();
        }

        private void openBrowserBtn_Click(object sender, EventArgs e) {
            // Success is flagged before validation, so a rejected email returns with m_result
            // still true and the dialog left open.
            Form1 mainForm = ((Form1)this.Owner);
            mainForm.m_result = true;

            string mail = input_mailTextBox.Text;
            if (!Utility.Instance.checkMailFormat(mail)) { // 先檢查Email的基本格式。
                MessageBox.Show(Tr.Instance.text("TR_badEmail"), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try {
                // Only the email is escaped; the device id and model go into the query unchanged.
                String url = m_server + "/buy_online/diana.jsp?email=" + Uri.EscapeDataString(mail) + "&device_id=" + m_deviceId + "&model=" + m_model;
                
                // FireFox, IE瀏覽器都可以。
                string defaultBrowser = Utility.Instance.GetDefaultBrowserPath();
                Process.Start(defaultBrowser, url); //FireFox, IE瀏覽器都可以。
            } catch (System.ComponentModel.Win32Exception webX) {
                // This error code marks failure and returns without closing; any other
                // Win32Exception falls through to Close with m_result still true.
                if (webX.ErrorCode == -2147467259) {
                    mainForm.m_result = false;
                    return;
                }
            } catch (System.Exception) {
                mainForm.m_result = false;
            }
            Close(); 
        }
    }
}
