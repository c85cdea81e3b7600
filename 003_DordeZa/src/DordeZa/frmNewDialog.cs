/*
 * Asks for a custom scale factor; opened by the "?" entry of the scale-factor presets in ELText.
 */
using System.Windows.Forms;

namespace DordeZa
{
    public class frmNewDialog : Form
    {
        public Label lblLTSCALE;
        public TextBox txtLTSCALE;
        private Button btnOK;
        private Button btnCancel;

        public frmNewDialog(string value)
        {
            lblLTSCALE = new Label { Location = new System.Drawing.Point(12, 15), AutoSize = true };
            txtLTSCALE = new TextBox { Location = new System.Drawing.Point(160, 12), Size = new System.Drawing.Size(90, 20), Text = value, Name = "txtLTSCALE" };
            btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new System.Drawing.Point(94, 45) };
            btnCancel = new Button { Text = "Avbryt", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(175, 45) };
            Controls.AddRange(new Control[] { lblLTSCALE, txtLTSCALE, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            Text = GblVal.productcaption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new System.Drawing.Size(262, 80);
        }
    }
}
