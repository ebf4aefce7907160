/*
 * Drives the main window from start-up through the SD and map checks. Form1_Load sets the tool
 * type, UI texts, a cleaned working folder and the window size, then checks for a newer tool on a
 * worker thread. The start button fetches Config.ini. The SD page reads the model rule and tag
 * state, and CheckSdMapStatus runs the map and key comparison on a worker thread that the UI
 * thread joins. Workers report back through shared fields such as m_errorNo, m_server and
 * m_downloadMapUri, and they switch tabs with BeginInvoke because only the UI thread may touch
 * controls. Each tab switch then runs that page's init method.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;

namespace IxlaDex
{
    public partial class Form1 : Form
    {
        #region define class variable

        /// <summary>
        /// Shared by the UI thread and the worker threads; it supplies the model, device id, key
        /// file and package list paths used throughout, and receives the drive, removable flag and
        /// map state.
        /// </summary>
        private SD m_sd = new SD();
        /// <summary>
        /// Server client for package lists, keys, model rules, warranty queries and tool updates;
        /// worker threads and the UI thread both call it.
        /// </summary>
        private Web m_web = new Web();
        /// <summary>
        /// Set by checkServer to the master server, or to the slave one when the master does not
        /// answer; it is empty until that check has run and is passed to most server calls.
        /// </summary>
        private string m_server = "";
        /// <summary>
        /// Filled by dlPkgMapInfo; an empty value means no map link came back for the model.
        /// </summary>
        private string m_downloadMapUri = "";
        /// <summary>
        /// Public so that DelForm can report back through its owner.
        /// </summary>
        public bool m_result = true;
        private bool m_buyOnline = true;
        private string m_comm_port = "";
        private string m_comm_baud = "";
        /// <summary>
        /// These two defaults belong together until initToolType and setToolType replace them.
        /// </summary>
        private ToolType m_toolType = ToolType.FLASH_4STEP;
        private string m_toolName = "papaya4";
        /// <summary>
        /// The order these are added to comboBox_lang matters: the LANG cookie stores the combo
        /// index, so English is 0, Persian 1 and Traditional Chinese 2.
        /// </summary>
        private string LANG_PERSIAN = "فارسی";
        private string LANG_ENGLISH = "English";
        private string LANG_TRADITION_CHINESE = "正體中文";
        /// <summary>
        /// Filled by the warranty query in sdMapStatusThreadFunc for models whose warranty counts
        /// by FUD.
        /// </summary>
        private string m_warrantyPeriod = "";
        #endregion
        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Swallows the Ctrl chords a TabControl uses to change tabs, so the user cannot skip pages
        /// and pages change only where the code sets SelectedIndex; returning true marks the key as
        /// handled.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Control | Keys.Tab:
                    return true;
                case Keys.Control | Keys.End:
                case Keys.Control | Keys.PageDown:
                case Keys.Control | Keys.PageUp:
                case Keys.Control | Keys.Home:
                    return true;
                case Keys.Control | Keys.Shift | Keys.Tab:
                    return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void updateUI_Welcome()
        {
            welcomePage_title.Text = Tr.Instance.text("TR_Welcome");
            welcome_NoticeGroup.Text = Tr.Instance.text("TR_UpdateNotice");
            welcome_updateContent.Text = Tr.Instance.text("TR_UpdateNoticeContent");
            // SD-card tool builds show their own update notice text.
            if (Utility.Instance.getToolType().Trim().Equals("WINCE_SD"))
            {
                welcome_updateContent.Text = Tr.Instance.text("TR_UpdateNoticeContent_SD");
            }
            welcomePage_start.Text = Tr.Instance.text("TR_Start");
            welcomePage_eMail.Text = Tr.Instance.text("TR_SupportEmail");
        }

        private void initUI()
        {
           

            //語言欄位
            comboBox_lang.Items.Clear();
            comboBox_lang.Items.Add(LANG_ENGLISH);
            comboBox_lang.Items.Add(LANG_PERSIAN);
            comboBox_lang.Items.Add(LANG_TRADITION_CHINESE);
            // An empty cookie means no language was chosen yet; otherwise it holds the combo
            // index, and a non-numeric or out-of-range value throws here.
            string lang = Utility.Instance.getCookie("LANG");
            if(lang.Length==0)
            {
                //defualt language
                string thread_lang=System.Threading.Thread.CurrentThread.CurrentCulture.Name;
                // Only a zh-TW system culture picks Traditional Chinese by default; every other
                // culture starts in English.
                if (thread_lang.Equals("zh-TW"))
                {
                    comboBox_lang.SelectedIndex = 2;
                }
                else
                {
                    comboBox_lang.SelectedIndex = 0;
                }
            }
            else
            {
                comboBox_lang.SelectedIndex = int.Parse(lang);
            }
            updateUI_Welcome();
            //機型欄位
            Flash2Page_comboBox_model.DropDownStyle = ComboBoxStyle.DropDownList;

            string[] models = Utility.Instance.getToolTypeModels();
            foreach(string model in models)
            {
                Flash2Page_comboBox_model.Items.Add(model);
            }
            // Assumes the configured model list is not empty; with no models, setting index 0
            // throws.
            Flash2Page_comboBox_model.SelectedIndex = 0;

        }

        private void initFS()
        {
            // Clears what a previous run downloaded or produced: the web copies of the config,
            // system and package files, and the key folder, which is recreated empty. It then
            // prunes old SD backups. Any failure ends in one message box, and the rest of the
            // cleanup is skipped.
            try
            {
                //delete web file
                string localfile = Application.StartupPath + "\\webConfig.ini";
                if (System.IO.File.Exists(localfile))
                {
                    System.IO.File.Delete(localfile);
                }
                localfile = Application.StartupPath + "\\webSystem.ini";
                if (System.IO.File.Exists(localfile))
                {
                    System.IO.File.Delete(localfile);
                }
                localfile = Application.StartupPath + "\\webPackage.lst";
                if (System.IO.File.Exists(localfile))
                {
                    System.IO.File.Delete(localfile);
                }

                Thread.Sleep(100);
                string keyPath = Application.StartupPath + "\\key";
                if (System.IO.Directory.Exists(keyPath))
                {
                    // A failed delete is retried once after yielding the thread; a second failure
                    // goes to the outer catch.
                    try
                    {
                        System.IO.Directory.Delete(keyPath, true);

                    }
                    catch (System.IO.IOException ie)//failed
                    {
                        Thread.Sleep(0);
                        System.IO.Directory.Delete(keyPath, true);
                    }
                }
                Thread.Sleep(100);
                if (!System.IO.Directory.Exists(keyPath))
                {
                    System.IO.Directory.CreateDirectory(keyPath);
                }


                //刪除未知原因的backup
                string sdPath = Utility.Instance.getBackupSdPath();
                if (System.IO.Directory.Exists(sdPath))
                {
                    string[] dirs = System.IO.Directory.GetDirectories(sdPath);
                    Array.Sort(dirs);  // oldest first, by their dated names
                    // Keeps the seven newest backups. With 10 folders, length is 3 and the first
                    // three after sorting are deleted; with 7 or fewer it is zero or negative and
                    // nothing is deleted.
                    int length = dirs.Length - 7;

                    for (int index = 0; index < length; index++)
                    {
                        try
                        {
                            System.IO.Directory.Delete(dirs[index], true);
                        }
                        catch (System.IO.IOException ie)//failed
                        {
                            Thread.Sleep(0);
                            System.IO.Directory.Delete(dirs[index], true);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception at initFS()" + "\nmsg: " + ex.ToString());
            }
        }

        /// <summary>
        /// Records the type and its tool name; REMOVABLE also marks the SD as removable. An unknown
        /// type is stored but leaves the tool name as it was.
        /// </summary>
        private void setToolType(ToolType type)
        {
            m_toolType = type;
            switch (type)
            {
                case ToolType.ANDROID_2STEP:
                    m_toolName = "flash2";
                    break;
                case ToolType.FLASH_4STEP:
                    m_toolName = "papaya4";
                    break;
                case ToolType.REMOVABLE:
                    m_sd.setRemovable(true);
                    m_toolName = "tomato4";
                    break;
                default:
                    return;
            }
        }

        private void initToolType()
        {
            #region set informations

            // The relative path resolves against the working directory, and the icon is only
            // replaced when that file exists.
            string appImg = ".\\Images\\PAPAYA.ico";
            

            if (Utility.Instance.getToolName().Equals("tomato4"))
            {
                appImg = ".\\Images\\TOMATO.ico";
                
            }

            if (System.IO.File.Exists(appImg))
            {
                Icon = new System.Drawing.Icon(appImg);
            }

            // Config tool types map as follows: ANDROID_2STEP to ANDROID_2STEP, WINCE_SD to
            // REMOVABLE, and ANDROID_4STEP or any other value to FLASH_4STEP.
            m_toolType = ToolType.FLASH_4STEP;
            if (Utility.Instance.getToolType().Trim().Equals("ANDROID_2STEP"))
            {
                m_toolType = ToolType.ANDROID_2STEP;
            }
            if (Utility.Instance.getToolType().Trim().Equals("ANDROID_4STEP"))
            {  //default
                m_toolType = ToolType.FLASH_4STEP;
            }

            if (Utility.Instance.getToolType().Trim().Equals("WINCE_SD"))
            {  //無條件關閉 flash path

                m_toolType = ToolType.REMOVABLE;
                m_sd.setRemovable(true);
            }
            else
            {
                m_sd.setRemovable(false); //for flash process
            }
            #endregion
            // Runs last so that m_toolName matches the type chosen above.
            setToolType(m_toolType);
        }

        private void detectRemovableDevice()
        {
        }

        #region event functions
        private void resizeByConf()
        {
            #region set form width height

            // Applies the saved window size only when both cookie values parse and exceed 400 by
            // 200; a saved 300 by 600, for example, keeps the designer size.
            int size_width = 0;
            int size_height = 0;
            if (!Int32.TryParse(Utility.Instance.getCookie("SIZE_WIDTH"),out size_width))
            {
                size_width = 0;
            }
            if (!Int32.TryParse(Utility.Instance.getCookie("SIZE_HEIGHT"), out size_height))
            {
                size_height = 0;
            }
            if (size_width > 400 && size_height > 200)
            {
                //set Size
                this.Size = new System.Drawing.Size(size_width, size_height);
            }
            #endregion
        }
        private void Form1_Load(object sender, EventArgs e)
        {
            //set init image
            string apppath = Application.StartupPath + "\\Images\\Banner_Welcome.jpg";
            if (System.IO.File.Exists(apppath))
            {
                pb_welcomeBanner.Image = System.Drawing.Image.FromFile(apppath);
            }

            // initFS runs before any page is used, so the key folder is empty and earlier
            // downloaded files are gone before the first SD check.
            initToolType();
            initUI();
            initFS();
            resizeByConf();
            Log.Instance().writeLog("ver=" + Utility.Instance.getToolVersion().Trim(), Log_Status.Debug);
            // An empty version string leaves m_version unchanged, and a string that is not a whole
            // number throws in Convert.ToInt32.
            if (Utility.Instance.getToolVersion().Trim().Length > 0)
            {
                m_version = Convert.ToInt32(Utility.Instance.getToolVersion().Trim());
            }
            this.Text = Utility.Instance.getToolName().Trim();
            string ext=Utility.Instance.getToolExtName();
            if (ext.Length > 0)
            {
                this.Text += "-" + ext;
            }
            // For example, tool name T, extension X and version 42 give the title "T-X (0.42)".
            this.Text += " (0." + m_version + ")";
            // The update check runs on its own thread and is not joined, so the form finishes
            // loading while the check is in progress.
            Thread thdCheckUpdateMyself = new Thread(() =>
            {
                checkUpdateMyselfThreadFunc("Checking newer version in progress ...");//thread
            });
            thdCheckUpdateMyself.Start();//fast
            detectRemovableDevice();
            m_after_form_load = true;
        }

        private void FlashPage_SDSelectBrowser_Click(object sender, EventArgs e)
        {
            try
            {

                // Only a writable removable drive is accepted; its drive name, not the chosen
                // folder, is stored in the text box and in m_sd.
                FolderBrowserDialog fileDialog = new FolderBrowserDialog();
                if (fileDialog.ShowDialog() == DialogResult.OK)
                {
                    if (Utility.Instance.isRemovable(fileDialog.SelectedPath))
                    {
                        string drive = Utility.Instance.getDriveName(fileDialog.SelectedPath);
                        if (!Utility.Instance.removableIsReadOnly(drive))
                        {
                            FlashPage_SDSelect.Text = drive;
                            m_sd.setDrive(drive);
                        }
                        else
                        {
                            MessageBox.Show("The removable disk is read only !" + Environment.NewLine + "Please turn writable on");
                        }
                    }
                    else
                    {
                        MessageBox.Show("The selected drive is not a removable disk !");
                    }
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("form1 --> FlashPage_SDSelectBrowser_Click() " + ex.ToString());
            }
        }
        #endregion
        #region thread functions

        private MAP_STATUS validateSd(string sd_pkgLstFile, string web_pkgLstFile, string sd_key)
        {
            // Compares the SD's package list and key file with the server's package list.
            // MAP_IS_UPDATE means every server package has a key and the map versions match.
            // MAP_OUT_DATE means the keys are present but the versions differ. KEY_EXPIRED covers
            // a missing key, an unreadable file and the two-step Android tool.
            if (m_toolType == ToolType.ANDROID_2STEP)
            {
                return MAP_STATUS.KEY_EXPIRED;  //nothing to do
            }
            List<string> web_list = new List<string>();
            int i = 0;
            ///server pkg list
            try
            {
                // The first server line is kept whole as the map version line; each later line of
                // the form package+digest contributes only its package name, and lines without a
                // plus are skipped.
                System.IO.StreamReader file = new System.IO.StreamReader(web_pkgLstFile);
                i = 0;
                while (!file.EndOfStream)
                {
                    string line = file.ReadLine();
                    if (i++ == 0)
                    {
                        web_list.Add(line);
                        continue;
                    }
                    string[] arrayL = line.Split(new Char[] { '+' });
                    if (arrayL.Length > 1)
                    {
                        web_list.Add(arrayL[0]);
                    }
                }
                file.Close();
            }
            catch (System.Exception ex)
            {
            }
            //check MAP UPDATE
            bool mapUpdate = false;
            try
            {
                // Only the first SD line is compared, and only with the first server entry,
                // because both loops break after one pass; an empty server list leaves mapUpdate
                // false.
                System.IO.StreamReader file = new System.IO.StreamReader(sd_pkgLstFile);
                while (!file.EndOfStream)
                {
                    string line = file.ReadLine();
                    foreach (var websLine in web_list)
                    {

                        if (m_toolType == ToolType.ANDROID_2STEP || ToolType.FLASH_4STEP == m_toolType)
                        {
                            // For models whose name contains 817C or 827C, only the seven
                            // characters after the first comma are compared, so "m,1234567,x" and
                            // "m,1234567,y" count as equal; a line with fewer characters there
                            // throws and is caught, leaving mapUpdate false.
                            if (m_sd.getModel().IndexOf("817C") >= 0 || m_sd.getModel().IndexOf("827C") >= 0)
                            {
                                int index = line.IndexOf(",");
                                string lver = line.Substring(index + 1, 7);
                                index = websLine.IndexOf(",");
                                string wver = websLine.Substring(index + 1, 7);
                                mapUpdate = lver.Equals(wver);
                                break;
                            }
                        }

                        mapUpdate = line.Equals(websLine);
                        break;
                    }

                    break;
                }
                file.Close();
            }
            catch (System.Exception ex)
            {
            }

            //check KEY_EXPIRED
            List<string> key_list = new List<string>();
            try
            {
                // Key lines use the same package+digest form, and only the package names are
                // collected.
                System.IO.StreamReader file = new System.IO.StreamReader(sd_key);
                while (!file.EndOfStream)
                {
                    string line = file.ReadLine();
                    string[] arrayL = line.Split(new Char[] { '+' });
                    if (arrayL.Length > 1)
                    {
                        key_list.Add(arrayL[0]);
                    }
                }
                file.Close();
            }
            catch (System.Exception ex)
            {
            }
            i = 0;
            bool havekey = false;
            // Skips the version line, then needs every server package in the key list, and the
            // first missing one ends the loop with havekey false. For example, server packages A
            // and B with a key for A only give KEY_EXPIRED.
            foreach (string websLine in web_list)
            {
                if (i++ == 0)
                {
                    continue;
                }
                havekey = false;
                foreach (string line in key_list)
                {


                    if (websLine.Equals(line))
                    {
                        havekey = true;
                        break;
                    }
                }
                if (!havekey)
                {
                    break;
                }
            }

            // If the server list has nothing beyond its first line, havekey never becomes true and
            // the result is KEY_EXPIRED.
            if (havekey)
            {
                if (mapUpdate)
                {
                    return MAP_STATUS.MAP_IS_UPDATE;
                }
                return MAP_STATUS.MAP_OUT_DATE;
            }


            return MAP_STATUS.KEY_EXPIRED;
        }
        //if not working, increace thread.sleep()
        private void sdMapStatusThreadFunc(string loadingText)
        {
            // Runs on a worker thread that CheckSdMapStatus joins; when dlPkgMapInfo fails, the
            // whole status step is skipped.
            bool ans = dlPkgMapInfo();
            if (ans)
            {
                string pkgLstFile = m_sd.pkgFileName();
                string web_pkgLstFile = m_web.pkgFileName();
                string keyFile = m_sd.getKeyFile();
                MAP_STATUS map_status = this.validateSd(pkgLstFile, web_pkgLstFile, keyFile);
                // Models whose rule marks them as having no warranty always end as KEY_EXPIRED,
                // whatever the files say.
                if (m_modelNoWarranty)
                {  //force all key expired
                    map_status = MAP_STATUS.KEY_EXPIRED;
                }
                else
                {
                    if (MAP_STATUS.KEY_EXPIRED == map_status)
                    {
                        // An expired key can be rescued for models in the free update list: the
                        // server is asked for a free key, and if that succeeds and the new key
                        // file checks out against the server list, the status becomes
                        // MAP_OUT_DATE.
                        string sModels_strings = Utility.Instance.getFreeUpdateModels();
                        if (sModels_strings.IndexOf(m_sd.getModel()) >= 0)
                        {
                            bool stillKeyValid_since200 = m_web.getFreeKey(m_server, m_sd.getModel(), m_sd.getDeviceId(), ref m_errorNo);
                            if (stillKeyValid_since200 && m_sd.keyValid())
                            {
                                string localfile = m_web.getKeyFile();
                                string web_lstfile = m_web.pkgFileName();
                                if (Utility.Instance.checkKeyValid(localfile, web_lstfile))
                                {

                                    map_status = MAP_STATUS.MAP_OUT_DATE;
                                }
                            }

                        }
                    }
                    //假設車機還在累積時間
                    string week = "";
                    // Starts as expired so that only a server reply of 1 keeps it so for FUD
                    // models; for other models it is never consulted.
                    m_warrantyFudExpired = true;

                    if (m_modelWarrantyByFud)
                    {
                        // The device info is uploaded before the warranty questions are asked for
                        // the same UUID.
                        m_web.MtxUploadDevInfo(m_server, m_sd.getModel(), m_sd.getUUID(), m_sd.getDeviceId(), m_sd.getFUD(), ref m_errorNo);
                        week = m_web.MtxWarrantyExpired(m_server, m_sd.getUUID(), ref m_errorNo);
                        m_warrantyFudExpired = week.Equals("1");
                        m_warrantyPeriod = m_web.MtxGetWarranty(m_server, m_sd.getUUID(), ref m_errorNo);
                    }

                    //假設車機FUD週期數已過
                    if (m_modelWarrantyByFud)
                    {
                        // For FUD models the warranty answer overrides the key result: an expired
                        // warranty forces KEY_EXPIRED and a live one forces MAP_OUT_DATE even
                        // without a key, while MAP_IS_UPDATE is left as it is.
                        if (map_status == MAP_STATUS.MAP_OUT_DATE || map_status == MAP_STATUS.KEY_EXPIRED)//再判斷強制密鑰過期失效
                        {
                            if (m_warrantyFudExpired)
                            {
                                map_status = MAP_STATUS.KEY_EXPIRED;

                            }
                            else
                            {
                                map_status = MAP_STATUS.MAP_OUT_DATE;

                            }
                        }
                    }
                }
                m_sd.setMapState(map_status);
                switch (map_status)
                {
                    //check result
                    case MAP_STATUS.EMPTY:
                        {

                            break;
                        }
                    case MAP_STATUS.MAP_IS_UPDATE:
                        {
                            Log.Instance().writeLog("MAP_STATUS: MAP_IS_UPDATE", Log_Status.Info);
                            setCheckPageHighlight(MAP_STATUS.MAP_IS_UPDATE);

                            break;
                        }
                    case MAP_STATUS.MAP_OUT_DATE:
                        {
                            Log.Instance().writeLog("MAP_STATUS: MAP_OUT_DATE", Log_Status.Info);
                            setCheckPageHighlight(MAP_STATUS.MAP_OUT_DATE);

                            break;
                        }
                    case MAP_STATUS.KEY_EXPIRED:
                        {
                            Log.Instance().writeLog("MAP_STATUS: KEY_EXPIRED", Log_Status.Info);
                            setCheckPageHighlight(MAP_STATUS.KEY_EXPIRED);
                            break;
                        }
                    default:
                        break;
                }
            }

            Thread.Sleep(10);
            // Tab changes must run on the UI thread, so they are queued with BeginInvoke; Invoke
            // would wait forever, because the UI thread is blocked in Join on this worker.
            Action action = () =>
            {
                if (ans)
                {
                    tabControl1.SelectedIndex = (int)Page.CHECKPAGE;
                }
                else
                {
                    // A failure caused by a missing model or device id still opens the check page
                    // with the EMPTY highlight; other failures stay on the current page.
                    if (m_sd.getModel().Length == 0 || m_sd.getDeviceId().Length == 0)
                    {
                        setCheckPageHighlight(MAP_STATUS.EMPTY);
                        tabControl1.SelectedIndex = (int)Page.CHECKPAGE;
                    }
                }
            };
            this.BeginInvoke(action);
        }

        private void dlMapThreadFunc()
        {
            // Refreshes the package list and map link, then, on the UI thread, opens the download
            // dialog for m_downloadMapUri and moves to the key page; nothing happens when the
            // refresh fails.
            bool ans = dlPkgMapInfo();
            Thread.Sleep(1000);
            if (ans)
            {
                Action action = () =>
                {
                    ans = showDownloadForm(m_downloadMapUri, m_sd.getModel());
                    tabControl1.SelectedIndex = (int)Page.KEYPAGE;
                };
                this.BeginInvoke(action);

            }
        }

        private bool dlPkgMapInfo()
        {
            // Both the model and the device id from the SD are needed; without them nothing is
            // downloaded and false comes back without a message.
            if (m_sd.getModel().Length == 0 || m_sd.getDeviceId().Length == 0)
            {
                return false;
            }

            Log.Instance().writeLog("download package.lst, model=" + m_sd.getModel() + ", device id=" + m_sd.getDeviceId(), Log_Status.Info);

            bool ans = m_web.getPkgLst(Utility.Instance.getPkgServer(m_server), m_sd.getModel(), ref m_errorNo);
            // A negative error code marks a network failure: the method returns at once without a
            // message box and leaves the caller to report it through m_errorNo.
            if (m_errorNo < 0)
            {
                return ans;
            }
            // A failed package list is reported but does not stop the map link lookup; an empty
            // link then forces false.
            if (!ans)
            {
                Log.Instance().writeLog("Unable to download package.lst of model: " + m_sd.getModel(), Log_Status.Fail);
                MessageBox.Show("Unable to download package.lst of model " + m_sd.getModel()
                    + Environment.NewLine + "Please contact support team"
                    , "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            m_downloadMapUri = m_web.getDownloadMapUri(m_server, m_sd.getModel(), ref m_errorNo);
            if (m_errorNo < 0)
            {
                return ans;
            }
            if (m_downloadMapUri.Length == 0)
            {
                ans = false;
                Log.Instance().writeLog("Unable to download map info of model " + m_sd.getModel(), Log_Status.Fail);
                MessageBox.Show("Unable to download map info of model " + '[' + m_sd.getModel() + ']'
                    + Environment.NewLine + "Please contact support team"
                    , "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            // Runs last and does not change the result.
            m_buyOnline = m_web.canBuyOnline(m_server, m_sd.getModel(), ref m_errorNo);
            return ans;
        }

        private void CheckSdMapStatus()
        {

            // The wait cursor is cleared by tabControl1_SelectedIndexChanged when a page change
            // runs, or at the end of this method.
            FlashPage_Next.Enabled = false;
            this.Cursor = Cursors.WaitCursor;
            // Called before the worker starts, so it is done before the worker reads the key file.
            m_sd.patchRmKey();
            Thread thdDlInfo = new Thread(() =>
            {
                sdMapStatusThreadFunc("Checking SD status in progress ...");//thread
            });
            thdDlInfo.Start();
            // Blocks the UI thread until the worker ends; the worker's queued page change only
            // runs when messages are pumped again, inside the warning dialog below or after this
            // handler returns.
            thdDlInfo.Join();
            // Any server call in the worker may have set the error code; on failure the failed
            // page is selected after the warning.
            if (m_errorNo < 0)
            {
                new MsgDialog("Warning", Tr.Instance.text("TR_NetworkError"), MsgType.WARNING)
                {
                    Owner = this
                }.ShowDialog();
                tabControl1.SelectedIndex = (int)Page.FAILED_PAGE;
            }
            this.Cursor = Cursors.Default;
        }

        private void FlashPage_Next_Click(object sender, EventArgs e)
        {
            CheckSdMapStatus();
        }
        #endregion

        #region downlaod thread functions
        private bool checkServer()
        {
            // Tries the master server, then the slave one; m_server keeps the slave even when both
            // pings fail.
            m_server = Utility.Instance.getMasterServer();
            bool ans = m_web.ping(m_server, "", "", ref m_errorNo);
            if (!ans)
            {
                //try other server
                m_server = Utility.Instance.getSlaveServer();
                ans = m_web.ping(m_server, "", "", ref m_errorNo);
            }
            return ans;
        }

        private bool needUpdateNewVersion()
        {

            // A nocheckupdate.txt file beside the program turns the check off. Otherwise the
            // server's System.ini version is compared with m_version, and a higher server number
            // means an update; a connection failure is only logged.
            if (!System.IO.File.Exists(Application.StartupPath + "\\nocheckupdate.txt"))
            {
                int ver_server = m_web.getToolVersion(Utility.Instance.getToolServer(m_server)
                    + "/System.ini", ref m_errorNo);
                if (m_errorNo < 0)
                {
                    Log.Instance().writeLog("Unable to connect to tool server: "
                    + Utility.Instance.getToolServer(m_server), Log_Status.Fail);
                }
                return m_version < ver_server;
            }
            return false;

        }

        private bool downloadConfig(string dl_file)
        {
            // Saves the tool server's Config.ini to dl_file, with any error code left in
            // m_errorNo.
            return m_web.downloadConfig(Utility.Instance.getToolServer(m_server) + "/Config.ini", dl_file, ref m_errorNo);
        }
        #endregion

        #region thread funcions
        private void checkUpdateMyselfThreadFunc(string loadingText)
        {
            // Runs unjoined from Form1_Load. The first queued action opens the modal loading
            // dialog, and because ShowDialog keeps pumping messages, the second queued action runs
            // inside that loop and closes it. Both run on the UI thread in queue order, so
            // loadingDialog is set before it is closed.
            Loading loadingDialog = null;
            Action action = () =>
            {
                loadingDialog = new Loading(loadingText);
                loadingDialog.Owner = this;
                loadingDialog.ShowDialog();
            };
            this.BeginInvoke(action);


            // Server selection happens on this worker; the version comparison runs later on the UI
            // thread inside the queued action.
            bool ans = checkServer();
            if(!ans)
            {
                Log.Instance().writeLog("Unable to connect to the key server !", Log_Status.Fail);
            }
            Thread.Sleep(1000);
            action = () =>
            {
                
                if (needUpdateNewVersion())
                {
                    // The updater is started only when a server answered and its tool version is
                    // higher; startUpdateApp then ends this process.
                    if (ans)//連線成功並且有新版本
                    {
                        startUpdateApp();
                    }
                }

                // This runs on the UI thread, so the window does not respond during this second.
                Thread.Sleep(1000);
                loadingDialog.Close();
            };
            this.BeginInvoke(action);
        }

        private void welcomeStartThreadFunc(string loadingText)
        {
            bool ans = true;
            Loading loadingDialog = null;
            Action action = () =>
            {
                loadingDialog = new Loading(loadingText);
                loadingDialog.Owner = this;
                loadingDialog.ShowDialog();
            };
            this.BeginInvoke(action);

            // A nodownloadconfig.txt file skips the download and keeps ans true, so the flash page
            // still opens.
            if (!System.IO.File.Exists(Application.StartupPath + "\\nodownloadconfig.txt"))
            {

                string dl_file = Application.StartupPath + "\\webConfig.ini";
                if (downloadConfig(dl_file))
                {
                    string msg = "";
                    try
                    {
                        using (System.IO.StreamReader sr = new System.IO.StreamReader(dl_file))
                        {
                            msg = sr.ReadLine() ?? "";
                        }
                    }
                    catch (System.Exception)
                    {
                    }

                    // The first line must contain SYSTEM after its first character. A line
                    // "[SYSTEM]" finds it at index 1 and is copied over Config\Config.ini, while a
                    // line starting with SYSTEM gives index 0 and is refused. A refused file only
                    // warns, and ans stays true.
                    if (msg.IndexOf("SYSTEM") > 0)
                    {
                        System.IO.File.Copy(dl_file, Application.StartupPath + "\\Config\\Config.ini", true);
                    }
                    else
                    {
                        MessageBox.Show("The downloading [Config.ini] is incorrect !", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                }
                else
                {
                    // Only a failed download stops the page change.
                    ans = false;
                }
            }
            Thread.Sleep(1000);
            action = () =>
            {
                
                loadingDialog.Close();
                // Two-step Android builds go to the flash2 page; 4-step and removable builds go to
                // the flash page.
                if (ans)
                {
                    if (m_toolType == ToolType.ANDROID_2STEP)
                    {
                        tabControl1.SelectedIndex = (int)Page.FLASH2_PAGE;
                    }
                    if ((ToolType.FLASH_4STEP == m_toolType) || (ToolType.REMOVABLE == m_toolType))
                    {
                        tabControl1.SelectedIndex = (int)Page.FLASHPAGE;
                    }
                }
            };
            this.BeginInvoke(action);
        }
        #endregion
        #region START THREAD

        private string read(string file)
        {
            // Returns the first line of the file, or a fixed early timestamp when the file is
            // missing, empty or unreadable, so a first run never counts as a quick restart.
            string ret = "2015-01-01 00:00:00";
            try
            {
                using (System.IO.StreamReader sr = new System.IO.StreamReader(file))
                {
                    String line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        ret = line;
                        break;
                    }
                }

            }
            catch (Exception e)
            {
            }
            return ret;
        }

        private void write(string file, string data)
        {
            // Overwrites the file with a single line.
            using (System.IO.StreamWriter outputFile = new System.IO.StreamWriter(file))
            {
                outputFile.WriteLine(data);
            }
        }

        private bool restartLess(int secs)
        {
            // A relative name, so the file lives in the current working directory rather than
            // beside the program.
            string startFile = "auto_update.txt";

            // Each call stores the current time for the next one and reports whether the previous
            // call was less than secs seconds ago. A previous call 45 seconds back with secs 60
            // gives 45 < 60 and true. A stored line that is not a date makes Convert.ToDateTime
            // throw.
            DateTime startTime = Convert.ToDateTime(read(startFile));
            DateTime endTime = DateTime.Now;
            write(startFile, endTime.ToString());
            int diff = (int)endTime.Subtract(startTime).TotalSeconds;
            return diff < secs;
        }

        private void startUpdateApp()
        {
            // A second attempt within 60 seconds of the last one returns without launching the
            // updater.
            if (restartLess(60))
            {
                return;
            }
            string exe = Application.StartupPath + "\\auto_update.exe";
            if (!System.IO.File.Exists(exe))
            {
                MessageBox.Show("File not found: " + exe);
                return;
            }
            // Hides the window, starts the updater, then ends this process with its current exit
            // code.
            this.Hide();
            System.Diagnostics.Process.Start(exe);
            Thread.Sleep(50);
            System.Environment.Exit(System.Environment.ExitCode);
        }

        #endregion
        #region button function
        //welcome -> flash
        private void welcomePage_start_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            // Clears the error code and SD state before the worker runs; the worker's queued
            // loading dialog and page change run only once the UI thread pumps messages again
            // after Join.
            m_errorNo = 0;
            m_sd.reset();

            Thread thdWelcomeStart = new Thread(() =>
            {
                welcomeStartThreadFunc("Checking server status in progress ...");//thread
            });
            thdWelcomeStart.Start();
            thdWelcomeStart.Join();

            if (m_errorNo < 0)
            {
                new MsgDialog("Warning", Tr.Instance.text("TR_NetworkError"), MsgType.WARNING)
                {
                    Owner = this
                }.ShowDialog();
            }
            this.Cursor = Cursors.Default;
        }
        #endregion
        //SD Tag at disk root
        private SD_STATUS SdTagStatus()
        {
            SD_STATUS ret;
            // A device info path containing carpc or carinfo counts as device info at once.
            // Otherwise a missing tag file is written and EMPTY is returned, a tag without device
            // info files gives HAS_TAG, and both give HAS_DEVICE_INFO. NO_SPACE is never returned
            // here.
            if (m_sd.pinfoPath().Length > 0)
            {
                if (m_sd.pinfoPath().IndexOf("carpc") >= 0 || m_sd.pinfoPath().IndexOf("carinfo") >= 0)
                {
                    return SD_STATUS.HAS_DEVICE_INFO;
                }
            }

            if (!m_sd.hasTagFile())
            {
                m_sd.makeTagFile();
                ret = SD_STATUS.EMPTY;
            }
            else if (!m_sd.hasDeviceInfoFiles())
            {
                ret = SD_STATUS.HAS_TAG;
            }
            else  //have data file
            {
                ret = SD_STATUS.HAS_DEVICE_INFO;
            }
            return ret;
        }

        private bool allowMapUpdate()
        {
            // Models allowed to run without a key pass directly. Others need a key file that
            // validates against the device id, although a FUD warranty model may instead pass when
            // the server returns a non-empty warranty period. A refusal shows the key-not-found
            // warning.
            bool ans = true;

            if (!m_modelAllowNoKey)
            {
                ans = validKeyFile(m_sd.getKeyFile(), m_sd.getDeviceId());
                if (!ans && m_modelWarrantyByFud)
                {
                    string week = m_web.MtxGetWarranty(m_server, m_sd.getUUID(), ref m_errorNo);
                    ans = (week.Length > 0);
                }
            }
            if (!ans)
            {
                Log.Instance().writeLog("No license file", Log_Status.Info);
                new MsgDialog("Warning", Tr.Instance.text("TR_KeyNotFound"), 0)
                {
                    Owner = this
                }.ShowDialog();
            }
            return ans;
        }

        private bool validKeyFile(string file, string device_id)
        {
            bool ans = true;
            // A missing file returns false without a dialog; the caller shows its own warning.
            if (!System.IO.File.Exists(file))
            {
                ans = false;

            }

            if (ans)
            {
                //check key format
                try
                {
                    // Starts false so that a read exception also yields false; a single line whose
                    // digest matches GetMapDigest for its package and this device id is enough to
                    // make the file valid.
                    ans = false;
                    System.IO.StreamReader sr = new System.IO.StreamReader(file);
                    while (!sr.EndOfStream)
                    {
                        string line = sr.ReadLine();
                        string[] arrayL = line.Split(new Char[] { '+' });

                        if (arrayL.Length > 1)
                        {
                            string package = arrayL[0];
                            string digest = arrayL[1];

                            if (digest.Equals(Utility.Instance.GetMapDigest(package, device_id)))
                            {
                                ans = true;
                                break;
                            }
                        }

                    }

                    sr.Close();
                    // A readable file with no matching line shows the format warning here, and
                    // allowMapUpdate then adds its own key-not-found warning.
                    if (!ans)
                    {
                        new MsgDialog("Warning", Tr.Instance.text("TR_KeyFormatError"), 0)
                        {
                            Owner = this
                        }.ShowDialog();
                    }
                }
                catch (System.Exception ex)
                {
                }
            }
            return ans;
        }
        #region TAB2 'sd tag'
        private void FlashPage_SDSelectStart_Click(object sender, EventArgs e)
        {
            string file = m_sd.pinfoPath();
            // Device info written by a flashed unit overrides a removable choice; otherwise a
            // removable SD switches the tool to REMOVABLE.
            if (file.IndexOf("carpc") >= 0 || file.IndexOf("carinfo") >= 0)
            {
                Log.Instance().writeLog("I am FLASH type", Log_Status.Info);
                m_sd.setRemovable(false);
            }
            if (m_sd.isRemovable())
            {
                setToolType(ToolType.REMOVABLE);
            }

            // Checked on the drive shown in the text box, before any state is changed.
            if (Utility.Instance.removableIsReadOnly(FlashPage_SDSelect.Text))
            {
                MessageBox.Show("The removable disk is set to read only !", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            Utility.Instance.setUserDrive(FlashPage_SDSelect.Text);
            FlashPage_Next.Enabled = false;
            this.Cursor = Cursors.WaitCursor;
            string model_rule = "";
            // The model flags are reset on every click, so an SD without a model runs with all
            // three false.
            m_modelAllowNoKey = false;
            m_modelWarrantyByFud = false;
            m_modelNoWarranty = false;
            if (m_sd.getModel().Length > 0)
            {
                model_rule = m_web.getModelRule(m_server, m_sd.getModel(), ref m_errorNo);
                if (model_rule.Length == 0)
                {
                    new MsgDialog("Warning", "Unknown Model: " + m_sd.getModel(), MsgType.ERROR)
                    {
                        Owner = this
                    }.ShowDialog();
                    Log.Instance().writeLog("model:" + m_sd.getModel() + " is not defined in LSA", Log_Status.Info);
                    this.Cursor = Cursors.Default;
                    return;
                }
                // The rule needs at least four |-separated fields: removable support, warranty (0
                // means none), key not required, and warranty counted by FUD. For example,
                // "1|0|0|1" gives removable support, no warranty, key required and FUD warranty.
                string[] rules = model_rule.Split(new Char[] { '|' });
                if (rules.Length < 4)
                {
                    System.Windows.Forms.MessageBox.Show("Error protocal: (model_rule len = "
                        + rules.Length + ")\nModel=" + m_sd.getModel() + "\n\nPlease contact support team");
                    this.Cursor = Cursors.Default;
                    return;
                }
                bool RemovableSupport = rules[0].Equals("1");
                m_modelNoWarranty = rules[1].Equals("0");
                m_modelAllowNoKey = rules[2].Equals("1");
                m_modelWarrantyByFud = rules[3].Equals("1");
                if (m_modelWarrantyByFud)
                {
                    m_modelAllowNoKey = false;  //大BOSS要求fud卡口
                }
                // Only a 4-step build switches to removable mode for such a model; the SD state is
                // reset first, and the IndexOf check keeps the title suffix from being added
                // twice.
                if (ToolType.FLASH_4STEP == m_toolType)
                {
                    if (RemovableSupport)
                    {
                        m_sd.reset();
                        m_sd.setRemovable(true);
                        setToolType(ToolType.REMOVABLE);
                        if (this.Text.IndexOf("removable") < 0)
                        {
                            this.Text += " + (removable sd card)";
                        }

                        Log.Instance().writeLog("model:" + m_sd.getModel() + " is a removable type", Log_Status.Info);

                    }
                }
            }
            // Removable mode goes straight to the key and map check; other modes first look at the
            // tag state of the SD.
            if (ToolType.REMOVABLE == m_toolType)
            {

                if (!allowMapUpdate())
                {
                    this.Cursor = Cursors.Default;
                    return;
                }
                CheckSdMapStatus();
            }
            else
            {
                FlashPage_InforSDLabel.Text = "";
                // EMPTY and HAS_TAG only tell the user the next step; only HAS_DEVICE_INFO with an
                // accepted key enables Next and starts the map check.
                switch (SdTagStatus())
                {
                    case SD_STATUS.NO_SPACE:
                        break;
                    case SD_STATUS.EMPTY:
                        {
                            FlashPage_InforSDLabel.Text = Tr.Instance.text("TR_SdAsUpdateTool");
                            Log.Instance().writeLog("製作 SD 為 update tool !", Log_Status.Info);
                            break;
                        }
                    case SD_STATUS.HAS_TAG:
                        {
                            FlashPage_InforSDLabel.Text = Tr.Instance.text("TR_GetDeviceInfo");
                            Log.Instance().writeLog("讀車機資訊", Log_Status.Info);
                            break;
                        }
                    case SD_STATUS.HAS_DEVICE_INFO:
                        {
                            Log.Instance().writeLog("車機資訊已讀", Log_Status.Info);
                            if (allowMapUpdate())
                            {
                                FlashPage_Next.Enabled = true;
                                FlashPage_Next.BackColor = Color.FromArgb(10, 115, 231);
                                CheckSdMapStatus();
                            }
                            break;
                        }
                    default:
                        break;
                }
            }
            this.Cursor = Cursors.Default;
        }
        #endregion

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every page change clears the wait cursor and runs that page's init method; the Page
            // values must follow the tab order, since SelectedIndex is cast straight to Page.
            this.Cursor = Cursors.Default;
            switch ((Page)tabControl1.SelectedIndex)
            {
                case Page.FLASHPAGE:
                    init_tabPage_flash();
                    break;
                case Page.CHECKPAGE:
                    init_tabPage_check();
                    break;
                case Page.KEYPAGE:
                    init_tabPage_key();
                    break;
                case Page.COPYPAGE:
                    init_tabPage_copy();
                    break;
                case Page.FLASH2_PAGE:
                    init_tabPage_flash2();
                    break;
                case Page.FAILED_PAGE:
                    init_tabPage_failed();
                    break;
                default:
                    break;
            }
        }
    }
}
