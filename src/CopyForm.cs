/*
 * Copies a whole folder tree inside a progress dialog, publishing each copied file and a
 * percentage through the dialog's status fields; result() reports true only once the copy has run
 * to its end.
 */
using System.IO;

namespace IxlaDex
{
    // Copies a folder tree; without keepOldFile the destination is emptied first.
    public class CopyForm : ProgressDialog
    {
        private string m_src;
        private string m_dst;
        private bool m_keepOldFile;
        private bool m_result = false;

        public CopyForm(string src, string dst, bool keepOldFile)
        {
            m_src = src;
            m_dst = dst;
            m_keepOldFile = keepOldFile;
        }

        public bool result()
        {
            return m_result;
        }

        protected override void work()
        {
            if (!m_keepOldFile && Directory.Exists(m_dst))
            {
                Directory.Delete(m_dst, true);
            }
            int total = Directory.GetFiles(m_src, "*", SearchOption.AllDirectories).Length;
            int done = 0;
            new MyCopy().copyFolder(m_src, m_dst, file =>
            {
                m_status = file;
                // Integer maths: with 40 files the tenth callback gives 10 * 100 / 40 = 25.
                m_percent = ++done * 100 / total;
            });
            m_result = true;
        }
    }
}
