/*
 * Builds a fixed-size modal message box in code, with no designer file, centred on its owner.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace IxlaDex
{
    // A small modal message: a title, the text and OK; an ERROR shows its text in red.
    public class MsgDialog : Form
    {
        internal Label label_msg = new Label();

        internal MsgDialog(string title, string text, MsgType type)
        {
            Text = title;
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(420, 170);
            label_msg.Text = text;
            // Only MsgType.ERROR changes the colour; every other type shows black text.
            label_msg.ForeColor = (type == MsgType.ERROR) ? Color.Red : Color.Black;
            label_msg.SetBounds(15, 15, 390, 100);
            Button ok = new Button();
            ok.Text = "OK";
            // Setting DialogResult lets OK end ShowDialog without a click handler. AcceptButton
            // also maps the Enter key to it.
            ok.DialogResult = DialogResult.OK;
            ok.SetBounds(165, 125, 90, 30);
            Controls.Add(label_msg);
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
