/*
 * Shows a yes/no question in place of the current content of a host DockPanel. In the normal mode,
 * the load step finds the uninstall log through UnstLogPath values under the HKLM Uninstall key.
 * It then checks that the log and the companion .in file exist, takes the product name from that
 * file and asks whether to uninstall. In alert mode it shows the prompt passed in instead.
 * ShowDialog swaps the control in and hides the main window's navigation buttons, No restores the
 * old content and button states, and Yes either ends the process or adds an uninstall progress
 * control to UnInstallWindow.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

using System.ComponentModel;
using System.Windows.Threading;
using TelvaRix.Class;
using System.IO;

namespace TelvaRix
{
    /// <summary>
    /// Interaction logic for UI_YesOrNo.xaml
    /// </summary>
    public partial class UI_YesOrNo : UserControl
    {
        /// <summary>
        /// Text shown in alert mode; set only by the two-argument constructor.
        /// </summary>
        private string prompt;
        private DockPanel _dockPanel1;
        private UIElement _uielement;
  
        /// <summary>
        /// Chooses what Yes does. It stays false unless showalert(true) was called, in which case
        /// Yes opens the uninstall progress view instead of exiting.
        /// </summary>
        private bool isuninstallalert;
        /// <summary>
        /// When true, the load step skips the registry and file checks and shows prompt.
        /// </summary>
        private bool alertdlg = false;

        private delegate bool AsyncUnInstall(UI_UnInstallProgress uiprogress, Dispatcher dispatcher);
        public UI_YesOrNo()
        {
            this.InitializeComponent();

        }

        public UI_YesOrNo(string prompt, bool alertdlg)
        {
            this.InitializeComponent();
            this.prompt = prompt;
            this.alertdlg = alertdlg;
        }


        /// <summary>
        /// Called directly with null arguments by ShowDialog and showalert. Each failure below
        /// calls Environment.Exit(0), which ends the process at once, so later steps can assume the
        /// log path, log file and .in file all exist.
        /// </summary>
        private void frmRepair_Load(object sender, EventArgs e)
        {
            if (alertdlg == false)
            {

                string reg_key = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
                string path_log = RFunct.ReadValue(Microsoft.Win32.Registry.LocalMachine, reg_key + "\\" + Vars.vvsdirektVersion, "UnstLogPath");

                // Falls back to earlier versions in array order and stops at the first one that
                // has UnstLogPath. An exception for one entry is shown and the loop moves on to
                // the next.
                if (path_log == null)
                {
                    for (int i = 0; i < Vars.vvsdirektVersionPrevious.Length; i++)
                    {

                        try
                        {
                            path_log = RFunct.ReadValue(Microsoft.Win32.Registry.LocalMachine, reg_key + "\\" + Vars.vvsdirektVersionPrevious[i], "UnstLogPath");
                            if (path_log != null)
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


                if (path_log == null)
                {
                    System.Windows.Forms.MessageBox.Show("Error: Saknar installations LOG fil. Avisntallation misslyckades", Vars.vvsdirektVersion, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    Environment.Exit(0);
                }

                FileInfo logfile = new FileInfo(path_log);

                if (logfile.Exists == false)
                {
                    System.Windows.Forms.MessageBox.Show("Saknar installations LOG fil. Några filer kunde inte avinstalleras.", Vars.vvsdirektVersion, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    Environment.Exit(0);
                }

                // The .in file is expected beside the log, named after Vars.vvsfilename.
                FileInfo inifile = new FileInfo(logfile.Directory.FullName + @"\" + Vars.vvsfilename + ".in");

                if (inifile.Exists == false)
                {
                    System.Windows.Forms.MessageBox.Show("Några filer har blivit modifierade eller raderade.", Vars.vvsdirektVersion, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    Environment.Exit(0);
                }

                string txt = string.Empty;
                // txt is overwritten on each line, so the product name comes from the last line;
                // an empty file leaves it as an empty string.
                using (StreamReader sr = new StreamReader(inifile.FullName))
                {
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        try
                        {

                            // Takes the field after the first '$' of the trimmed line, e.g.
                            // "a$b$c" yields "b". A line without '$', including a blank one, makes
                            // index 1 throw and the process exits.
                            txt = (line.Trim().Split(char.Parse(@"$")))[1];

                        }
                        catch (Exception) { System.Windows.Forms.MessageBox.Show("Några filer har blivit modifierade eller raderade.", Vars.vvsdirektVersion, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error); Environment.Exit(0); }
                    }
                }



                Vars.InstalledProductName = txt;

                // Queued on the control's dispatcher, so the label changes after the current call
                // returns.
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new System.Threading.SendOrPostCallback(delegate
                {
                    lbl_Status.SetValue(Label.ContentProperty, "Avinstallerar " + Vars.vvscaption + " " + Vars.InstalledProductName + ". Vill du verkligen avinstallera?");
                }), null);

            }
            else
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new System.Threading.SendOrPostCallback(delegate
                {
                    lbl_Status.SetValue(Label.ContentProperty, prompt);
                }), null);

            }

        }

        public System.Windows.Forms.DialogResult DialogResult { get; set; }
      

        /// <summary>
        /// Visibilities captured by ShowDialog before hiding and restored by btn_no_Click; each
        /// border reuses its button's saved value.
        /// </summary>
        Visibility btn_Back_sts;
        Visibility btn_Next_sts;
        Visibility btn_Cancel_sts;

        /// <summary>
        /// Only the first child of the panel is kept for restoring; any other children are removed
        /// by Clear and not put back. The visibilities must be read before they are set to Hidden,
        /// or No would restore Hidden.
        /// </summary>
        internal void ShowDialog(DockPanel dockPanel1)
        {
            _dockPanel1 = dockPanel1;

            if (dockPanel1.Children.Count != 0) _uielement = dockPanel1.Children[0];

            _dockPanel1.Children.Clear();
            _dockPanel1.Children.Add(this);


            btn_Back_sts = MainWindow.getInstance().btn_Back.Visibility;
            btn_Next_sts = MainWindow.getInstance().btn_Next.Visibility;
            btn_Cancel_sts = MainWindow.getInstance().btn_Cancel.Visibility;

            MainWindow.getInstance().btn_Back.Visibility = Visibility.Hidden;
            MainWindow.getInstance().border_Back.Visibility = Visibility.Hidden;
            MainWindow.getInstance().btn_Next.Visibility = Visibility.Hidden;
            MainWindow.getInstance().border_Next.Visibility = Visibility.Hidden;
            MainWindow.getInstance().btn_Cancel.Visibility = Visibility.Hidden;
            MainWindow.getInstance().border_Exit.Visibility = Visibility.Hidden;

            this.frmRepair_Load(null, null);
        }


        /// <summary>
        /// Unlike ShowDialog, this neither swaps the panel nor hides buttons; it only sets the Yes
        /// behaviour and reruns the load step.
        /// </summary>
        internal void showalert(bool uninstallalert)
        {

            this.isuninstallalert = uninstallalert;
            this.frmRepair_Load(null, null);


        }

        private void Close()
        {


        }

        /// <summary>
        /// Environment.Exit(0) ends the process without returning. In the uninstall case the
        /// progress control is placed at row 0, column 1 of UnInstallWindow's gridMain, and this
        /// control stays where it is.
        /// </summary>
        private void btn_yes_Click(object sender, RoutedEventArgs e)
        {
            if (isuninstallalert == false)
            {
                Environment.Exit(0);
            }
            else
            {
                UnInstallWindow uiinstalled = UnInstallWindow.getInstance();
                UI_UnInstallProgress uiprogress = new UI_UnInstallProgress();
                uiinstalled.gridMain.Children.Add(uiprogress);
                uiprogress.SetValue(Grid.RowProperty, 0);
                uiprogress.SetValue(Grid.ColumnProperty, 1);


            }

        }

        private void btn_no_Click(object sender, RoutedEventArgs e)
        {

            // Reverses ShowDialog by putting the saved child back into the panel.
            _dockPanel1.Children.Clear();
            _dockPanel1.Children.Add(_uielement);

            // DisplayName is lower-cased, so any casing of the license page title matches.
            // ShowForm is called on UI_License's wbo only when it is set.
            if (MainWindow.getInstance().CurrentPage.DisplayName.ToLower() == "acceptera licens")
            {

                if (UI_License.getInstance().wbo != null)
                {
                    UI_License.getInstance().wbo.ShowForm();
                }

            }

            MainWindow.getInstance().btn_Back.Visibility = btn_Back_sts;
            MainWindow.getInstance().border_Back.Visibility = btn_Back_sts;
            MainWindow.getInstance().btn_Next.Visibility = btn_Next_sts;
            MainWindow.getInstance().border_Next.Visibility = btn_Next_sts;
            MainWindow.getInstance().btn_Cancel.Visibility = btn_Cancel_sts;
            MainWindow.getInstance().border_Exit.Visibility = btn_Cancel_sts;
        }
    }
}
