/*
 * Wraps one INI file path and reads or writes single keys in it through the Windows
 * private-profile functions in kernel32, so each call goes to the file and nothing is cached
 * between calls.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace IxlaDex
{
    public class IniFile
    {
        private string m_file;

        public IniFile(string file)
        {
            m_file = file;
        }
              

        [DllImport("kernel32")]
        static extern long WritePrivateProfileString(string section, string key, string val, string filepath);

        public void IniWriteValue(string Section, string Key, string Value)
        {
            WritePrivateProfileString(Section, Key, Value, m_file);
        }

        [DllImport("kernel32")]
        static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filepath);

        public string IniReadValue(string Section, string Key)
        {
            // Reads go into a 10240-character buffer, so a longer value comes back cut short. A
            // missing key or file yields the empty default.
            int ch = 10240;
            StringBuilder temp = new StringBuilder(ch);
            GetPrivateProfileString(Section, Key, "", temp, ch, m_file);

            return temp.ToString();
        }
    }
}
