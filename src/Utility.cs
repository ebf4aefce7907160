/*
 * Gathers helpers for the map-update tool behind one lazily created shared instance. Most getters
 * open an INI file in the Config folder beside the executable on every call and return a trimmed
 * value, and a few supply built-in defaults. Other methods parse server key replies and package
 * lists, rewrite key files, probe removable drives, build MD5-based digests and seeds from a
 * device id, and find the default browser through the registry. GetMapDigest calls getSeed for
 * some ids, every hash goes through GetDigest into CreateMD5, and Tr's dictionary file name picks
 * between localized config keys.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.IO;
using Microsoft.Win32;

namespace IxlaDex
{
    public class Utility
    {
        /// <summary>
        /// The instance is created on first access, and the mutex guards only the construction
        /// step.
        /// </summary>
        public static Utility Instance
        {
            get
            {
                if (m_singletonUtility == null)
                {
                    Utility.ms_threadMutex.WaitOne();
                    m_singletonUtility = new Utility();
                    Utility.ms_threadMutex.ReleaseMutex();
                }
                return m_singletonUtility;
            }
        }

        /// <summary>
        /// File name of the cookie INI in the startup folder; setCookie and getCookie both use it.
        /// </summary>
        private string m_cookie = ".mycookie";

        private Utility()
        {
        }


        /// <summary>
        /// Accepts a 12-character id whose last character is a check letter. The bytes of the first
        /// 11 characters are summed, reduced mod 26 and offset by 65, so the check is always an
        /// ASCII capital. Example: a sum of 700 gives 700 % 26 = 24, and 24 plus 65 is 89, which is
        /// 'Y'.
        /// </summary>
        public bool checkDeviceIdFormat(string did)
        {
            byte[] ascii = System.Text.Encoding.Default.GetBytes(did);

            int cks = 0;

            if (did.Length != 12)
            {
                return false;
            }

            for (int i = 0 ; i < 11 ; i++)
            {
                cks += ascii[i];
            }
            cks = (cks % 26) + 65;

            if (ascii[11] != cks)
            {
                return false;
            }
            else
            {
                return true ;
            }
        }



        /// <summary>
        /// Reads a server reply line by line, splitting on angle brackets, '=' and quotes with
        /// empty pieces dropped. The tag and its first attribute name therefore come out together
        /// as the first piece, and the values follow. A success line is skipped. A failure line
        /// stores its code from the third piece, is logged, and stops the scan. Each license line
        /// sets the result to 1 and adds "first value+second value" to the key text. The result
        /// stays -9999 when neither kind of line appears.
        /// </summary>
        public int parseKey(string xml_file , string key_file)
        {
            int ret = -9999;
            StreamReader readFile = new StreamReader(xml_file);
            String map_code = "";
            while (!readFile.EndOfStream)
            {
                string line = readFile.ReadLine();
                char[] delimiterChars = { '<' ,'>' , '=' , '"'};
                string[] element = line.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                if (element.Length > 2)
                {
                    if (element[0].Equals("ret_code ret_message"))
                    {
                        if (element[1].Equals("successful"))
                        {
                            continue;
                        }
                        else
                        {
                            ret = Convert.ToInt32(element[2]);
                            Log.Instance().writeLog("Get key error=>"+line, Log_Status.Fail);
                            break;
                        }
                    }
                    else if (element[0].Equals("license_key map_code"))
                    {
                        ret = 1;
                        map_code = map_code + element[1] + "+" + element[2] + Environment.NewLine;
                    }
                    else if (element[0].Equals("device_id"))
                    {
                        string mail = element[1];
                    }

                }
            }
            // The key file is written only for a positive result, so an error code or an empty
            // reply leaves any existing key file untouched.
            if (ret > 0)
            {
                StreamWriter writeXML = new StreamWriter(key_file);
                writeXML.WriteLine(map_code);
                writeXML.Close();
            }
            readFile.Close();

            return ret;
        }


        /// <summary>
        /// Falls back to a built-in address when System.ini has no SERVER master_server value.
        /// getSlaveServer does the same with backup_server.
        /// </summary>
        public string getMasterServer()
        {
            IniFile objINIFile = new IniFile(Application.StartupPath + "\\Config\\System.ini");
            string server = objINIFile.IniReadValue("SERVER", "master_server").Trim();
            if (server.Length == 0)
            {
                server = "https://www.mapupdate.example";
            }
            return server;
        }

        public string getSlaveServer()
        {
            IniFile objINIFile = new IniFile(Application.StartupPath + "\\Config\\System.ini");
            string server = objINIFile.IniReadValue("SERVER", "backup_server").Trim();
            if (server.Length == 0)
            {
                server = "http://www.mapupdate.example";
            }
            return server;
        }

        public string getPkgServer(string server)
        {
            return "http://maptool.mapupdate.example/packagelst";
        }


        /// <summary>
        /// Appends SYSTEM tool_location from Config.ini to a fixed base address and also stores the
        /// result in Auto_Update.ini as SYSTEM tool_server. When tool_location is empty, it logs
        /// and shows a message but still returns and stores the bare base address.
        /// </summary>
        public string getToolServer(string server)
        {
            string toolSvr = "http://maptool.mapupdate.example/fixture/";

            IniFile objINIFile = new IniFile(Application.StartupPath + "\\Config\\Config.ini");
            string toolLocSvr = objINIFile.IniReadValue("SYSTEM", "tool_location").Trim();
            toolSvr += toolLocSvr;
            if (toolLocSvr.Length == 0)
            {
                Log.Instance().writeLog("Lack of SYSTEM:tool_location on Config.ini", Log_Status.Fail);
                MessageBox.Show("Lack of SYSTEM:tool_location on Config.ini"); 
            }

            IniFile objUpdateFile = new IniFile(Application.StartupPath + "\\Config\\Auto_Update.ini");

            objUpdateFile.IniWriteValue("SYSTEM", "tool_server", toolSvr);

            return toolSvr;
        }


        /// <summary>
        /// Picks the _C key only when Tr's current dictionary file is taiwan.dict, and the _E key
        /// otherwise. getVideoLink follows the same rule.
        /// </summary>
        public string getBuyOnlineUserManul()
        {
            IniFile objINIFile = new IniFile(Application.StartupPath + "\\Config\\Config.ini");
            if (Tr.Instance.getLang().Equals("taiwan.dict"))
            {
                return objINIFile.IniReadValue("SYSTEM", "buy_online_manual_C").Trim();
            }
            else
            {
                return objINIFile.IniReadValue("SYSTEM", "buy_online_manual_E").Trim();
            }
        }

        public string getVideoLink()
        {
            IniFile objINIFile = new IniFile(Application.StartupPath + "\\Config\\Config.ini");
            if (Tr.Instance.getLang().Equals("taiwan.dict"))
            {
                return objINIFile.IniReadValue("SYSTEM", "video_C").Trim();
            }
            else
            {
                return objINIFile.IniReadValue("SYSTEM", "video_E").Trim();
            }
        }

        public string getPkgRootPath()
        {
            IniFile objINIFile = new IniFile(Application.StartupPath + "\\Config\\System.ini");
            return objINIFile.IniReadValue("PACKAGE", "root").Trim();
        }

        /// <summary>
        /// A configured backup folder gets a trailing backslash so callers can append file names.
        /// Without one, a fixed folder on C: is used.
        /// </summary>
        public string getBackupSdPath()
        {
            IniFile objINIFile = new IniFile(Application.StartupPath + "\\Config\\Config.ini");
            string backup_path = objINIFile.IniReadValue("WINCE_SD", "backup_sd").Trim();
            if (backup_path.Length > 0)
            {
                backup_path = backup_path  +"\\";
            }
            else
            {
                backup_path = "c:\\sd_backup\\";
            }
            return backup_path;
        }

        public string getUserDrive()
        {
            IniFile objINIFile = new IniFile(Application.StartupPath + "\\Config\\User.ini");
            return objINIFile.IniReadValue("REMOVABLE", "drive").Trim();
        }

        public void setUserDrive(string drive)
        {
            IniFile objINIFile = new IniFile(Application.StartupPath + "\\Config\\User.ini");
            objINIFile.IniWriteValue("REMOVABLE", "drive" , drive);
        }

        public string getToolName()
        {
            IniFile objINIFile = new IniFile(Application.StartupPath + "\\Config\\Config.ini");
            return objINIFile.IniReadValue("SYSTEM", "app_name").Trim();
        }

        public string getToolExtName()
        {
            IniFile objINIFile = new IniFile(Application.StartupPath + "\\Config\\Config.ini");
            return objINIFile.IniReadValue("SYSTEM", "extra_label").Trim();
        }

        public string getToolVersion()
        {
            IniFile objINIFile = new IniFile(Application.StartupPath + "\\Config\\System.ini");
            return objINIFile.IniReadValue("INFO", "tool_version").Trim();
        }

        public string getToolCheckVersion()
        {
            IniFile objINIFile = new IniFile(Application.StartupPath + "\\Config\\System.ini");
            return objINIFile.IniReadValue("TOOL", "check_version").Trim();
        }

        public string getSysAlwaysRar()
        {
            IniFile objINIFile = new IniFile(Application.StartupPath + "\\Config\\Config.ini");
            return objINIFile.IniReadValue("SYSTEM", "always_rar").Trim();
        }

        public string getResumeDownload()
        {
            IniFile objINIFile = new IniFile(Application.StartupPath + "\\Config\\Config.ini");
            return objINIFile.IniReadValue("SYSTEM", "resume_download").Trim();
        }

        public string getToolType()
        {
            IniFile objINIFile = new IniFile(Application.StartupPath + "\\Config\\Config.ini");
            return objINIFile.IniReadValue("SYSTEM", "tool_type").Trim();
        }

        public string[] getToolTypeModels()
        {
            IniFile objINIFile = new IniFile(Application.StartupPath + "\\Config\\Config.ini");
            // A missing key yields an array holding one empty string, not an empty array, because
            // splitting "" returns one element.
            return objINIFile.IniReadValue("ANDROID_2STEP", "models").Trim().Split(new char[] { ',' });
        }


        public string oneHModels()
        {
            IniFile objINIFile = new IniFile(Application.StartupPath + "\\Config\\Config.ini");
            return objINIFile.IniReadValue("WARRANTY", "one_h_models").Trim();
        }

        public string getFreeUpdateModels()
        {
            IniFile objINIFile = new IniFile(Application.StartupPath + "\\Config\\Config.ini");
            return objINIFile.IniReadValue("WARRANTY", "free_update_models").Trim();
        }

        public string getRestoreFolders()
        {
            IniFile objINIFile = new IniFile(Application.StartupPath + "\\Config\\Config.ini");
            return objINIFile.IniReadValue("WINCE_SD", "restore_folders").Trim();
        }

        /// <summary>
        /// Only the exact text "1" counts as enabled; any other value, including empty, returns
        /// false. getAllowNoKeyFile applies the same rule.
        /// </summary>
        public bool getFullSdBackup()
        {
            IniFile objINIFile = new IniFile(Application.StartupPath + "\\Config\\Config.ini");
            string full = objINIFile.IniReadValue("WINCE_SD", "full_sd_backup").Trim();
            if (full.Equals("1"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        public bool getAllowNoKeyFile()
        {
            IniFile objINIFile = new IniFile(Application.StartupPath + "\\Config\\Config.ini");
            string allow_no_key = objINIFile.IniReadValue("SYSTEM", "allow_no_key").Trim();
            
            if (allow_no_key.Equals("1"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }



        public bool isRemovable(string path)
        {
            // Only drives that DriveInfo reports as Removable return true; fixed, network and
            // optical drives return false.
            DriveInfo drive = new DriveInfo(path);
            if (drive.DriveType == DriveType.Removable)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Probes writability by creating and then deleting a small file in the drive's root. Any
        /// exception during the probe reports the drive as read-only, so a missing drive or denied
        /// access also returns true.
        /// </summary>
        public bool removableIsReadOnly(string drive)
        {
            bool lock_switch = false ;

            try
            {
                FileStream fs = new FileStream(drive + "\\aa.txt", FileMode.Create, FileAccess.Write);
                fs.Close();
                System.Threading.Thread.Sleep(15);
                if (File.Exists(drive + "\\aa.txt"))
                {
                    File.Delete(drive + "\\aa.txt");
                }
                lock_switch = false;
            }
            catch (IOException)
            {
                int iLastError = Marshal.GetLastWin32Error();

                if (iLastError == 19)
                {
                    
                    lock_switch = true;
                }
                lock_switch = true;
            }
            catch (Exception ex)
            {
                lock_switch = true;
            }

            return lock_switch;
        }

        /// <summary>
        /// Keeps the text before the first colon and adds ":\". For example, "E:\maps\x" gives
        /// "E:\", and a path without a colon returns the whole string followed by ":\".
        /// </summary>
        public string getDriveName(string dirPath)
        {
            string[] info = dirPath.Split(new char[] { ':' });
            return info[0] + ":\\";
        }

        /// <summary>
        /// The pattern admits only hexadecimal digits in either case, at least one of them, so
        /// letters past F and the empty string fail.
        /// </summary>
        public bool isAlphaNumeric(string str)
        {
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("^[A-Fa-f0-9]+$");
            if (!regex.IsMatch(str))
            {
                return false;
            }
            return true;
        }


        public bool checkMailFormat(string mail)
        {
            // The local part is either dot-joined runs free of brackets, quotes, separators,
            // spaces and '@', or a quoted string. The domain is a bracketed dotted quad, or
            // letter, digit and hyphen labels ending in a label of two or more letters.
            string strRegex = @"^(([^<>()[\]\\.,;:\s@\""]+"
             + @"(\.[^<>()[\]\\.,;:\s@\""]+)*)|(\"".+\""))@"
             + @"((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\])|(([a-zA-Z\-0-9]+\.)+"
             + @"[a-zA-Z]{2,}))$";
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex(strRegex);
            return re.IsMatch(mail);
        }

        /// <summary>
        /// Compares a package list with a key file. The list's first line is kept whole as a
        /// header, and later lines contribute the text before their first '+'; key lines contribute
        /// the same field. Returns true only if every non-header name appears among the key names,
        /// so a list with no entries after its header yields false. A read failure shows a message
        /// and the check continues with whatever was collected.
        /// </summary>
        public bool checkKeyValid(string keyFile , string packageLst)
        {
            bool mapInKey = false ;
            List<string> mapInPkg = new List<string>();
            
            int lineNo = 0;
            try
            {
                StreamReader readFile = new StreamReader(packageLst);
                lineNo = 0;
                while (!readFile.EndOfStream)
                {
                    string line = readFile.ReadLine();
                    if (lineNo++ == 0)
                    {
                        mapInPkg.Add(line);
                    }
                    else
                    {
                        string[] element = line.Split(new char[] { '+' });
                        if (element.Length > 1)
                        {
                            mapInPkg.Add(element[0]);
                        }
                    }
                }
                readFile.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show("checkKeyValid(1)" + ex.Message);
            }

            // map name in key file
            List<string> mapInKeyFile = new List<string>();
            try
            {
                StreamReader readKeyFile = new StreamReader(keyFile);
                while (!readKeyFile.EndOfStream)
                {
                    string[] element = readKeyFile.ReadLine().Split(new char[] { '+' });
                    if (element.Length > 1)
                    {
                        mapInKeyFile.Add(element[0]);
                    }
                }
                readKeyFile.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show("checkKeyValid(2)" + ex.Message);
            }

            lineNo = 0;
            foreach (string pkg in mapInPkg)
            {
                // The header entry is skipped, and the first package name missing from the key
                // ends the scan with false.
                if (lineNo++ != 0)
                {
                    mapInKey = false;                 
                    foreach (string key in mapInKeyFile)
                    {
                        if (pkg.Equals(key))
                        {
                            mapInKey = true;
                            break;
                        }
                    }

                    if (mapInKey == false)
                    {
                        break;
                    }
                }
            }

            return mapInKey;
        }


        /// <summary>
        /// Returns the file's text with every line, the last included, ending in a line break. On
        /// any failure it returns whatever was read before it, possibly nothing.
        /// </summary>
        public string getFileContent(string packageLst)
        {
            string desc = "";

            try
            {
                StreamReader readLstFile = new StreamReader(packageLst);
                while (!readLstFile.EndOfStream)
                {
                    desc = desc + readLstFile.ReadLine() + Environment.NewLine;
                }
                readLstFile.Close();
            }
            catch (Exception)
            { }

            return desc;
        }

        /// <summary>
        /// Filters a key file in place against a package list. Both files are read completely
        /// first, because the key file is then opened with truncation and rewritten from the saved
        /// lines. A line whose first '@' is not at its start is kept only if it splits on '+' into
        /// exactly two parts and some package line starts with the first part; all other lines are
        /// copied unchanged. Returns false when reading the key file or the rewrite fails. If the
        /// package list cannot be read, every such '@' line is dropped.
        /// </summary>
        public bool reduceKeyTo1H(string keyFile, string packageLst)
        {
            bool rtn = true;

            List<string> mapInPkg = new List<string>();
            try
            {
                StreamReader readLstFile = new StreamReader(packageLst);
                string line;
                while (!readLstFile.EndOfStream)
                {
                    line = readLstFile.ReadLine();
                    mapInPkg.Add(line);
                }
                readLstFile.Close();
            }
            catch (Exception )
            { }


            List<string> mapInKey = new List<string>();
            try
            {
                StreamReader readKeyFile = new StreamReader(keyFile);
                while (!readKeyFile.EndOfStream)
                {
                    string line = readKeyFile.ReadLine();
                    mapInKey.Add(line);
                }
                readKeyFile.Close();
            }
            catch (Exception)
            {
                rtn = false;
            }

            try
            {

                FileStream fs = new FileStream(keyFile, FileMode.Truncate, FileAccess.Write);
                // Kept lines are written back as ASCII, whatever encoding the file had when it was
                // read.
                StreamWriter writeKeyFile = new StreamWriter(fs, Encoding.ASCII);
                string[] element;
                bool keyFileInMap;
                foreach (string mapKey in mapInKey)
                {
                    if (mapKey.IndexOf('@') > 0)
                    {
                        element = mapKey.Split(new char[] { '+' });
                        keyFileInMap = false;
                        if (element.Length == 2)
                        {
                            foreach (string pkg in mapInPkg)
                            {
                                if (pkg.StartsWith(element[0]))
                                {
                                    keyFileInMap = true;
                                    break;
                                }
                            }
                        }
                        if (keyFileInMap)
                        {
                            writeKeyFile.WriteLine(mapKey);
                        }
                    }
                    else
                    {
                        writeKeyFile.WriteLine(mapKey);
                    }
                }
                writeKeyFile.Close();
                fs.Close();
            }
            catch (Exception)
            {
                rtn = false;
            }

            return rtn;
        }


        /// <summary>
        /// Maps a model name onto its standard model. Each name in STANDARD_MODEL models is checked
        /// against its own comma list under REPLACE_MODEL, and the first list holding the name,
        /// after trimming, decides. Example: with models "M1,M2" and M2 listing "R7, R8", input
        /// "R8" returns "M2". An unmatched name is returned unchanged.
        /// </summary>
        public string getReplaceModel(string original)
        {
            string real_model = original;

            char[] delimiterChars = { ',' };
            IniFile objINIFile = new IniFile(Application.StartupPath + "\\Config\\Config.ini");
            string standard_models = objINIFile.IniReadValue("STANDARD_MODEL", "models").Trim();
            string[] models = standard_models.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < models.Length; i++)
            {
                string[] rpl_models = objINIFile.IniReadValue("REPLACE_MODEL", models[i]).Trim().Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                bool found = false;
                for (int j = 0; j < rpl_models.Length; j++)
                {
                    if (rpl_models[j].Trim().Equals(original))
                    {
                        real_model = models[i];
                        found = true;
                        break;
                    }
                }
                if (found)
                {
                    break;
                }
            }

            return real_model;
        }

        /// <summary>
        /// Reads only the first line of each file. Returns true only when both reads succeed and
        /// the two lines are equal, so a read failure or an empty SD-side file returns false.
        /// </summary>
        public bool isMapOutOfDate(string sdPkg, string webPkg)
        {
            string pkgVersionOnSd = "";
            string pkgVersionOnWeb = "";

            StreamReader readPkgFileOnSd =null;
            try
            {
                readPkgFileOnSd = new StreamReader(sdPkg);
                pkgVersionOnSd = readPkgFileOnSd.ReadLine();
                readPkgFileOnSd.Close();

                StreamReader readPkgFileOnWeb = new StreamReader(webPkg);
                pkgVersionOnWeb = readPkgFileOnWeb.ReadLine();
                readPkgFileOnWeb.Close();
            }
            catch (Exception )
            {
                return false;
            }
            return pkgVersionOnSd != null && pkgVersionOnSd.Equals(pkgVersionOnWeb);
        }

 
        /// <summary>
        /// Builds a seed from a device id. The id's character codes are summed and reduced to
        /// rand_num in the range 3 to 9. For ids longer than 7 characters, type "9", "A" or "B"
        /// picks four characters at fixed positions as seed_ck; other types or shorter ids leave it
        /// empty. The seed is seed_ck followed by the first rand_num*2 hex characters of the MD5 of
        /// the id, rand_num and seed_ck. Example: a sum of 700 gives 700 % 7 + 3 = 3, so six hex
        /// characters follow.
        /// </summary>
        public  string getSeed(string device_id, string type)
        {
            string seed = "";

            char[] charId = device_id.ToCharArray();

            int rand_num = 0;
            for (int i = 0; i < device_id.Length; i++)
            {
                rand_num = rand_num + charId[i];
            }

            rand_num = (rand_num % 7) + 3;

            string seed_ck = "";
            string tmpstr = "";

            if (device_id.Length > 7)
            {
                if (type.Equals("9"))
                {
                    seed_ck = charId[1].ToString() + charId[3].ToString() + charId[5].ToString() + charId[7].ToString();
                }
                else if (type.Equals("A"))
                {
                    seed_ck = charId[2].ToString() + charId[4].ToString() + charId[6].ToString() + charId[8].ToString();
                }
                else if (type.Equals("B"))
                {
                    seed_ck = charId[1].ToString() + charId[4].ToString() + charId[5].ToString() + charId[8].ToString();
                }
            }

            tmpstr = device_id + rand_num.ToString() + seed_ck;
            try
            {
                string digest = GetDigest(tmpstr);
                char[] charList = digest.ToCharArray();
                string rand = "";

                // rand_num is at most 9, so at most 18 of the digest's 32 hex characters are
                // taken.
                for (int i = 0; i < (rand_num * 2); i++)
                {
                    rand = rand + charList[i].ToString();
                }
                seed = seed_ck + rand;
            }
            catch (Exception )
            { }
            return seed;
        }


        /// <summary>
        /// Chooses a star string from the id's tenth character: fixed words for 6, 7 and 8, a
        /// getSeed result for 9, A and B, and a default word otherwise. The digest is the MD5 of
        /// map code, id and star, hashed again with the id appended, then cut to 16 hex characters.
        /// An id too short to have a tenth character makes the lookup throw; the message is shown
        /// and an empty string is returned.
        /// </summary>
        public string GetMapDigest(string map_code, string device_id)
        {
            string digest = "";
            try
            {
                string star = null;
                string starLevel = device_id.Substring(9, 1);
                if (starLevel.CompareTo("6") == 0)
                {
                    star = "SIX_STAR";
                } else if (starLevel.CompareTo("7") == 0)
                {
                    star = "SEVEN_STAR";
                } else if (starLevel.CompareTo("8") == 0)
                {
                    star = "EIGHT_STAR";
                } else if (starLevel.CompareTo("9") == 0)
                {
                    star = getSeed(device_id , "9");
                } else if (starLevel.CompareTo("A") == 0)
                {
                    star = getSeed(device_id, "A");
                }
                else if (starLevel.CompareTo("B") == 0)
                {
                    star = getSeed(device_id, "B");
                }
                else
                {
                    star = "LITTLE_STAR";
                }
 
                string digestTmpString = "";

                digestTmpString = map_code + device_id + star;
                digest = GetDigest(digestTmpString);
                digestTmpString = digest + device_id;
                digest = GetDigest(digestTmpString);
                return digest.Substring(0, 16);
            }
            catch (Exception ex)
            {
                MessageBox.Show("GetMapDigest()" + ex.Message); 
            }

            return digest;
        }


        /// <summary>
        /// Returns the first 16 hex characters of the MD5 of the input, "1013" and the input again.
        /// For example, "ab" is hashed as "ab1013ab".
        /// </summary>
        public string checkSum1013(string sc)
        {
            string digest = "";
            try
            {
                string digestTmpString = "";

                digestTmpString = sc + "1013" + sc;
                digest = GetDigest(digestTmpString);
            }
            catch (Exception ex)
            {
                MessageBox.Show("GetMapDigest()" + ex.Message);
            }

            return digest.Substring(0, 16);
        }


        /// <summary>
        /// Returns the full 32-character lowercase hex MD5 of the text.
        /// </summary>
        public string md5(string sc)
        {
            string digest = "";
            try
            {
                digest = GetDigest(sc);
            }
            catch (Exception ex)
            {
                MessageBox.Show("GetMapDigest()" + ex.Message);
            }

            return digest.Substring(0, 32);
        }



        // Hash an input string and return the hash as
        // a 32 character hexadecimal string. 
        private static string GetDigest(string input)
        {
            return CreateMD5(input);
        }

        /// <summary>
        /// Text is encoded as ASCII before hashing, so characters outside ASCII hash as '?'. The
        /// "x2" format gives two lowercase hex digits per byte, 32 in total for the 16-byte hash.
        /// </summary>
        private static string CreateMD5(string input)
        {
            // Use input string to calculate MD5 hash
            System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
            byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
            byte[] hashBytes = md5.ComputeHash(inputBytes);

            // Convert the byte array to hexadecimal string
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < hashBytes.Length; i++)
            {
                sb.Append(hashBytes[i].ToString("x2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Searches root and all its subfolders. A path is returned only when exactly one file
        /// matches; no match or several matches give an empty string.
        /// </summary>
        public string getFilePath(string root, string fileName)
        {
            string filePath = "";
            string[] files = Directory.GetFiles(root, fileName, SearchOption.AllDirectories);
            if (files.Length == 1)
            {
                filePath = files[0];
            }

            return filePath;
        }


        /// <summary>
        /// Skips the package list's first line and joins the text before the first '+' of each
        /// later line, each followed by a comma. Example: lines "hdr", "A+1", "B+2" give "A,B,". A
        /// failure returns what was joined so far.
        /// </summary>
        public string getOneH(string packageLst)
        {
            string oneH = "";
            try
            {
                StreamReader readLstFile = new StreamReader(packageLst);
                string line = readLstFile.ReadLine();
                while (!readLstFile.EndOfStream)
                {
                    line = readLstFile.ReadLine();
                    string[] element = line.Split(new char[] { '+' });
                    if (element.Length > 1)
                    {
                        if (oneH.Length == 0)
                        {
                            oneH =  element[0] + ",";
                        }
                        else
                        {
                            oneH = oneH + element[0] + ",";
                        }
                    }
                }
                readLstFile.Close();
            }
            catch (Exception)
            { }

            return oneH;
        }



        /// <summary>
        /// Cookies are plain keys in the COOKIE section of that file in the startup folder, so they
        /// persist across runs.
        /// </summary>
        public void setCookie(string name, string value)
        {
            IniFile objCookieFile = new IniFile(Application.StartupPath + "\\" + m_cookie);
            objCookieFile.IniWriteValue("COOKIE", name, value);
        }

        public string getCookie( string name)
        {
            IniFile objCookieFile = new IniFile(Application.StartupPath + "\\" + m_cookie);
            return objCookieFile.IniReadValue("COOKIE", name);
        }


        private bool m_alignTextRight = false ;

        public void setAlignTextRight(bool right)
        {
            m_alignTextRight = right;
        }

        public bool alignTextRight()
        {
            return m_alignTextRight;
        }

        /// <summary>
        /// Returns the text between the first two double quotes. For example, a command of
        /// "C:\b.exe" -- "%1" gives C:\b.exe. A value without quotes throws, and
        /// GetDefaultBrowserPath turns that into an empty result.
        /// </summary>
        private string CleanifyBrowserPath(string p)
        {
            string[] urlArray = p.Split(new char[] { '"' });
            return urlArray[1];
        }

        public string GetDefaultBrowserPath()
        {
            // $BROWSER$ is a placeholder that is later replaced by the user's ProgId.
            string urlAssociation = @"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\http";
            string browserPathKey = @"$BROWSER$\shell\open\command";

            RegistryKey userChoiceKey = null;
            RegistryKey browserKey = null;

            try
            {
                //No matter what, we must get the name of the default HTTP browser from: HKEY_CURRENT_USER\Software\Microsoft\Windows\Shell\Associations\UrlAssociations\http\UserChoice
                userChoiceKey = Registry.CurrentUser.OpenSubKey(urlAssociation + @"\UserChoice", false);

                //If the key is not present locate it under: HKEY_CLASSES_ROOT\HTTP\shell\open\command
                if (userChoiceKey == null)
                {
                    RegistryKey browserKeyPath = Registry.ClassesRoot.OpenSubKey(@"HTTP\shell\open\command", false);

                    //If the key is not present locate it under: HKEY_CURRENT_USER\Software\Microsoft\Windows\Shell\Associations\UrlAssociations\http
                    if (browserKeyPath == null)
                    {
                        browserKeyPath = Registry.CurrentUser.OpenSubKey(urlAssociation, false);
                    }

                    // Trim parameters.
                    string browserPath = CleanifyBrowserPath(browserKeyPath.GetValue(null) as string);

                    browserKeyPath.Close();

                    // Return the path.
                    return browserPath;
                }
                else
                {
                    // The ProgId names the handler class whose shell\open\command key under
                    // HKEY_CLASSES_ROOT holds the launch command.
                    string progId = (userChoiceKey.GetValue("ProgId").ToString());
                    //Closing the UserChoice Key
                    userChoiceKey.Close();

                    string concreteBrowserKey = browserPathKey.Replace("$BROWSER$", progId);
                    // Retrieve default browser path for the user.
                    browserKey = Registry.ClassesRoot.OpenSubKey(concreteBrowserKey, false);
                    // Trim parameters.
                    string path = CleanifyBrowserPath(browserKey.GetValue(null) as string);
                    browserKey.Close();
                    // Return the path.
                    return path;
                }
            }
            catch (Exception )
            {
                // Any missing key or value, or an unquoted command, lands here and yields an empty
                // path.
                return "";
            }
        }


        /// <summary>
        /// Turns a two-part version into a year and quarter. Characters 3 and 4 of the second part,
        /// plus 8, give the year after "20", and character 5 gives the quarter. Example: "1.001231"
        /// gives 12 + 8 = 20 and quarter 3, so "2020Q3". Versions with any other number of dots are
        /// returned unchanged.
        /// </summary>
        public string Version2YearQuarter(string version)
        {
            string Release = version;

            string[] month = version.Split(new char[] { '.' });
            if (2 == month.Length)
            {
                string m = month[1].Substring(2, 2);
                string q = month[1].Substring(4, 1);
                Release = "20" + (int.Parse(m) + 8).ToString() + "Q" + q;
            }
            return Release;
        }

        private static volatile Utility m_singletonUtility = null;
        private static System.Threading.Mutex ms_threadMutex = new System.Threading.Mutex();
    }
}
