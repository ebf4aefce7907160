/*
 * Removes a folder tree inside a progress dialog, deleting file by file so each one can be shown
 * with a percentage.
 */
using System.IO;

namespace IxlaDex
{
    // Deletes a folder tree; the result goes to the owner's m_result.
    public class DelForm : ProgressDialog
    {
        private string m_folder;

        public DelForm(string folder)
        {
            m_folder = folder;
        }

        protected override void work()
        {
            // A missing folder goes straight to the success flag on the owner, which must be a
            // Form1.
            if (Directory.Exists(m_folder))
            {
                string[] files = Directory.GetFiles(m_folder, "*", SearchOption.AllDirectories);
                for (int i = 0; i < files.Length; i++)
                {
                    m_status = files[i];
                    File.Delete(files[i]);
                    m_percent = (i + 1) * 100 / files.Length;
                }
                // The recursive delete clears the subfolders the loop left empty.
                Directory.Delete(m_folder, true);
            }
            ((Form1)Owner).m_result = true;
        }
    }
}
