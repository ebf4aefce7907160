/*
 * Drives the update wizard's pages. It sets up each tab, and when Next is pressed on the check
 * page it runs the update chain: download, unpack, back up the card, copy the map, then fetch a
 * key. The steps hand results to each other through the shared m_result and m_errorNo fields and
 * the device state held in m_sd. Each step runs in a modal dialog, or on a thread that the UI
 * thread joins, so the chain is strictly sequential. init_tabPage_copy finishes the run by
 * restoring the key file and backed-up data onto the card. It then reports success or failure
 * through showCopyMapResult.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Linq;




namespace IxlaDex
{
	public partial class Form1 : Form
	{
		
		/// <summary>
		/// Loads the translated captions and pre-fills the drive box with Utility's user drive.
		/// Turning on timer_sd_detect here makes its tick check, on each tick, that the drive
		/// exists and enable Start to match.
		/// </summary>
		private void init_tabPage_flash()
		{
			FlashPage_SDSelectBrowser.Text 	= Tr.Instance.text("TR_Browse");
			
			FlashPage_SDSelectStart.Text 	= Tr.Instance.text("TR_Start");
			FlashPage_Next.Text 			= Tr.Instance.text("TR_Next");
			FlashPage_SDSelectStatusGroup.Text = Tr.Instance.text("TR_Instructions");
			// The group caption is assigned twice in a row, so the caption that stays on screen is
			// TR_FollowInstructions.
			FlashPage_SDSelectStatusGroup.Text = Tr.Instance.text("TR_FollowInstructions");
			FlashPage_InforSDLabel.Text		= Tr.Instance.text("TR_PressStart");
			
			FlashPage_SDSelect.Text 		= Utility.Instance.getUserDrive();
			
			timer_sd_detect.Enabled 		= true;
			
			// Removable tools get no Next group on this page.
			if( ToolType.REMOVABLE == m_toolType ){
				FlashPage_NextGroup.Visible = false;
			}
		}
		
		/// <summary>
		/// Only sets the captions of the manual device-id page; its fields are read later by
		/// Flash2_button_next_Click.
		/// </summary>
		private void init_tabPage_flash2(){
			Flash2_button_browse.Text = Tr.Instance.text("TR_Browse");
			
			Flash2_button_next.Text   = Tr.Instance.text("TR_Next");
			
			Flash2_instruction.Text   = Tr.Instance.text("TR_Flash2_instruction");
			
			Flash2_button_help.Text = Tr.Instance.text("TR_Help");
		}
		
		/// <summary>
		/// Fills the model, device id and, for FUD-warranty models, the warranty period. Next stays
		/// disabled unless the map state is one that checkPage_nextBtn_Click acts on.
		/// </summary>
		private void init_tabPage_check()
		{
			checkPage_nextBtn.Text 			= Tr.Instance.text("TR_Next");
			checkPage_checkPannelGroup.Text = Tr.Instance.text("TR_MapStatus");
			checkPage_noBananaLabel.Text 	= Tr.Instance.text("TR_UnknownSDCard");
			checkPage_noUpdateLabel.Text 	= Tr.Instance.text("TR_NoNeedUpgrade");
			checkPage_mapUpdateLabel.Text 	= Tr.Instance.text("TR_MapOutOfDate");
			checkPage_keyUpdateLabel.Text 	= Tr.Instance.text("TR_KeyExpired");
			
			checkPage_warrantyGroup.Visible = m_modelWarrantyByFud;
			if(m_modelWarrantyByFud){
				checkPage_textBoxWarranty.Text  = m_warrantyPeriod;
			}
			
			checkPage_textBoxModel.Text 	= m_sd.getModel();
			checkPage_textBoxDeviceID.Text 	= m_sd.getDeviceId();
			checkPage_nextBtn.Enabled 		= false;
			
			// Only MAP_OUT_DATE and KEY_EXPIRED enable Next; EMPTY, MAP_IS_UPDATE and any other
			// state leave it disabled.
			switch( m_sd.getMapState() ){
				case MAP_STATUS.MAP_OUT_DATE:	//升級地圖
				case MAP_STATUS.KEY_EXPIRED:	//減版地圖
					checkPage_nextBtn.Enabled = true;
					break;
			}
			
			// For removable devices, a missing pinfo file only raises an error dialog; the page
			// still loads and Next keeps the state set above.
			if( ToolType.REMOVABLE == m_toolType ){
				string pinfoPath = m_sd.pinfoPath();
				
				if( !File.Exists(pinfoPath) ){
					new MsgDialog("Warning", "File not found: " + Environment.NewLine + pinfoPath, MsgType.ERROR){
						Owner = this
					}.ShowDialog();
				}
			}
		}
		
		/// <summary>
		/// Both banner labels are reparented onto the picture box, so their Transparent back colour
		/// shows the banner image. Their Locations are offsets inside that picture box.
		/// </summary>
		private void init_tabPage_key()
		{
			label1_keyBanner.Parent 	= pb_keyBanner;
			label1_keyBanner.ForeColor 	= System.Drawing.Color.White;
			label1_keyBanner.BackColor 	= System.Drawing.Color.Transparent;
			label1_keyBanner.Location 	= new Point(13, 10);
			pb_keyBanner.Controls.Add(label1_keyBanner);
			
			label2_keyBanner.Parent 	= pb_keyBanner;
			label2_keyBanner.ForeColor 	= System.Drawing.Color.White;
			label2_keyBanner.BackColor 	= System.Drawing.Color.Transparent;
			label2_keyBanner.Location 	= new Point(13, 45);
			pb_keyBanner.Controls.Add(label2_keyBanner);
			
			keyPage_buySCIDBtn.Text 		= Tr.Instance.text("TR_BuyOnLine");
			label1_keyBanner.Text 			= Tr.Instance.text("TR_GetKeyInstructions");
			keyPage_SCIDGroup.Text 			= Tr.Instance.text("TR_InputSC");
			keyPage_secretCodeLabel.Text 	= Tr.Instance.text("TR_SecretCode");
			keyPage_getKeyBtn.Text 			= Tr.Instance.text("TR_GetKey");
			
			// m_buyOnline picks the second banner line and decides whether the buy-online button
			// is shown at all.
			if( m_buyOnline ){
				label2_keyBanner.Text 		= Tr.Instance.text("TR_KeyPageTip2");
				keyPage_buySCIDBtn.Visible 	= true;
			}else{
				label2_keyBanner.Text 		= Tr.Instance.text("TR_KeyPageTip1");
				keyPage_buySCIDBtn.Visible 	= false;//hide
			}
			
			keyPage_textBoxDeviceID.Text 	= m_sd.getDeviceId();
			keyPage_textBoxModel.Text 		= m_sd.getModel();
		}
		
		
		/// <summary>
		/// Uses the same overlay technique as the key page: the flag icon sits at (10,10) and the
		/// label starts at x=120, to the right of it, both inside the banner picture.
		/// </summary>
		private void init_tabPage_failed()
		{
			label_failBanner.Parent 	= pb_failBanner;
			label_failBanner.ForeColor 	= System.Drawing.Color.White;
			label_failBanner.BackColor 	= Color.Transparent;
			label_failBanner.Location 	= new Point(120, 10);
			pb_failBanner.Controls.Add(label_failBanner);
			
			pb_failFlag.Parent 			= pb_failBanner;
			pb_failFlag.BackColor 		= Color.Transparent;
			pb_failFlag.Location 		= new Point(10, 10);
			
			button_failedPage_close.Text 	= Tr.Instance.text("TR_Close");
			button_failedPage_tryAgain.Text = Tr.Instance.text("TR_TryAgain");
			
			label_failBanner.Text 		= Tr.Instance.text("TR_FAILED");
			
			label_failedPage_status.Text = Tr.Instance.text("TR_CopyMapFail");
			label_failedPage_status.TextAlign = 
					ContentAlignment.MiddleLeft;
		}
		
		/// <summary>
		/// Appends a block to recover.txt in the application folder: a timestamp line, the model
		/// and device id, then the content. FileMode.Append creates the file if it is missing. Any
		/// I/O error is shown in a message box and is not rethrown, so callers go on regardless.
		/// </summary>
		public void writeRescue(String content)
		{
		   string path = System.Windows.Forms.Application.StartupPath + "\\recover.txt";
		   try {
		          using (FileStream stream = new FileStream(path, FileMode.Append, FileAccess.Write))
		          using (StreamWriter sw = new StreamWriter(stream)) {
		             sw.WriteLine("[ " + DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + " ]");
		             sw.WriteLine("Device Information: model="+m_sd.getModel()+", device_id="+m_sd.getDeviceId());
		             
		             sw.WriteLine(content);
		          }

		       } catch (Exception ex) {
		          MessageBox.Show("writeRescue(), " + ex.ToString());
		       }
		}
		
		/// <summary>
		/// Swaps the banner to a 32-point font, replacing the 12-point one set in
		/// init_tabPage_copy. It then writes the final message. Only on success does it report the
		/// update to the server, passing m_errorNo by reference.
		/// </summary>
		private void showCopyMapResult( bool success ){
			label_finishBanner.Font = new Font("Microsoft JhengHei", 32, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, 0);
			
			if( success ){
				if( ToolType.REMOVABLE == m_toolType ){
					string template 			= Tr.Instance.text("TR_CopyMapOK_SD");
					string message 				= string.Format(template, m_sd.getBackupPath() );
					copyPage_updateLabel.Text	= message;
				}else{
					copyPage_updateLabel.Text  	= Tr.Instance.text("TR_CopyMapOK");
				}
				
				label_finishBanner.Text    	= Tr.Instance.text("TR_FINISH");

				// The server log entry is "map" for MAP_OUT_DATE and "key" for every other state.
				// A KEY_EXPIRED run that reaches here through the secret-code path is therefore
				// logged as "key".
				string downloadType = "key";
				if( m_sd.getMapState() == MAP_STATUS.MAP_OUT_DATE ){
					downloadType 	= "map";
				}
				
				m_web.saveMapUpdateLog(m_server, m_toolName, m_sd.getModel(), m_sd.getDeviceId(), 
				                       m_web.getMapVersion(), downloadType, ref m_errorNo
				                      );

			}else{
				label_finishBanner.Text     	= Tr.Instance.text("TR_FAILED");
				label_finishBanner.ForeColor 	= Color.Red;
					
				if( ToolType.REMOVABLE == m_toolType ){
					string template 			= Tr.Instance.text("TR_CopyMapFail_SD");
					// The failure template receives the package folder (package root plus model)
					// as its first argument and the backup path as its second. The same text is
					// also saved to recover.txt.
					string message 				= string.Format(template, 
					                                           Utility.Instance.getPkgRootPath() + "\\" + m_sd.getModel(),
					                                            m_sd.getBackupPath() );
					copyPage_updateLabel.Text	= message;
					
					writeRescue(message);
				}else{					
					copyPage_updateLabel.Text 	= Tr.Instance.text("TR_CopyMapFail");
				}
			}
			
			Log.Instance().writeLog("Final result: "+success, Log_Status.Info);
		}
		
		/// <summary>
		/// Lays out the finish banner like the failed page, shows an interim caption in the small
		/// font, then immediately runs the final restore for the tool type. The page therefore
		/// shows its outcome by the time this method returns.
		/// </summary>
		private void init_tabPage_copy()
		{
			label_finishBanner.Parent 	= pb_finishBanner;
			label_finishBanner.ForeColor = System.Drawing.Color.White;
			label_finishBanner.BackColor = Color.Transparent;
			label_finishBanner.Location = new Point(120, 10);
			pb_finishBanner.Controls.Add(label_finishBanner);
			
			
			pb_finishFlag.Parent 		= pb_finishBanner;
			pb_finishFlag.BackColor 	= Color.Transparent;
			pb_finishFlag.Location 		= new Point(10, 10);
			
			copyPage_updateFinishBtn.Text 	=  Tr.Instance.text("TR_Close");
			copyPage_updateLabel.Visible = false;
			
			label_finishBanner.Text 		= Tr.Instance.text("TR_CopyMapLabel");
			label_finishBanner.Font 		= new Font("Microsoft JhengHei", 12, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, 0);
			
			copyPage_updateLabel.Visible 	= true;
			
			// Both final steps are always entered with true here, so their false branches are not
			// reached from this call.
			if( ToolType.REMOVABLE == m_toolType ){
				final4Removable(true);
			} else {
				final4NotRemovable(true);
			}
		}
		
		/// <summary>
		/// Runs the last stage for mountable cards. Under the full-backup setting it first copies
		/// pinfo.txt and the configured folders back from the backup. It then installs the device
		/// key into the Polnav root's Map folder and finishes by restoring the GPS port settings.
		/// Any exception ends in a warning and a failed result.
		/// </summary>
		private void final4Removable(bool ans){
			if(ans){ // mount-able device
				 try{
					if( Utility.Instance.getFullSdBackup() ){
						//Restore PIH file
 						string pinfo = m_sd.getBackupPath() + "\\" + m_sd.getPolnavHeader() + "\\pinfo.txt";
						
						if( File.Exists(pinfo) ){
							File.Copy(pinfo, m_sd.pinfoPath(), true);
						}
										
						//Resotre folders which backuped
						string folders = Utility.Instance.getRestoreFolders();
						// Splitting "A,,B" gives "A", "", "B", and an empty setting gives a single
						// "". The empty entries are skipped below.
						string [] items= folders.Split(',');
						
						MyCopy 	  mc   = new MyCopy();
						for(int i=0; i<items.Length; i++){
							if(items[i].Length == 0 ){
								continue;
							}
							
							// The backup keeps each folder under backupPath\header\name, and that
							// folder is copied back to polnavRoot\name. Folders missing from the
							// backup are silently skipped.
							string src = m_sd.getBackupPath() + "\\" + m_sd.getPolnavHeader() + "\\" + items[i];
							string dst = m_sd.getPolnavRoot() + "\\" + items[i];
							
							if( Directory.Exists(src) ){
								mc.copyFolder(src, dst);
							}
						}
					}
					
					// restore key file
					string keyFile = System.Windows.Forms.Application.StartupPath + "\\key\\" + m_sd.getDeviceId() + ".key";
					// Key lookup order: first the application's key folder (key\<deviceId>.key),
					// then the copy that backupSD saved under the header's Map folder.
					if( !File.Exists(keyFile) ) {
						keyFile = m_sd.getBackupPath() + "\\" + m_sd.getPolnavHeader() + "\\Map\\" + m_sd.getDeviceId() + ".key";
					}

					if( !File.Exists(keyFile)){
						Log.Instance().writeLog("final4Removable(), key file not found at "+keyFile, Log_Status.Fail);
						MessageBox.Show("final4Removable(), key file not found at "+keyFile, "Warning",  MessageBoxButtons.OK, MessageBoxIcon.Warning);
						showCopyMapResult(false);
						
					} else {
						File.Copy(keyFile, m_sd.getPolnavRoot() +"\\Map\\" + m_sd.getDeviceId() + ".key", true);
						
						// Once the key is in place, success depends only on whether the port
						// settings could be written back.
						showCopyMapResult(restoreComPortSetting());
					}
				} catch(Exception ex) {
					Log.Instance().writeLog("final4Removable(), exception msg="+ex.ToString(), Log_Status.Fail);
					MessageBox.Show("Exception at final4Removable()" + Environment.NewLine + "msg = "+ex.ToString(), "Warning",  MessageBoxButtons.OK, MessageBoxIcon.Warning);
					showCopyMapResult(false);
				}
				 
			}else{
				showCopyMapResult(false);
			}
		}
		
		/// <summary>
		/// Writes back the GPS port and baud that readComPortSetting captured before the card was
		/// overwritten. If either value is empty (never read, or the read failed) it returns true
		/// without touching the card. It rewrites Config\Preference.ini only when the values
		/// differ, then copies that file over Default\Preference.ini. Any exception returns false.
		/// </summary>
		private bool restoreComPortSetting()
		{
			bool ans = true;
			
			if( m_comm_port.Length == 0 || m_comm_baud.Length == 0 ){
				return ans;
			}
			
			try{
				string src = m_sd.getDrive() + m_sd.getPolnavHeader() + "\\Config\\Preference.ini";
				IniFile iniFile = new IniFile(src);	

				string comm_port = iniFile.IniReadValue("utPreferenceManager", "GPS_ComPort_Port").Trim();
				string comm_baud = iniFile.IniReadValue("utPreferenceManager", "GPS_ComPort_Baud").Trim();

				System.Threading.Thread.Sleep(5);
				
				// For example, a captured port of "COM3" against a freshly copied "COM1" triggers
				// the rewrite. Matching values leave both ini files untouched.
				if( !m_comm_port.Equals(comm_port) || !m_comm_baud.Equals(comm_baud) ){
					iniFile.IniWriteValue("utPreferenceManager", "GPS_ComPort_Port",	m_comm_port);
					iniFile.IniWriteValue("utPreferenceManager", "GPS_ComPort_Baud",	m_comm_baud);
					
					string dst = m_sd.getDrive() + m_sd.getPolnavHeader() + "\\Default\\Preference.ini";
					File.Copy(src, dst, true);
					
					ans = true;
				}
			} catch(Exception ){
				
				ans = false;
			}
			
			return ans;
		}
		
		/// <summary>
		/// Clears both fields before reading, so a failed read leaves them empty, which
		/// restoreComPortSetting treats as nothing to restore. backupSD ignores the return value,
		/// so a failed read does not stop the backup.
		/// </summary>
		private bool readComPortSetting()
		{
			bool ans = true;
			
			m_comm_port = "";
			m_comm_baud = "";
			
			try{
				string src = m_sd.getDrive() + m_sd.getPolnavHeader() + "\\Config\\Preference.ini";
				IniFile iniFile = new IniFile(src);	

				m_comm_port = iniFile.IniReadValue("utPreferenceManager", "GPS_ComPort_Port").Trim();
				m_comm_baud = iniFile.IniReadValue("utPreferenceManager", "GPS_ComPort_Baud").Trim();
				
			} catch(Exception ){
				
				ans = false;
			}
			
			return ans;
		}
		
		/// <summary>
		/// Runs the last stage for non-removable tools. It removes the free_update.txt marker and
		/// picks the key from the application's key folder, falling back to m_sd.getKeyFile(), then
		/// copies it onto the device. There is no try block here, so an I/O exception propagates to
		/// init_tabPage_copy.
		/// </summary>
		private void final4NotRemovable(bool ans){
			if(ans){
				if( File.Exists(m_sd.getDrive() + "\\Polnav6\\free_update.txt") ){
					File.Delete(m_sd.getDrive() + "\\Polnav6\\free_update.txt");
				}
				
				string src = System.Windows.Forms.Application.StartupPath + "\\key\\" + m_sd.getDeviceId() + ".key";
				if(!File.Exists(src)){
					src = m_sd.getKeyFile();
				}
				
				if( !File.Exists(src) ){
					Log.Instance().writeLog("Error at final4NotRemovable(), key file not found: "+src, Log_Status.Fail);
					MessageBox.Show("Error at final4NotRemovable(), key file not found: "+src, "Warning",  MessageBoxButtons.OK, MessageBoxIcon.Warning);
					showCopyMapResult(false);
					return;
				}
				
				string dst = m_sd.getDrive() + "\\Polnav6\\Map\\" + m_sd.getDeviceId() + ".key";
				// When the pinfo path contains "carinfo" (case-sensitive match), the key goes to a
				// freshly recreated key folder at the drive root instead of Polnav6\Map.
				if( m_sd.pinfoPath().IndexOf("carinfo") >= 0 ){
					if( Directory.Exists(m_sd.getDrive() + "\\key\\") ){
						try{
							// On an IOException the delete is retried once after Thread.Sleep(0)
							// yields the time slice. A second failure propagates.
							Directory.Delete(m_sd.getDrive() + "\\key\\", true);
						}catch( IOException  ){
							System.Threading.Thread.Sleep(0);
							Directory.Delete(m_sd.getDrive() + "\\key\\", true);
						}
					}
							
					System.Threading.Thread.Sleep(100);
					Directory.CreateDirectory(m_sd.getDrive() + "\\key\\");
					dst = m_sd.getDrive() + "\\key\\" + m_sd.getDeviceId() + ".key";
				}
				
				Log.Instance().writeLog("final4NotRemovable(),File.Copy("+src+","+dst+")", Log_Status.Info);
				File.Copy(src, dst, true);

				showCopyMapResult(true);
			}else{
				showCopyMapResult(false);
			}
		}
		
		/// <summary>
		/// Disabled rows are light grey with slate text; the enabled row is the blue
		/// ARGB(10,115,231) panel with white text.
		/// </summary>
		private void selectCheckPageMsgColor(Panel panelName, Label labelName, bool isEnable)
		{
			//initial disable condition.
			
			Color panelColor 	= Color.LightGray;
			Color labelColor 	= Color.SlateGray;
			
			if( true == isEnable ){
				panelColor 		= Color.FromArgb(10, 115, 231);
				labelColor 		= Color.White;
			}
			
			panelName.BackColor = panelColor;
			labelName.ForeColor = labelColor;
		}
		
		/// <summary>
		/// Greys all four status rows, then highlights the one matching the state. A state outside
		/// these four cases leaves every row grey.
		/// </summary>
		private void setCheckPageHighlight(MAP_STATUS item){
			selectCheckPageMsgColor(checkPage_noBananaPanel, 	checkPage_noBananaLabel, 	false);
			selectCheckPageMsgColor(checkPage_noUpdatePanel, 	checkPage_noUpdateLabel, 	false);
			selectCheckPageMsgColor(checkPage_mapUpdatePanel, 	checkPage_mapUpdateLabel, 	false);
			selectCheckPageMsgColor(checkPage_keyUpdatePanel, 	checkPage_keyUpdateLabel,	false);
			
			switch(item){
				case MAP_STATUS.EMPTY:
					selectCheckPageMsgColor(checkPage_noBananaPanel, 	checkPage_noBananaLabel, 	true);
					break;
				case MAP_STATUS.MAP_IS_UPDATE:
					selectCheckPageMsgColor(checkPage_noUpdatePanel, 	checkPage_noUpdateLabel, 	true);
					break;
				case MAP_STATUS.MAP_OUT_DATE:
					selectCheckPageMsgColor(checkPage_mapUpdatePanel, 	checkPage_mapUpdateLabel, 	true);
					break;
				case MAP_STATUS.KEY_EXPIRED:
					selectCheckPageMsgColor(checkPage_keyUpdatePanel, 	checkPage_keyUpdateLabel, 	true);
					break;
			}
		}

		/// <summary>
		/// Shows the download dialog modally and returns the path it reports. Callers treat an
		/// empty string as a failed or cancelled download. m_result is only reset here, not set.
		/// </summary>
		private string downloadMap(string uri, string model){
			m_result	= false;
			
			DownloadMapForm	downloadMapForm = new DownloadMapForm(uri, model);
			
			downloadMapForm.Owner 				= this;
			downloadMapForm.ShowDialog();
			
			return downloadMapForm.downloadFile();
		}

		/// <summary>
		/// Unpacks the archive in a modal dialog. The always-uncompress option is on only when the
		/// system setting is exactly "1". The dialog's result is stored in m_result and returned.
		/// </summary>
		private bool decompressMap(string rarFile, string dstFolder){
			m_result = false;
			
			DecompressForm	decompressForm 		= new DecompressForm(rarFile, dstFolder);
			
			decompressForm.Owner = this;
			
			bool unrarOption = ( Utility.Instance.getSysAlwaysRar().Equals("1") );
			decompressForm.setAlwaysUncompress( unrarOption );
			
			decompressForm.ShowDialog();
			m_result = decompressForm.result();
			
			return m_result;
		}

		/// <summary>
		/// Runs the delete dialog modally and returns m_result as it stands after the dialog
		/// closes. copyMapToSD, its caller here, does not look at the value.
		/// </summary>
		private bool delMapOfSD(string src){
			Log.Instance().writeLog("delMapOfSD(start) src="+src, Log_Status.Info);
			m_result = false;
			
			DelForm	 		delForm 		= new DelForm(src);
			delForm.Owner 					= this;
			delForm.setTitle("Delete old map from SD/USB");
			
			delForm.ShowDialog();
			
			Log.Instance().writeLog("delMapOfSD(done) result = "+m_result, Log_Status.Info);
			return m_result;
		}

		/// <summary>
		/// Copies the unpacked package onto the device. Exactly one package.lst must exist under
		/// the model's package folder; none or several give a warning and false. Removable tools
		/// copy the header folder over the card after deleting the old Map folder. Other tools copy
		/// either the package.lst folder into Polnav6 or each top-level folder to the drive root.
		/// </summary>
		private bool copyMapToSD(){
			string src = Utility.Instance.getPkgRootPath() + "\\" + m_sd.getModel();
			string []files = Directory.GetFiles(src, "package.lst", SearchOption.AllDirectories);
			// Example: package.lst found in two subfolders shows "2 package.lst found from <src>"
			// and returns false before anything is copied.
			if( files.Length != 1 ){
				MessageBox.Show(files.Length + " package.lst found from " + src, "Warning",  MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}else{
				
				m_result			= false;
				
				src				= Path.GetDirectoryName(files[0]);
				
				bool 	keepOldFile = false;
				string 	dst			= m_sd.getDrive() + "Polnav6";
				
				// Polnav_gis instance
				if( ToolType.REMOVABLE == m_toolType ){
					src 		= Utility.Instance.getPkgRootPath() + "\\" + m_sd.getModel() + "\\" + m_sd.getPolnavHeader();
					dst 		= m_sd.getDrive() + "\\" + m_sd.getPolnavHeader();
					
					// The old Map folder is deleted before the copy. The copy then runs with
					// keepOldFile true, so other files already on the card are kept.
					delMapOfSD(m_sd.getPolnavRoot() + "\\Map");
					
					keepOldFile = true;
					Log.Instance().writeLog("copyMapToSD(SD Card) src="+src+", dst="+dst, Log_Status.Info);
					m_result = CopyForm(src, dst, "Copy Map to SD/USB", keepOldFile);
				}else{
					//polnav6 only
					string root = Utility.Instance.getPkgRootPath() + "\\" + m_sd.getModel();
					DirectoryInfo dir = new DirectoryInfo(root);
					DirectoryInfo[] dirinfo = dir.GetDirectories();
					
					
					// With a single top-level folder, the folder holding package.lst is copied
					// into Polnav6. With several, for example A and B, each goes to drive+A and
					// drive+B, and the loop stops at the first failure.
					if( dirinfo.Length == 1 ){
						keepOldFile = false;
						
						Log.Instance().writeLog("copyMapToSD(Polnav6 only) src="+src+", dst="+dst, Log_Status.Info);
						m_result = CopyForm(src, dst, "Copy Map to SD/USB", keepOldFile);
						
					}else{
						//have more than 1 folders..
						foreach(DirectoryInfo d in dirinfo ){
							src = root + "\\" +  d.Name;
							dst = m_sd.getDrive() + d.Name;
							
							Log.Instance().writeLog("copyMapToSD(Multi folders) src="+src+", dst="+dst, Log_Status.Info);
							keepOldFile = false;
							m_result = CopyForm(src, dst, "Copy Map to SD/USB", keepOldFile);
							
							if( !m_result ){
								break;
							}
						}
					}
				}
				
				Log.Instance().writeLog("copyMapToSD(done) result = "+m_result, Log_Status.Info);
			}
			return m_result;
		}

		/// <summary>
		/// The method shares its name with the dialog class; new CopyForm(...) still names the
		/// type. It runs the copy modally and stores the dialog's result in m_result before
		/// returning it.
		/// </summary>
		private bool CopyForm(string src, string dst, string title, bool keepOldFile=false){
			Log.Instance().writeLog("CopyForm(start) src="+src+", dst="+dst, Log_Status.Info);
			
			CopyForm 			copyForm = new CopyForm(src, dst, keepOldFile);

			copyForm.Owner = this;
			copyForm.setTitle(title);
			copyForm.ShowDialog();
			
			m_result = copyForm.result();
			
			Log.Instance().writeLog("CopyForm(done) result = " + m_result, Log_Status.Info);
			return m_result;
		}

		/// <summary>
		/// Opens the purchase dialog modally and returns its result. keyPage_buySCIDBtn_Click
		/// discards that result, so buying does not move the wizard on by itself.
		/// </summary>
		private bool buyOnline(string server, string model, string deviceId, string mapVersion, string price){
			m_result 						= false;
			
			BuyOnlineForm	buyOnlineForm 	=  new BuyOnlineForm(server, model, deviceId, mapVersion, price);
			buyOnlineForm.Owner				= this;
			
			buyOnlineForm.setTitle("Purchase secret code online");
			buyOnlineForm.ShowDialog();

			m_result = buyOnlineForm.result();

			return m_result;
		}

		/// <summary>
		/// Saves what the final restore will need. The port settings are always read first. With
		/// the full-backup setting the whole drive is copied to the backup path; otherwise only the
		/// key, pinfo.txt, Config and the configured folders go under backupPath\header. False
		/// stops the update in showDownloadForm.
		/// </summary>
		private bool backupSD(){
			
			readComPortSetting();
			
			if( Utility.Instance.getFullSdBackup() ){
               
				string backupPath = m_sd.getBackupPath();
				
				if( !this.CopyForm(m_sd.getDrive(), backupPath, "Backup SD ....", false) ){
					Log.Instance().writeLog("backupSD(full), src:"+m_sd.getDrive()+", dst="+backupPath+" (failed)", Log_Status.Fail);
					return false;
				}
					
				Log.Instance().writeLog("backupSD(full), src:"+m_sd.getDrive()+", dst="+backupPath+" (done)", Log_Status.Info);
			}else{
				//mydata folder only
				
				Log.Instance().writeLog("backupSD(mydata) (start)", Log_Status.Info);
                try {
				
					string keyPath 	= m_sd.getPolnavRoot() + "\\Map\\" + m_sd.getDeviceId()+".key";
					string backupKeyPath = m_sd.getBackupPath() + "\\" + m_sd.getPolnavHeader() + "\\Map\\" + m_sd.getDeviceId()+".key";
					
					//check -- backup folder for keyFile
					if( !Directory.Exists(m_sd.getBackupPath() + "\\" + m_sd.getPolnavHeader() + "\\Map\\") ){
						Directory.CreateDirectory(m_sd.getBackupPath() + "\\" + m_sd.getPolnavHeader() + "\\Map\\");
					}
					
					// The key is backed up only when present. The pinfo copy is unconditional, so
					// a missing pinfo throws and ends the mydata backup, and the update, at that step.
					if( File.Exists(keyPath) ){
						File.Copy(keyPath, backupKeyPath, true);
					}
				
					string pinfo 	= m_sd.pinfoPath();
					string backupPinfo = m_sd.getBackupPath() + "\\" + m_sd.getPolnavHeader() + "\\pinfo.txt";

					File.Copy(pinfo, backupPinfo, true);
				
					string folders 		= Utility.Instance.getRestoreFolders();
					string[] items		= folders.Split(',');
				
					MyCopy 	  mc   		= new MyCopy();
					
					//Backup Config folder					
					string src 	= m_sd.getPolnavRoot() + "\\Config";
					string dst 	= m_sd.getBackupPath() + "\\" + m_sd.getPolnavHeader() + "\\Config";										
					if( Directory.Exists(src) ){
						mc.copyFolder(src, dst);
					}
					
					//Backup another folders for some projects
					for(int i=0; i<items.Length; i++){
						if(items[i].Length == 0 ){
							continue;
						}
							
						src = m_sd.getPolnavRoot() + "\\" + items[i];
						dst = m_sd.getBackupPath() + "\\" + m_sd.getPolnavHeader() + "\\" + items[i];
							
						if( Directory.Exists(src) ){
							mc.copyFolder(src, dst);
						}
					}
					Log.Instance().writeLog("backupSD(mydata) (done)", Log_Status.Info);
					
				} catch( Exception ex) {
					MessageBox.Show("Error at backup SD !" + Environment.NewLine + "It seems that the Map folder of SD is corrupted.");
					
					Log.Instance().writeLog("backupSD(mydata) (failed), msg="+ex.ToString(), Log_Status.Fail);
					return false;
				}
			}
			return true;

		}

		/// <summary>
		/// Stores the URI in m_downloadMapUri, downloads, and unpacks into the model's package
		/// folder. For removable tools it then checks that the header folder exists and backs up
		/// the card. Non-removable tools return true after unpacking, with no backup.
		/// </summary>
		private bool showDownloadForm(string dl, string model){
			bool ans				= true;

			m_downloadMapUri = dl;

			string rarPath = downloadMap(m_downloadMapUri, model);
			
			// An empty path from downloadMap means no file arrived, and it is logged as a download
			// failure.
			if( rarPath.Length > 0 ){
				if( decompressMap(rarPath, Utility.Instance.getPkgRootPath()+"\\"+m_sd.getModel()) ){
					//Map decompress successfully => backup SD start...
					
					if( ToolType.REMOVABLE == m_toolType ){
						string src = Utility.Instance.getPkgRootPath() + "\\" + m_sd.getModel() + "\\" + m_sd.getPolnavHeader();
						if( !Directory.Exists(src) ){
							Log.Instance().writeLog("Map source file not found (SD多一層目錄): "+src, Log_Status.Info);
							MessageBox.Show("Map source file not found: " + Environment.NewLine +
							                src + Environment.NewLine +
								            "Please contact support team", "Warning",  MessageBoxButtons.OK, MessageBoxIcon.Warning);
							return false;
						}
						
						// Backup runs only for removable devices and only after the package
						// unpacked, so user data is saved before copyMapToSD deletes the old Map
						// folder. A failed backup stops the update there.
						ans = backupSD();
					}
				}else{
					Log.Instance().writeLog("Failed: decompress the downloaded file: "+rarPath, Log_Status.Fail);
					MessageBox.Show(	"Failed to decompress the downloaded file: " + rarPath + Environment.NewLine + 
					                	"Please delete the file: "                   + rarPath + Environment.NewLine +
					                  	"Then do it again !"
						,"Warning",  MessageBoxButtons.OK, MessageBoxIcon.Warning);
					ans = false;
				}
			}else{
				Log.Instance().writeLog("Failed to download file: " + m_downloadMapUri, Log_Status.Fail);
				ans = false;
			}
			
			return ans;
		}

		/// <summary>
		/// For an outdated map, the download, copy and FUD key steps each run only if the previous
		/// one succeeded, and the wizard lands on the copy or failed page. For an expired key only
		/// the download runs. The key page then collects a secret code, and showGetKeyResult
		/// performs the copy.
		/// </summary>
		private void checkPage_nextBtn_Click(object sender, EventArgs e)
		{
			bool next = false;
			
			switch( m_sd.getMapState() ){
				case MAP_STATUS.EMPTY:			//沒插 SD卡 - 插啦!
				case MAP_STATUS.MAP_IS_UPDATE:	//啥也不能做...
					break;
				case MAP_STATUS.MAP_OUT_DATE:	//升級地圖
					next 	= showDownloadForm(m_downloadMapUri, m_sd.getModel());					
					if(next){
						next = copyMapToSD();
					}
					
					if(next){
						next 		= keyForFudDevice();
					}
					
					if(next){
						tabControl1.SelectedIndex = (int)Page.COPYPAGE;
					}else{
						tabControl1.SelectedIndex = (int)Page.FAILED_PAGE;
					}
					
					break;
				case MAP_STATUS.KEY_EXPIRED:	//減版地圖
					next 	= showDownloadForm(m_downloadMapUri, m_sd.getModel());					
					if( next ){
						tabControl1.SelectedIndex = (int)Page.KEYPAGE;
					}else{
						tabControl1.SelectedIndex = (int)Page.FAILED_PAGE;
					}
					break;
			}
			
		}
		
		/// <summary>
		/// Returns true at once for models not warrantied by FUD. Otherwise it runs the key request
		/// on a worker thread but joins it from the UI thread, so the window does not repaint until
		/// the request ends.
		/// </summary>
		private bool keyForFudDevice(){
			//開始自動以 USB_ID 拿 KEY

			if( !m_modelWarrantyByFud ) {
				return true;
			}
			
			this.Cursor = Cursors.WaitCursor;
			Thread th = new Thread(()=>{
				                       keyForFudDeviceThreadFunc();
			});
			
			th.Start();
			th.Join();

			this.Cursor = Cursors.Default;
			
			// The worker sets m_errorNo to 0 before the web call and to -9999 on an exception. If
			// the FUD warranty has expired, the worker skips the call and this test sees whatever
			// m_errorNo already held.
			return (m_errorNo>=0);
		}
		
		/// <summary>
		/// Finds package.lst through Utility's lookup. If that path does not exist, it searches the
		/// model folder recursively and accepts the result only when exactly one file is found. The
		/// value from getOneH, the card UUID and the device id are then sent to MtxDlKeys.
		/// </summary>
		private void keyForFudDeviceThreadFunc(){
			try {
				
				if( m_modelWarrantyByFud && !m_warrantyFudExpired) {
					
					string pkg_lst = Utility.Instance.getFilePath(Utility.Instance.getPkgRootPath() + "\\" + m_sd.getModel(), "package.lst");
					
					if( !File.Exists(pkg_lst) ){
						// search under this folder...
					    string [] files = Directory.GetFiles(Utility.Instance.getPkgRootPath() + "\\" + m_sd.getModel(), "package.lst", SearchOption.AllDirectories);
						if( files.Length == 1 ){
							pkg_lst = files[0];
						}
					}
					
					String oneH             = Utility.Instance.getOneH(pkg_lst);
					
					string uuid 			= m_sd.getUUID();
					string deviceID 		= m_sd.getDeviceId();
					
					
					m_errorNo = 0;
					m_web.MtxDlKeys(m_server, m_sd.getModel(), uuid, deviceID, oneH, ref m_errorNo);
				}
			}catch(Exception ex){
				Log.Instance().writeLog("error@ keyForFudDevice()::" + ex.ToString(), Log_Status.Fail);
				m_errorNo = -9999;
			}
		}


		/// <summary>
		/// Each of the first four secret-code boxes trims its text and moves focus to the next box
		/// at 4 characters. Five boxes of 4 make up the 20 characters that keyPage_getKeyBtn_Click
		/// requires.
		/// </summary>
		private void keyPage_textBoxSC1_TextChanged(object sender, EventArgs e)
		{
			keyPage_textBoxSC1.Text = keyPage_textBoxSC1.Text.Trim();
			if( keyPage_textBoxSC1.Text.Length >= 4){
				keyPage_textBoxSC2.Focus();
			}
		}

		private void keyPage_textBoxSC2_TextChanged(object sender, EventArgs e)
		{
			keyPage_textBoxSC2.Text = keyPage_textBoxSC2.Text.Trim();
			if( keyPage_textBoxSC2.Text.Length >= 4){
				keyPage_textBoxSC3.Focus();
			}
		}
		
		void keyPage_textBoxSC3_TextChanged(object sender, EventArgs e)
		{
			keyPage_textBoxSC3.Text = keyPage_textBoxSC3.Text.Trim();
			if( keyPage_textBoxSC3.Text.Length >= 4){
				keyPage_textBoxSC4.Focus();
			}
		}
		
		void keyPage_textBoxSC4_TextChanged(object sender, EventArgs e)
		{
			keyPage_textBoxSC4.Text = keyPage_textBoxSC4.Text.Trim();
			if( keyPage_textBoxSC4.Text.Length >= 4){
				keyPage_textBoxSC5.Focus();
			}
		}
		
		void keyPage_textBoxSC5_TextChanged(object sender, EventArgs e)
		{
			keyPage_textBoxSC5.Text = keyPage_textBoxSC5.Text.Trim();
		}
		
		
		/// <summary>
		/// Checks that the card still reports a model and device id, and that the joined code is 20
		/// alphanumeric characters. It then requests the key on a background thread that the UI
		/// thread joins.
		/// </summary>
		void keyPage_getKeyBtn_Click(object sender, EventArgs e)
		{
			if( m_sd.getModel().Length == 0 || m_sd.getDeviceId().Length == 0 ){
				MessageBox.Show("Unable to get model/device id from SD card/USB ! " + Environment.NewLine +
				               	"It seems SD card/USB is removed, " + Environment.NewLine + "please check it ! ", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			
			string sc 	= keyPage_textBoxSC1.Text.Trim() + keyPage_textBoxSC2.Text.Trim() + keyPage_textBoxSC3.Text.Trim() + keyPage_textBoxSC4.Text.Trim() + keyPage_textBoxSC5.Text.Trim();
			
			// Example: four boxes of "ABCD" plus "EFG" give 19 characters and the incomplete-code
			// dialog.
			if( sc.Length != 20 ){
				new MsgDialog("Warning", Tr.Instance.text("TR_ScIncomplete"), 0){
					Owner = this
				}.ShowDialog();
				
				return;
			}
			
			if(!Utility.Instance.isAlphaNumeric(sc) ){
				
				new MsgDialog("Warning", Tr.Instance.text("TR_SC_Incorrect"), 0){
					Owner = this
				}.ShowDialog();
				
				return;
			}
			
			this.Cursor 	= Cursors.WaitCursor;
			m_result 		= false;
			
			Thread th 		= new Thread(new ParameterizedThreadStart(getKeyThreadFunc));
			th.IsBackground = true;
			th.Start(sc);
			// The worker posts showGetKeyResult with BeginInvoke, which only queues the call. That
			// call runs on the UI thread after this handler returns, which is why this Join does
			// not deadlock, as a blocking Invoke would.
			th.Join();
			
			
			this.Cursor 	= Cursors.Default;
		}

		/// <summary>
		/// oneH is sent only for models named in the comma-separated oneHModels list that also have
		/// a package folder; otherwise it stays empty. The returned int decides the outcome in
		/// showGetKeyResult.
		/// </summary>
		void getKeyThreadFunc(object sc)
		{
			string oneH = "";
			string pkgRoot = Utility.Instance.getPkgRootPath() + "\\" + m_sd.getModel();
			// Contains on the split array is an exact, case-sensitive match per entry, so "M1"
			// does not match a list entry "M10".
			if( Utility.Instance.oneHModels().Split(',').Contains(m_sd.getModel()) && Directory.Exists(pkgRoot) ){
				oneH = Utility.Instance.getOneH(Utility.Instance.getFilePath(pkgRoot, "package.lst"));
			}
			
			int ret = m_web.getKey(m_server, m_sd.getModel(), m_sd.getDeviceId(), (string)sc, oneH, ref m_errorNo);
			
			Action action = () => {
				showGetKeyResult(ret);
			};
			this.BeginInvoke(action);
		}
		
		// A key (in the key folder, Web.getKeyFile) goes on to the copy; a refusal is shown and the page stays.
		private void showGetKeyResult(int ret)
		{
			if( ret > 0 ){
				tabControl1.SelectedIndex = copyMapToSD() ? (int)Page.COPYPAGE : (int)Page.FAILED_PAGE;
			}else{
				// A negative m_errorNo is reported as a network error; anything else is shown as a
				// wrong secret code.
				new MsgDialog("Warning", Tr.Instance.text(m_errorNo < 0 ? "TR_NetworkError" : "TR_SC_Incorrect"), MsgType.WARNING){
					Owner = this
				}.ShowDialog();
			}
		}
		
		void keyPage_buySCIDBtn_Click(object sender, EventArgs e)
		{
			buyOnline(m_server, m_sd.getModel(), m_sd.getDeviceId(), m_web.getMapVersion(), m_web.getModelPrice());
		}
		
		void copyPage_updateFinishBtn_Click(object sender, EventArgs e)
		{
			Close();
		}
		
		void button_failedPage_close_Click(object sender, EventArgs e)
		{
			Close();
		}
		
		/// <summary>
		/// Going back to the welcome page restarts the flow from the start.
		/// </summary>
		void button_failedPage_tryAgain_Click(object sender, EventArgs e)
		{
			tabControl1.SelectedIndex = (int)Page.WELCOMEPAGE;
		}
		
		// The card that the SD page names is the one m_sd reads; Start follows the card in and out.
		void timer_sd_detect_Tick(object sender, EventArgs e)
		{
			string drive = FlashPage_SDSelect.Text.Trim();
			bool present = drive.Length > 0 && Directory.Exists(drive);
			m_sd.setDrive(present ? drive : "");
			FlashPage_SDSelectStart.Enabled = present;
			// Losing the drive disables Next, but this tick never enables Next again.
			if( !present ){
				FlashPage_Next.Enabled = false;
			}
		}
		
		/// <summary>
		/// The selected index picks a dictionary by position, so the combo's item order must match
		/// this array. It is saved as the LANG cookie before the welcome page is redrawn.
		/// </summary>
		void comboBox_lang_SelectedIndexChanged(object sender, EventArgs e)
		{
			string[] dicts = { "english.dict", "persian.dict", "taiwan.dict" };
			Tr.Instance.setLang(dicts[comboBox_lang.SelectedIndex]);
			Utility.Instance.setCookie("LANG", comboBox_lang.SelectedIndex.ToString());
			updateUI_Welcome();
		}
		
		/// <summary>
		/// The chosen folder is copied into the drive box only when the dialog returns OK.
		/// </summary>
		void Flash2_button_browse_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog fileDialog = new FolderBrowserDialog();
			if( fileDialog.ShowDialog() == DialogResult.OK ){
				Flash2Page_SDSelect.Text = fileDialog.SelectedPath;
			}
		}
		
		/// <summary>
		/// Validates the typed device id and loads the drive, model and id into m_sd. It then
		/// starts dlMapThreadFunc on a new thread and returns without waiting. The thread is not
		/// marked background, so it keeps the process running until it finishes.
		/// </summary>
		void Flash2_button_next_Click(object sender, EventArgs e)
		{
			string deviceId = Flash2Page_deviceId.Text.Trim();
			if( !Utility.Instance.checkDeviceIdFormat(deviceId) ){
				new MsgDialog("Warning", "Incorrect device id: " + deviceId, MsgType.WARNING){
					Owner = this
				}.ShowDialog();
				return;
			}
			
			m_sd.setDrive(Flash2Page_SDSelect.Text.Trim());
			m_sd.setModel(Flash2Page_comboBox_model.Text);
			m_sd.setDeviceId(deviceId);
			
			new Thread(dlMapThreadFunc).Start();
		}
		
		void Flash2_button_help_Click(object sender, EventArgs e)
		{
			openInBrowser(Utility.Instance.getVideoLink());
		}
		
		/// <summary>
		/// The link text is prefixed with mailto: and handed to openInBrowser like any other
		/// address.
		/// </summary>
		void welcomePage_FaeMailLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			openInBrowser("mailto:" + welcomePage_FaeMailLink.Text);
		}
		
		// opens the address in the default browser, as BuyOnlineForm opens its page
		private void openInBrowser(string url)
		{
			// The address is passed as the argument to the executable that GetDefaultBrowserPath
			// returns. A launch failure is shown to the user and goes no further.
			try{
				System.Diagnostics.Process.Start(Utility.Instance.GetDefaultBrowserPath(), url);
			}catch(Exception ex){
				MessageBox.Show("Unable to open " + url + Environment.NewLine + ex.Message);
			}
		}
	}
}
