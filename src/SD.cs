using System;
using System.IO;

namespace IxlaDex
{
    // The SD card or USB drive of the navigation device, as the wizard reads it.
    internal class SD
    {
        public const string TAG_FILE = "papaya4.tag";       // an empty card made an update tool
        public const string PINFO_FILE = "pinfo.txt";       // device info: model, device_id, uuid, fud
        public const string PACKAGE_FILE = "package.lst";   // the map packages on the device
        public const string POLNAV_HEADER = "Polnav_gis";   // removable card: the device's own map folder
        private static readonly string[] DEVICE_INFO_FOLDERS = { "carpc", "carinfo", POLNAV_HEADER };

        private string m_drive = "";
        private bool m_removable = false;
        private string m_model = "";
        private string m_deviceId = "";
        private string m_uuid = "";
        private string m_fud = "";
        private MAP_STATUS m_mapState = MAP_STATUS.EMPTY;
        private string m_backupPath = "";

        public void setDrive(string drive)
        {
            if (drive.Length > 0 && !drive.EndsWith("\\") && !drive.EndsWith("/"))
            {
                drive += "\\";
            }
            if (!drive.Equals(m_drive))
            {
                m_drive = drive;
                reset();
            }
        }

        public string getDrive()
        {
            return m_drive;
        }

        public void setRemovable(bool removable)
        {
            m_removable = removable;
        }

        public bool isRemovable()
        {
            return m_removable;
        }

        // forgets what was read from the card, not which card
        public void reset()
        {
            m_model = "";
            m_deviceId = "";
            m_uuid = "";
            m_fud = "";
            m_mapState = MAP_STATUS.EMPTY;
            m_backupPath = "";
        }

        private void readDeviceInfo()
        {
            string file = pinfoPath();
            if (m_model.Length > 0 || !File.Exists(file))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(file))
            {
                string[] kv = line.Split(new char[] { '=' }, 2);
                if (kv.Length < 2)
                {
                    continue;
                }
                string value = kv[1].Trim();
                switch (kv[0].Trim().ToLower())
                {
                    case "model": m_model = Utility.Instance.getReplaceModel(value); break;
                    case "device_id": m_deviceId = value; break;
                    case "uuid": m_uuid = value; break;
                    case "fud": m_fud = value; break;
                }
            }
        }

        public string getModel()
        {
            readDeviceInfo();
            return m_model;
        }

        public void setModel(string model)
        {
            m_model = model;
        }

        public string getDeviceId()
        {
            readDeviceInfo();
            return m_deviceId;
        }

        public void setDeviceId(string deviceId)
        {
            m_deviceId = deviceId;
        }

        public string getUUID()
        {
            readDeviceInfo();
            return m_uuid;
        }

        public string getFUD()
        {
            readDeviceInfo();
            return m_fud;
        }

        // The device info the device wrote onto the card: carpc\ or carinfo\ of a flash card,
        // or the header folder of a removable card.
        public string pinfoPath()
        {
            if (m_drive.Length == 0)
            {
                return "";
            }
            if (m_removable)
            {
                return getPolnavRoot() + "\\" + PINFO_FILE;
            }
            foreach (string folder in DEVICE_INFO_FOLDERS)
            {
                string file = m_drive + folder + "\\" + PINFO_FILE;
                if (File.Exists(file))
                {
                    return file;
                }
            }
            return "";
        }

        public bool hasTagFile()
        {
            return File.Exists(m_drive + TAG_FILE);
        }

        public void makeTagFile()
        {
            File.WriteAllText(m_drive + TAG_FILE, "");
        }

        public bool hasDeviceInfoFiles()
        {
            return File.Exists(pinfoPath());
        }

        private string deviceInfoFolder()
        {
            string file = pinfoPath();
            return file.Length > PINFO_FILE.Length ? file.Substring(0, file.Length - PINFO_FILE.Length) : m_drive;
        }

        // the licence key of the device: in Map\ of a removable card, beside the device info of a flash card
        public string getKeyFile()
        {
            string folder = m_removable ? getPolnavRoot() + "\\Map\\" : deviceInfoFolder();
            return folder + getDeviceId() + ".key";
        }

        // the package list of the map that the device holds
        public string pkgFileName()
        {
            return deviceInfoFolder() + PACKAGE_FILE;
        }

        public bool keyValid()
        {
            return File.Exists(getKeyFile());
        }

        // A removable card's key left at the root of its header folder is moved into Map\, where it belongs.
        public void patchRmKey()
        {
            if (!m_removable || getDeviceId().Length == 0)
            {
                return;
            }
            string stray = getPolnavRoot() + "\\" + getDeviceId() + ".key";
            if (File.Exists(stray) && !File.Exists(getKeyFile()))
            {
                Directory.CreateDirectory(getPolnavRoot() + "\\Map");
                File.Move(stray, getKeyFile());
            }
        }

        public void setMapState(MAP_STATUS state)
        {
            m_mapState = state;
        }

        public MAP_STATUS getMapState()
        {
            return m_mapState;
        }

        // one dated backup folder a pass
        public string getBackupPath()
        {
            if (m_backupPath.Length == 0)
            {
                m_backupPath = Utility.Instance.getBackupSdPath() + DateTime.Now.ToString("yyyyMMdd_HHmmss");
            }
            return m_backupPath;
        }

        public string getPolnavHeader()
        {
            return POLNAV_HEADER;
        }

        public string getPolnavRoot()
        {
            return m_drive + POLNAV_HEADER;
        }
    }
}
