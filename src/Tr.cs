/*
 * Provides UI translations from a per-language dictionary file in the Lang folder beside the
 * executable, falling back to english.dict when the chosen file is absent. One shared instance
 * binds an IniFile to that path. text looks a label up in its LANG section, and section turns '|'
 * in the result into line breaks. setLang swaps the file name and rebinds the IniFile, while
 * initLangFile separately loads key=value lines into a hashtable.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Windows;

namespace IxlaDex
{
    public class Tr
    {
        public static Tr Instance
        {
            get
            {
                // The instance is created lazily on first access, and the mutex guards only the
                // construction step.
                if (m_singletonTr == null)
                {
                    Tr.ms_threadMutex.WaitOne();
                    m_singletonTr = new Tr();
                    Tr.ms_threadMutex.ReleaseMutex();
                }
                return m_singletonTr;
            }
        }

        private IniFile m_iniFile;
        /// <summary>
        /// Holds a file name inside Lang, not a language code; Utility compares it against
        /// "taiwan.dict".
        /// </summary>
        private string m_lang = "default2";
        private Hashtable m_hashtable = new Hashtable();

        private Tr()
        {
            m_iniFile = new IniFile(getTranslateFile());
        }

        public void loadTranslateFile()
        {
            m_iniFile = new IniFile(getTranslateFile());
        }


        public string getTranslateFile()
        {
            string lang = Application.StartupPath + "\\Lang\\" + m_lang;
            if (!File.Exists(lang))
            {
                lang = Application.StartupPath + "\\Lang\\english.dict";
            }
            return lang;
        }

        public void initLangFile()
        {
            string langDictfile = getTranslateFile();
            m_hashtable.Clear();
            try
            {
                StreamReader readTransFile = new StreamReader(langDictfile);
                while (!readTransFile.EndOfStream)
                {
                    String contents = readTransFile.ReadLine();
                    // Only lines with exactly one '=' are kept, and the trimmed key and value are
                    // stored. The first occurrence of a key wins over later duplicates.
                    String[] element = contents.Split(new char[] { '=' });
                    if (2 == element.Length)
                    {
                        if (m_hashtable[element[0].Trim()] == null)
                        {
                            m_hashtable.Add(element[0].Trim(), element[1].Trim());
                        }
                    }
                }
                readTransFile.Close();

            }
            catch (Exception ex)
            {
                MessageBox.Show("initLangFile() ex:" + ex.ToString());
            }
        }

        public string text(string label)
        {
            string tr = m_iniFile.IniReadValue("LANG", label).Trim();
            // A label with no translation is returned unchanged, so untranslated text still shows.
            if(tr.Length == 0)
            {
                return label ;
            }
            else
            {
                return section(tr);
            }
        }

        public string section(string content)
        {
            if (content.IndexOf("|") < 0)
            {
                return content;
            }
            string con = "";
            // Example: "Save|Cancel" becomes "Save", a line break, "Cancel". The break added after
            // the last part is cut off by the Substring below.
            string[] delimited = content.Split(new char[] { '|' });
            foreach (string str in delimited)
            {
                con += str;
                con += Environment.NewLine;
            }
            return con.Substring(0, con.Length - Environment.NewLine.Length);
        }

        public void setLang(string lang)
        {
            m_lang = lang;
            loadTranslateFile();
        }
        public string getLang()
        {
            return m_lang;
        }

        private static volatile Tr m_singletonTr = null;
        private static System.Threading.Mutex ms_threadMutex = new System.Threading.Mutex();
    }
}
