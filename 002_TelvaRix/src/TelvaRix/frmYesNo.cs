/*
 * Shows a yes/no confirmation inside the main window's WPF dock panel instead of as a separate
 * window. ShowDialog saves the panel's first child, replaces the panel contents with a UI_YesOrNo
 * element and then runs the load logic directly. The load logic either shows the caller's prompt
 * or looks up the installed product name from the uninstall log data and builds an uninstall
 * question. Yes closes the main window instance, and No puts the saved element back, so ShowDialog
 * must run before either button handler.
 */
using System;
using System.IO;
using System.Windows.Controls;
using System.Windows.Forms;

namespace TelvaRix
{
    public partial class frmYesNo : System.Windows.Forms.UserControl
    {
        public frmYesNo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// With alertdlg true, the load step shows prompt as given and skips every registry and
        /// file lookup.
        /// </summary>
        public frmYesNo(string prompt, bool alertdlg)
        {
            InitializeComponent();
            this.prompt = prompt;
            this.alertdlg = alertdlg;
        }

        bool alertdlg = false;

        /// <summary>
        /// Runs from the Load event and also from ShowDialog with null arguments, so it must not
        /// use sender or e. In the non-alert path, each failure ends the process through
        /// Environment.Exit(0) instead of returning.
        /// </summary>
        private void frmRepair_Load(object sender, EventArgs e)
        {
            if (!alertdlg)
            {
                string baseKey = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall";
                // The log path is stored as the UnstLogPath value under the Windows Uninstall key
                // named after the current version; a null result means that value was not found.
                string logPath = RFunct.ReadValue(Microsoft.Win32.Registry.LocalMachine, baseKey + "\\" + Vars.vvsdirektVersion, "UnstLogPath");
                if (logPath == null)
                {
                    // Tries each earlier version key in order and stops at the first one that
                    // yields a path; an exception on one key is shown and the search moves on to
                    // the next key.
                    for (int i = 0; i < Vars.vvsdirektVersionPrevious.Length; i++)
                    {
                        try
                        {
                            logPath = RFunct.ReadValue(Microsoft.Win32.Registry.LocalMachine, baseKey + "\\" + Vars.vvsdirektVersionPrevious[i], "UnstLogPath");
                            if (logPath != null)
                            {
                                break;
                            }
                        }
                        catch (Exception ex)
                        {
                            System.Windows.Forms.MessageBox.Show("Error UnstLogPath " + ex.Message + " " + ex.StackTrace);
                        }
                    }
                }
                if (logPath == null)
                {
                    System.Windows.Forms.MessageBox.Show("Error: Saknar installations LOG fil. Avisntallation misslyckades", Vars.vvsdirektVersion, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    System.Environment.Exit(0);
                }

                FileInfo logFile = new FileInfo(logPath);
                if (!logFile.Exists)
                {
                    System.Windows.Forms.MessageBox.Show("Saknar installations LOG fil. Några filer kunde inte avinstalleras.", Vars.vvsdirektVersion, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    System.Environment.Exit(0);
                }
                // The .in file is expected in the same directory as the log file.
                FileInfo UIFile = new FileInfo(logFile.Directory.FullName + "\\" + Vars.vvsfilename + ".in");
                if (!UIFile.Exists)
                {
                    System.Windows.Forms.MessageBox.Show("Några filer har blivit modifierade eller raderade.", Vars.vvsdirektVersion, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    System.Environment.Exit(0);
                }
                string strProductName = string.Empty;
                using (StreamReader sr = new StreamReader(UIFile.FullName))
                {
                    String line;
                    // Each line is split on '$' and field 1 is kept, so the last line wins; for
                    // example "A$B$C" gives "B". A line without '$' makes index 1 out of range,
                    // which ends the process.
                    while ((line = sr.ReadLine()) != null)
                    {
                        try
                        {
                            strProductName = line.Trim().Split('$')[1];
                        }
                        catch (Exception)
                        {
                            System.Windows.Forms.MessageBox.Show("Några filer har blivit modifierade eller raderade.", Vars.vvsdirektVersion, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                            System.Environment.Exit(0);
                        }

                    }
                }

                // Published through Vars so other code can use the product name found here.
                Vars.InstalledProductName = strProductName;
                this.lbl_Status.Text = "Avinstallerar " + Vars.vvscaption + " "+Vars.InstalledProductName+". Vill du verkligen avinstallera?";
            }
            else
            {
                this.lbl_Status.Text = prompt;
            }
        }
        public System.Windows.Forms.DialogResult DialogResult { get; set; }
        private void btnYes_Click(object sender, EventArgs e)
        {
            MainWindow.getInstance().Close();
        

        }

        private void btnNo_Click(object sender, EventArgs e)
        {
            // Restores whatever ShowDialog removed from the panel; it depends on _dockPanel1
            // having been set by ShowDialog.
            _dockPanel1.Children.Clear();
            _dockPanel1.Children.Add(_uielement);
        }

        DockPanel _dockPanel1;
        System.Windows.UIElement _uielement;
        /// <summary>
        /// Returns as soon as the confirmation element is in place; the answer arrives later
        /// through the button handlers, not through a return value.
        /// </summary>
        internal void ShowDialog(DockPanel dockPanel1)
        {
            _dockPanel1 = dockPanel1;
            // Only the first child is kept, so a panel that had several children gets back just
            // that one when No is clicked.
            if (dockPanel1.Children.Count != 0)
                _uielement = dockPanel1.Children[0];
            _dockPanel1.Children.Clear();
            UI_YesOrNo uc = new UI_YesOrNo();
            _dockPanel1.Children.Add(uc);
            frmRepair_Load(null, null);
        }
    }
}
