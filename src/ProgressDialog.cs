/*
 * Gives subclasses a modal progress box whose work runs off the UI thread. The UI thread only
 * reads two shared fields, on a 200 ms timer.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace IxlaDex
{
    // The modal progress box of the download, unpack, copy and delete steps: work() runs on a worker
    // thread, a timer shows its progress, and the box closes itself when the work is done.
    public abstract class ProgressDialog : Form
    {
        /// <summary>
        /// Written by work() on the worker thread and read by showProgress() on the UI thread.
        /// volatile keeps each read current, but the two fields are not updated together.
        /// </summary>
        protected volatile string m_status = "";
        protected volatile int m_percent = 0;
        private Label m_label = new Label();
        private ProgressBar m_bar = new ProgressBar();
        private System.Windows.Forms.Timer m_timer = new System.Windows.Forms.Timer();

        protected ProgressDialog()
        {
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ClientSize = new Size(460, 90);
            m_label.SetBounds(10, 10, 440, 30);
            m_bar.SetBounds(10, 50, 440, 25);
            Controls.Add(m_label);
            Controls.Add(m_bar);
            m_timer.Interval = 200;
            m_timer.Tick += (s, e) => showProgress();
            // Work starts on Load, after the window handle exists, so the worker's BeginInvoke at
            // the end has a handle to post to.
            Load += (s, e) =>
            {
                m_timer.Start();
                new Thread(() =>
                {
                    try
                    {
                        work();
                    }
                    catch (Exception ex)
                    {
                        // An exception is only logged and the box still closes, so a subclass must
                        // record failure in its own state for its caller to see.
                        Log.Instance().writeLog(GetType().Name + ": " + ex.ToString(), Log_Status.Fail);
                    }
                    // Posted to the UI thread: the timer stops, and a last showProgress() shows
                    // the final status before Close ends the modal loop.
                    BeginInvoke(new Action(() => { m_timer.Stop(); showProgress(); Close(); }));
                }) { IsBackground = true }.Start();
            };
        }

        public void setTitle(string title)
        {
            Text = title;
        }

        protected abstract void work();

        protected virtual void showProgress()
        {
            m_label.Text = m_status;
            // Clamped because ProgressBar.Value throws outside 0–100. For example, 130 shows as
            // 100 and -5 shows as 0.
            m_bar.Value = Math.Max(0, Math.Min(100, m_percent));
        }
    }
}
