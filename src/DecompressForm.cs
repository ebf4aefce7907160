/*
 * Unpacks a map archive into a target folder inside a progress dialog. The archive type comes from
 * the file's first bytes. Zip entries are extracted one by one so the percentage can move, while a
 * RAR archive is extracted in a single call. result() then tells the caller whether the folder
 * holds the map.
 */
using System.IO;
using System.Linq;
using SharpCompress.Archives;

namespace IxlaDex
{
    // Unpacks the map archive into a folder; zip or RAR, told by the content, not the name.
    public class DecompressForm : ProgressDialog
    {
        private string m_file;
        private string m_folder;
        /// <summary>
        /// False means a non-empty target folder is taken as already unpacked and kept as it is.
        /// </summary>
        private bool m_alwaysUncompress = false;
        private bool m_result = false;

        public DecompressForm(string file, string folder)
        {
            m_file = file;
            m_folder = folder;
            Text = "Decompress map";
        }

        public void setAlwaysUncompress(bool always)
        {
            m_alwaysUncompress = always;
        }

        public bool result()
        {
            return m_result;
        }

        protected override void work()
        {
            m_status = m_file;
            if (Directory.Exists(m_folder) && Directory.EnumerateFileSystemEntries(m_folder).Any())
            {
                if (!m_alwaysUncompress)
                {
                    m_result = true;  // unpacked before
                    return;
                }
                // Only reached after setAlwaysUncompress(true): the old tree is removed before
                // extracting.
                Directory.Delete(m_folder, true);
            }
            Directory.CreateDirectory(m_folder);
            byte[] magic = new byte[4];
            using (FileStream fs = File.OpenRead(m_file))
            {
                fs.Read(magic, 0, 4);
            }
            // Zip files begin with P K and RAR files with Rar!; any other start leaves the folder
            // empty and result() false.
            if (magic[0] == 'P' && magic[1] == 'K')
            {
                using (Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(m_file))
                {
                    int done = 0;
                    foreach (Ionic.Zip.ZipEntry entry in zip)
                    {
                        entry.Extract(m_folder, Ionic.Zip.ExtractExistingFileAction.OverwriteSilently);
                        // Directory entries count too, so with 8 entries the third gives 3 * 100 /
                        // 8 = 37.
                        m_percent = ++done * 100 / zip.Count;
                    }
                }
                m_result = true;
            }
            else if (magic[0] == 'R' && magic[1] == 'a' && magic[2] == 'r' && magic[3] == '!')
            {
                using (SharpCompress.Archives.Rar.RarArchive rar = SharpCompress.Archives.Rar.RarArchive.Open(m_file))
                {
                    rar.WriteToDirectory(m_folder, new SharpCompress.Common.ExtractionOptions() { ExtractFullPath = true, Overwrite = true });
                }
                m_result = true;
            }
        }
    }
}
