/*
 * The handlers InitializeComponent wires that no other piece holds: the finish, start and save
 * buttons of the transfer, repair and update panels, the close button of the extend-licence
 * result, the uninstall choice of a registered install, and the extend-licence workers the async
 * delegate names. Each hands on to the pieces that already do the work.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace TelvaRix
{
    public partial class UnInstallWindow
    {
        /// <summary>Avsluta on the transfer, repair and update panels: the job is done, so exit.</summary>
        private void FinishTransfer_Click(object sender, RoutedEventArgs e)
        {
            btn_Exit_Click(sender, e);
        }

        /// <summary>
        /// Starts the CAD program the add-on is installed in (the folder of the .in line; this
        /// version's is AutoCAD LT, the "acadlt" process CheckCADIsInOpen looks for), then exits.
        /// </summary>
        private void btn_startapp_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start(Vars.InstalledCurrentCADProductPath + "\\acadlt.exe");
            btn_Exit_Click(sender, e);
        }

        private void OpenIxdeRoELLT_Click(object sender, RoutedEventArgs e)
        {
            btn_startapp_Click(sender, e);
        }

        /// <summary>
        /// "Skapa returfil för licens" of the offline transfer: writes the licence data to the
        /// clipboard and License info.txt while the product key is still there, then marks the
        /// licence returned.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                setclipboard();
            }
            catch (Exception ex)
            {
                RichTextLog.Document.Blocks.Clear();
                AppendToRichTextBox(RichTextLog, "Error copy to clipboard " + ex.Message);
                return;
            }
            btnTransfer_Click_NoInternet();
        }

        private void LicenseExtendLabelClose_Click(object sender, RoutedEventArgs e)
        {
            gridextendlicprogress.Visibility = Visibility.Hidden;
            stackPanelextenlic.Visibility = Visibility.Visible;
            LicenseExtendLabel.Visibility = Visibility.Hidden;
            Window_Loaded(sender, e);
        }

        /// <summary>Uninstall of a registered install: first ask whether the licence moves on.</summary>
        private void btn_Uninstall_transfer_Click(object sender, RoutedEventArgs e)
        {
            RowIndex = 4;
            DisableButtons();
            lbl_uninstall.Visibility = Visibility.Hidden;
            griduninstallopencadapp.Visibility = Visibility.Hidden;
            lblUninstallRadioButtons.Visibility = Visibility.Visible;
        }

        private void radioUninstallthisComputer_Checked(object sender, RoutedEventArgs e)
        {
            lblUninstallRadioButtons.Visibility = Visibility.Hidden;
            btn_uninstall_Click(sender, e);
        }

        /// <summary>
        /// Deregister, then uninstall: the transfer loaders take their "avinstallera" branch when
        /// OpenIxdeRoELLT reads so, export the licence and then start btn_uninstall_Click.
        /// </summary>
        private void radioUninstallOtherComputer_Checked(object sender, RoutedEventArgs e)
        {
            lblUninstallRadioButtons.Visibility = Visibility.Hidden;
            OpenIxdeRoELLT.Content = "Avinstallera IxdeRo EL LT";
            if (IsNetworkAvailable())
                radioOtherComputer_Checked(sender, e);
            else
                radioOtherComputerNoInternet_Checked(sender, e);
        }

        private void BtnMore_Click(object sender, RoutedEventArgs e)
        {
            hyperlink_Click(sender, e);
        }

        /// <summary>Subscriptions of the licence, from the LTCls.dll in the install folder.</summary>
        public string[] GetSubscriptionsVersionFromDll()
        {
            DordeZa.GblVal.AppPath = IxdeRoInstallationpath;
            return DordeZa.VVSUIClass.GetSubscriptionsFromDll() ?? new string[0];
        }

        /// <summary>Runs on a pool thread; the licence server does the extension.</summary>
        private ExtendLicenseResult ExtendLicenseOnline(string filename, ProgressBar progressbar, Label progresslbl, Dispatcher dispatcher)
        {
            int status = 0;
            return ExtendLicenseWith(() => DordeZa.GblVal.ExtendLicense(ref status));
        }

        /// <summary>Runs on a pool thread with the .lic file the user chose; the licence classes read it.</summary>
        private ExtendLicenseResult ExtendLicenseOffline(string filename, ProgressBar progressbar, Label progresslbl, Dispatcher dispatcher)
        {
            return ExtendLicenseWith(() => DordeZa.GblVal.ExtendLicenseOffline(filename));
        }

        /// <summary>
        /// A failure needs a Reason: UpdateMainWindowAfterExtendLicense shows it in place of its own
        /// text. On success it shows the new expiry from GblVal.IxdeRoReg.
        /// </summary>
        private ExtendLicenseResult ExtendLicenseWith(Func<bool> extend)
        {
            SetExtendLicProgressHalf();
            ShowSavingLicenseInformation();
            DordeZa.GblVal.AppPath = IxdeRoInstallationpath;
            bool extended = extend();
            SetExtendLicProgressFull();
            ShowSavedLicenseInformation();
            return new ExtendLicenseResult { Result = extended, Reason = extended ? null : "License Extended failed." };
        }
    }
}
