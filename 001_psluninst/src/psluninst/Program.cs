/*
 * A yes/no confirmation dialog launched at startup. In the default mode, its load handler finds
 * the installation log through a registry value. It then reads the product name from a companion
 * ".in" file and shows a confirmation question. Any missing or malformed input shows a message box
 * and ends the process. In alert mode it shows the caller's prompt. The chosen button becomes the
 * form's DialogResult.
 */
using System;
using System.IO;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Drawing;
using System.Security;
using System.Security.AccessControl;
using System.Security.Principal;
using System.ComponentModel;

namespace psluninst
{
    static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Uses the parameterless constructor, so alertdlg stays false and the load handler
            // runs the registry and log-file checks.
            Application.Run(new frm_pslUninstall());
        }
    }

    public class frmYesNo : System.Windows.Forms.Form
    {
        /// <summary>
        /// False selects the uninstall-confirmation flow in the load handler; true shows the prompt
        /// field as given.
        /// </summary>
        private bool alertdlg = false;
        private System.Windows.Forms.Button btnYes;
        private System.Windows.Forms.Button btnNo;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lbl_Status;
        private System.ComponentModel.IContainer components = null;
        private string prompt;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The load handler is attached near the end of this method, so it runs only after every
        /// control exists.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmYesNo));
            this.btnYes = new System.Windows.Forms.Button();
            this.btnNo = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lbl_Status = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            //
            // btnYes
            //
   
            this.btnYes.Location = new System.Drawing.Point(280, 50);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new System.Drawing.Size(70, 23);
            this.btnYes.TabIndex = 2;
            this.btnYes.Text = "Ja";
            this.btnYes.UseVisualStyleBackColor = true;
            this.btnYes.Click += new System.EventHandler(this.btnYes_Click);
            //
            // btnNo
            //
            this.btnNo.Location = new System.Drawing.Point(366, 50);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new System.Drawing.Size(70, 23);
            this.btnNo.TabIndex = 2;
            this.btnNo.Text = "Nej";
            this.btnNo.UseVisualStyleBackColor = true;
            this.btnNo.Click += new System.EventHandler(this.btnNo_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = (Image)elduninst.Properties.Resources.EL1;
            this.pictureBox1.Location = new System.Drawing.Point(4, 37);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(220, 43);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 14;
            this.pictureBox1.TabStop = false;
            // 
            // lbl_Status
            // 
            this.lbl_Status.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.lbl_Status.Location = new System.Drawing.Point(2, 8);
            this.lbl_Status.Name = "lbl_Status";
            this.lbl_Status.Size = new System.Drawing.Size(483, 13);
            this.lbl_Status.TabIndex = 15;
            this.lbl_Status.Text = "lbl_Status";
            //
            // frmYesNo
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(486, 87);
            this.Controls.Add(this.lbl_Status);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btnNo);
            this.Controls.Add(this.btnYes);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmYesNo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "IxdeRo EL Ver 1.0.0";
            this.Load += new System.EventHandler(this.frmRepair_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        public frmYesNo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The prompt is stored but shown only in alert mode.
        /// </summary>
        public frmYesNo(string prompt, bool alertdlg)
        {
            InitializeComponent();
            this.prompt = prompt;
            this.alertdlg = alertdlg;
        }

        private void frmRepair_Load(object sender, EventArgs e)
        {
            if (alertdlg == false)
            {
                string keyname = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
                // ReadValue returns null both when the key is absent and when the value is
                // missing.
                string installlogpath = RFunct.ReadValue(Registry.LocalMachine, keyname + "\\" + Vars.ELdirektVersion, "UnstLogPath");

                if (installlogpath == null)
                {
                    MessageBox.Show("Error: Saknar installations LOG fil. Avisntallation misslyckades", Vars.ELdirektVersion, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // This is the only failing path here that exits with code 1; the other early
                    // exits use 0.
                    Environment.Exit(1);
                }
                FileInfo finst = new FileInfo(installlogpath);
                if (finst.Exists == false)
                {
                    MessageBox.Show("Saknar installations LOG fil. Några filer kunde inte avinstalleras.", Vars.ELdirektVersion, MessageBoxButtons.OK, MessageBoxIcon.Information);
                   Environment.Exit(0);
                }

                // The ".in" file must sit in the same folder as the log file.
                FileInfo fl = new FileInfo(finst.Directory.FullName + "\\" + Vars.eldirektfilename + ".in");
                if (fl.Exists == false)
                {
                    MessageBox.Show("Några filer har blivit modifierade eller raderade.", Vars.ELdirektVersion, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Environment.Exit(0);
                }
                string productName = string.Empty;
                string line = string.Empty;
                using (StreamReader sw = new StreamReader(fl.FullName))
                {
                    // Every line is parsed, and the last line's value wins; an empty file leaves
                    // productName as an empty string.
                    while ((line = sw.ReadLine()) != null)
                    {
                        try
                        { 
                            // Takes the text after the first '$'. For example, "x$Name$y" gives
                            // "Name". A line with no '$' throws IndexOutOfRangeException, which
                            // ends the process.
                            productName = line.Trim().Split('$')[1]; 
                        }
                        catch(Exception)
                        {
                            MessageBox.Show("Några filer har blivit modifierade eller raderade.", Vars.ELdirektVersion, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            Environment.Exit(0);
                        }
                    }
                }
                // Shared through Vars for the rest of the uninstall.
                Vars.InstalledProductName = productName;
                lbl_Status.Text = "Avinstallerar " + Vars.eldirektcaption + " " + Vars.InstalledProductName + ". Vill du verkligen avinstallera?";
            }
            else
            {
                lbl_Status.Text = prompt;
            }
        }

        private void btnYes_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it and returns this value to ShowDialog.
            this.DialogResult = DialogResult.Yes;
        }

        private void btnNo_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.No;
        }
    }
}
