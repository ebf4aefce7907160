using System.Drawing;
using System.Windows.Forms;

namespace IxlaDex
{
    // The modal "in progress" box that the worker threads open and close through BeginInvoke.
    public class Loading : Form
    {
        public Loading(string text)
        {
            Text = "Loading";
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ClientSize = new Size(380, 80);
            Label label = new Label();
            label.Text = text;
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.Dock = DockStyle.Fill;
            Controls.Add(label);
        }
    }
}
