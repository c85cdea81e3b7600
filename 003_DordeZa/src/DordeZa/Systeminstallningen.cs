/*
 * Asked after Save has exported the settings: Yes applies the exported file (and reloads the
 * dialog from it), No keeps the current settings.
 */
using System.Windows.Forms;

namespace DordeZa
{
    public class Systeminstallningen : Form
    {
        public Systeminstallningen()
        {
            Label question = new Label { Text = "Inställningarna är sparade. Vill ni aktivera inställningarna från den sparade filen?", Location = new System.Drawing.Point(12, 12), Size = new System.Drawing.Size(330, 36) };
            Button yes = new Button { Text = "Ja", DialogResult = DialogResult.Yes, Location = new System.Drawing.Point(186, 56), Name = "btnYes" };
            Button no = new Button { Text = "Nej", DialogResult = DialogResult.No, Location = new System.Drawing.Point(267, 56), Name = "btnNo" };
            Controls.AddRange(new Control[] { question, yes, no });
            AcceptButton = yes;
            CancelButton = no;
            Text = GblVal.productcaption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new System.Drawing.Size(354, 91);
        }
    }
}
