/*
 * The WinForms prompt showRetry loops on while the CAD program runs: the message, Försök igen
 * (Retry) once it is closed, or Avbryt (Cancel), on which the caller exits.
 */
using System.Windows.Forms;

namespace TelvaRix
{
    public class frmRetry : Form
    {
        Label label = new Label { Dock = DockStyle.Fill, Padding = new Padding(10) };

        public string MESSAGE { get { return label.Text; } set { label.Text = value; } }

        public frmRetry()
        {
            Text = Vars.vvscaption;
            ClientSize = new System.Drawing.Size(420, 140);
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            TopMost = true;
            var retry = new Button { Text = "Försök igen", DialogResult = DialogResult.Retry, Width = 100 };
            var cancel = new Button { Text = "Avbryt", DialogResult = DialogResult.Cancel, Width = 100 };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(retry);
            Controls.Add(label);
            Controls.Add(buttons);
            AcceptButton = retry;
            CancelButton = cancel;
        }
    }
}
