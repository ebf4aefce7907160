/*
 * Downloads one model's map archive inside a progress dialog while showProgress polls the
 * downloader's byte counters; downloadFile() returns the saved path, or an empty string when the
 * download did not succeed.
 */
namespace IxlaDex
{
    // Downloads the map archive, resuming a part already downloaded when Config.ini's resume_download is 1.
    public class DownloadMapForm : ProgressDialog
    {
        private string m_uri;
        private string m_model;
        private string m_file = "";
        private Web m_web = new Web();

        public DownloadMapForm(string uri, string model)
        {
            m_uri = uri;
            m_model = model;
            Text = "Download map: " + model;
        }

        protected override void work()
        {
            int errorNo = 0;
            bool ok = Utility.Instance.getResumeDownload().Equals("1")
                ? m_web.downloadMapResume(m_uri, m_model, ref errorNo)
                : m_web.downloadMap(m_uri, ref errorNo);
            // The path is kept only when the call succeeded, no negative error code came back and
            // the file is on disk.
            if (ok && errorNo >= 0 && System.IO.File.Exists(m_web.dl_fileName()))
            {
                m_file = m_web.dl_fileName();
            }
        }

        protected override void showProgress()
        {
            long total = m_web.dl_totalLength();
            m_status = m_web.dl_fileName() + "  " + m_web.dl_currLength() / 1024 + " KB";
            // Computed in long before the cast so large files cannot overflow; 512000 of 2048000
            // bytes shows 500 KB and 25, and an unknown total shows 0.
            m_percent = total > 0 ? (int)(m_web.dl_currLength() * 100 / total) : 0;
            base.showProgress();
        }

        public string downloadFile()
        {
            return m_file;
        }
    }
}
