/*
 * The licence gate's message dialogs (the product had them in WPF; written in WinForms so the
 * add-on runs under Mono and 002 can show them too). Each shows a text and answers through
 * Result (BDialogResult) or its DialogResult.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DordeZa
{
    public class LicenceDialog : Form
    {
        public BDialogResult Result = BDialogResult.Cancel;
        protected readonly Label lblMessage = new Label();
        private readonly FlowLayoutPanel buttons = new FlowLayoutPanel();

        public LicenceDialog()
        {
            Text = GblVal.productcaption;
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(560, 330);
            lblMessage.Dock = DockStyle.Fill;
            lblMessage.Padding = new Padding(12);
            buttons.Dock = DockStyle.Bottom;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.Height = 40;
            Controls.Add(lblMessage);
            Controls.Add(buttons);
        }

        protected Button AddButton(string text, BDialogResult result, DialogResult dialogResult)
        {
            Button b = new Button { Text = text, AutoSize = true, DialogResult = dialogResult };
            b.Click += (s, e) => Result = result;
            buttons.Controls.Add(b);
            return b;
        }
    }

    /// <summary>Alert; 002 also asks it Yes (try again) / Cancel.</summary>
    public class frmAlertWPF : LicenceDialog
    {
        public frmAlertWPF()
        {
            AddButton("Avbryt", BDialogResult.Cancel, DialogResult.Cancel);
            AddButton("OK", BDialogResult.Yes, DialogResult.OK);
        }

        public void frmAlert(string message)
        {
            lblMessage.Text = message;
        }
    }

    /// <summary>Trial reminder: register (Yes), go on (No), buy (Retry).</summary>
    public class frmYesNo1WPF : LicenceDialog
    {
        public frmYesNo1WPF()
        {
            AddButton("Fortsätt", BDialogResult.No, DialogResult.No);
            AddButton("Köp", BDialogResult.Retry, DialogResult.Retry);
            AddButton("Registrera", BDialogResult.Yes, DialogResult.Yes);
        }

        public void frmYesNo1(string message)
        {
            lblMessage.Text = message;
        }
    }

    /// <summary>Licence period dialog: extend (No), cancel; with canContinue also go on (Ignore).</summary>
    public class frmYesNo2WPF : LicenceDialog
    {
        private readonly Button btnContinue;

        public frmYesNo2WPF()
        {
            AddButton("Avbryt", BDialogResult.Cancel, DialogResult.Cancel);
            btnContinue = AddButton("Fortsätt", BDialogResult.Ignore, DialogResult.Ignore);
            AddButton("Förläng licensperiod", BDialogResult.No, DialogResult.No);
        }

        public void frmYesNo2(string message, bool canContinue)
        {
            lblMessage.Text = message;
            btnContinue.Visible = canContinue;
        }
    }

    /// <summary>Registered, 30 days or fewer left: go on, or extend (No).</summary>
    public class frmYesNo21WPF : frmYesNo2WPF
    {
    }

    /// <summary>The clock was set back (or the licence is blocked): register (Yes) or not (No).</summary>
    public class FrmDateInterrupt : LicenceDialog
    {
        public FrmDateInterrupt()
            : this("Datorns datum har ställts tillbaka. Licensen för " + GblVal.productcaption + " är spärrad.\n\nVill ni registrera licensen? Klicka på JA.\n\nVill ni öppna CAD programmet utan att " + GblVal.productcaption + " är aktivt klicka på NEJ.")
        {
        }

        public FrmDateInterrupt(string message)
        {
            lblMessage.Text = message;
            AddButton("Nej", BDialogResult.No, DialogResult.No);
            AddButton("Ja", BDialogResult.Yes, DialogResult.Yes);
        }
    }

    /// <summary>The licence server does not answer.</summary>
    public class frmIsAddress : LicenceDialog
    {
        public frmIsAddress()
        {
            lblMessage.Text = "IxdeRo Licens server är tillfälligt nere.\nDetta påverkar registrering av licens samt att flytt av registrerad licens mellan datorer.\nProva igen efter 24 timmar eller kontakta er återförsäljare eller IxdeRo support på support@vendor.example";
            AddButton("OK", BDialogResult.Yes, DialogResult.OK);
        }
    }
}
