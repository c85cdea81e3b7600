/*
 * The registration side of the licence gate: the expired-trial question, the repair notice and the
 * registration form (user, company, e-mail, phone, address, serial key and product key, as HKCU and
 * IxdeRoEL.sys hold them; 002's UI_Registera does the same job in WPF).
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DordeZa;
using Microsoft.Win32;

namespace SecureApp
{
    /// <summary>Trial expired (U100): register (Yes), buy (Retry) or close.</summary>
    public class frmYesNo : LicenceDialog
    {
        public frmYesNo(string message)
        {
            lblMessage.Text = message;
            AddButton("Stäng", BDialogResult.Cancel, DialogResult.Cancel);
            AddButton("Köp", BDialogResult.Retry, DialogResult.Retry);
            AddButton("Registrera licens", BDialogResult.Yes, DialogResult.Yes);
        }
    }

    /// <summary>Files or licence data missing/changed (U101/R101): repair notice.</summary>
    public class frmYesNoRepair : LicenceDialog
    {
        public frmYesNoRepair(string message)
        {
            lblMessage.Text = message;
            AddButton("OK", BDialogResult.Yes, DialogResult.OK);
        }
    }

    /// <summary>Registration form: registers online through the licence server (GetLicenseBL) or
    /// applies a product key (BrandLicense.ValidateLicense); only an accepted key registers.</summary>
    public class Form1Copy : Form
    {
        private readonly string regPath;
        private readonly TextBox txtUserName = new TextBox(), txtcompany = new TextBox(), txtEmail = new TextBox(),
            txtPhone = new TextBox(), txtAddress = new TextBox(), txtSerialKey = new TextBox(), txtKey = new TextBox();
        private readonly Label lblStatus = new Label();
        private readonly Button btnRegister = new Button(), btnApply = new Button();

        public Form1Copy(string password, string regPath)
        {
            this.regPath = regPath;
            Text = GblVal.productcaption + " Registrering";
            ClientSize = new Size(460, 330);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            string[] names = { "Användarnamn", "Företag", "E-post", "Telefon", "Adress", "Serienummer", "Licensnyckel" };
            TextBox[] boxes = { txtUserName, txtcompany, txtEmail, txtPhone, txtAddress, txtSerialKey, txtKey };
            string[] values = { "UserName", "CompanyName", "Email", "Phone", "Address", "SerialKey" };
            for (int i = 0; i < boxes.Length; i++)
            {
                Controls.Add(new Label { Text = names[i], Location = new Point(12, 15 + i * 30), AutoSize = true });
                boxes[i].Name = "txt" + (i < values.Length ? values[i] : "Key");
                boxes[i].SetBounds(130, 12 + i * 30, 315, 22);
                boxes[i].Text = i < values.Length ? RFunct.ReadValue(Registry.CurrentUser, regPath, values[i]) : password;
                Controls.Add(boxes[i]);
            }
            btnRegister.Text = "Registrera online";
            btnRegister.SetBounds(130, 225, 150, 28);
            btnRegister.Click += btnRegister_Click;
            btnApply.Text = "Använd nyckel";
            btnApply.SetBounds(295, 225, 150, 28);
            btnApply.Click += btnApply_Click;
            lblStatus.Name = "lblStatus";
            lblStatus.SetBounds(12, 262, 435, 60);
            Controls.AddRange(new Control[] { btnRegister, btnApply, lblStatus });
        }

        private string SysFile
        {
            get { return GblVal.AppPath + "\\" + GblVal.eldirektfilename + ".sys"; }
        }

        /// <summary>Stores the details (unregistered) in HKCU and the .sys, then asks the licence server
        /// for the product key of this serial and applies it.</summary>
        private void btnRegister_Click(object sender, EventArgs e)
        {
            RegistryKey key = Registry.CurrentUser.CreateSubKey(regPath);
            key.SetValue("UserName", txtUserName.Text.Trim());
            key.SetValue("CompanyName", txtcompany.Text.Trim());
            key.SetValue("SerialKey", txtSerialKey.Text.Trim());
            key.SetValue("Email", txtEmail.Text.Trim());
            key.SetValue("Phone", txtPhone.Text.Trim());
            key.SetValue("Address", txtAddress.Text.Trim());
            key.SetValue("Registered", "false");
            IxdeRoRegistry cadreg = GblVal.DeserialiseObject<IxdeRoRegistry>(SysFile);
            if (cadreg != null)
            {
                cadreg.UserName = txtUserName.Text.Trim();
                cadreg.CompanyName = txtcompany.Text.Trim();
                cadreg.SerialKey = txtSerialKey.Text.Trim();
                cadreg.Email = txtEmail.Text.Trim();
                cadreg.Phone = txtPhone.Text.Trim();
                cadreg.Address = txtAddress.Text.Trim();
                cadreg.Registered = "false";
                GblVal.SerialiseObject<IxdeRoRegistry>(cadreg, SysFile);
            }
            BrandLicense bl = new BrandLicense();
            string hdd = string.Empty, mac = string.Empty;
            try
            {
                hdd = bl.GetHardDiskSerial();
                mac = bl.GetMACAddress();
            }
            catch (Exception) { } // no WMI (e.g. under Mono): sent without machine ids
            GetLicenseBL ws = new GetLicenseBL();
            if (ws.GetAuthCode(txtcompany.Text.Trim(), txtEmail.Text.Trim(), txtPhone.Text.Trim(), txtAddress.Text.Trim(),
                    RFunct.ReadValue(Registry.CurrentUser, regPath, "CADProgram"), txtUserName.Text.Trim(), hdd, txtSerialKey.Text.Trim(), mac))
            {
                txtKey.Text = ws.ProductKey;
                btnApply_Click(sender, e);
            }
            else
            {
                lblStatus.Text = "Fel vid registrering!\nLicensnummer till programmet är redan registrerat eller ogiltigt.\nKontakta återförsäljaren för att utreda orsak och åtgärda problemet.";
            }
        }

        /// <summary>Registers only when BrandLicense accepts the key for this user and serial.</summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            RegistryKey key = Registry.CurrentUser.CreateSubKey(regPath);
            if (new BrandLicense().ValidateLicense(txtUserName.Text.Trim(), txtSerialKey.Text.Trim(), txtKey.Text.Trim()))
            {
                key.SetValue("Password", txtKey.Text.Trim());
                key.SetValue("Registered", "true");
                IxdeRoRegistry cadreg = GblVal.DeserialiseObject<IxdeRoRegistry>(SysFile);
                if (cadreg != null)
                {
                    cadreg.Password = txtKey.Text.Trim();
                    cadreg.Registered = "true";
                    GblVal.SerialiseObject<IxdeRoRegistry>(cadreg, SysFile);
                }
                lblStatus.Text = GblVal.brandcatpion + " är registrerad";
            }
            else
            {
                key.SetValue("Registered", "false");
                lblStatus.Text = "Licensnyckeln är ogiltig. " + GblVal.productcaption + " är inte registrerad.";
            }
        }
    }
}
