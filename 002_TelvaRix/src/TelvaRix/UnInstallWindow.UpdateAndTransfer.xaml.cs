/*
 * Drives the update check and the license transfer choices of the uninstall window. The update
 * button first requires Vars.AlreadyRegistered to be "true", then maps the UpdateStatus from
 * UpdaterBL.CheckForUpdate to label text and, for four statuses, to a download panel. The transfer
 * button shows three radio choices: uninstall on this computer (wait for the "acadlt" process to
 * close, run the uninstall delegate asynchronously, then swap in a MainWindow), move to another
 * computer online, or move without internet. A successful export marks the license as exported in
 * the current user's registry key, in each user hive under HKEY_USERS that has the key, in a
 * serialized .sys file and in the LT.config file. The handlers share regPath, mIsNetworkAvailable
 * (set by frmLicTransfer_Load before btnTransfer_Click reads it), the Vars flags, and the RowIndex
 * value set just before each DisableButtons call.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using DordeZa;
using System.Security.Principal;
using System.Management;
using System.Runtime.Remoting.Messaging;
using Microsoft.Win32;
using System.Xml;
using MessageBox = System.Windows.MessageBox;


namespace TelvaRix
{
    public partial class UnInstallWindow : Window
    {
        /// <summary>
        /// Runs synchronously on the UI thread. It shows the updater panel, checks registration,
        /// asks UpdaterBL for a status and turns that status into label text, restoring the arrow
        /// cursor at the end.
        /// </summary>
        private void btn_check_updates_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Wait;
            // Set to 3 before DisableButtons, the same order the transfer paths use with rows 1
            // and 4.
            RowIndex = 3;
            DisableButtons();
            lblCheckForUpdates.Visibility = System.Windows.Visibility.Hidden;
            parentUpdater.Visibility = System.Windows.Visibility.Visible;

            // Read before the registration gate, so it also runs for unregistered installs. Only
            // element 0 is used, and only in the CloseCADApp message.
            string[] _registerKey = UpdaterBL.GetRegisterKey(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath));
            // Continues only when AlreadyRegistered is non-null and equals "true" in any letter
            // case. "True" passes; null or "false" hides the updater panel, shows the registration
            // text and returns with the cursor restored.
            if (!(Vars.AlreadyRegistered != null && Vars.AlreadyRegistered.ToLower() == "true"))
            {
                parentUpdater.Visibility = System.Windows.Visibility.Hidden;
                lblCheckForUpdates.Visibility = System.Windows.Visibility.Visible;
                lblCheckForUpdates.Content = "Programmet är inte registrerat.\nSökning efter uppdateringar kan endast ske med registrerad licens.\n\nKontakta er återförsäljare eller support@vendor.example för hjälp.";
                this.Cursor = System.Windows.Input.Cursors.Arrow;
                return;
            }


            // The status comes back as the return value, so the window waits here under the wait
            // cursor. ShowUpdateDialog is handed over as a callback for UpdaterBL to use.
            var _str = UpdaterBL.CheckForUpdate(ShowUpdateDialog);

            //if not update available
            if (_str != UpdateStatus.NewVersionAvailable)
            {
                // Skipped entirely for NewVersionAvailable, which leaves parentUpdater visible and
                // only resets the cursor. Any other status swaps the updater panel for the message
                // label.
                parentUpdater.Visibility = System.Windows.Visibility.Hidden;
                lblCheckForUpdates.Visibility = System.Windows.Visibility.Visible;

                // Each status gets its own text. ChangeVersion and SetupUpdated share the same
                // text, and a status not listed leaves the label content as it was.
                if (_str == UpdateStatus.UpdateFailed)
                    lblCheckForUpdates.Content = "Problem vid sökning av uppdaterat program, försök senare.";

                else if (_str == UpdateStatus.ConnectionError)
                    lblCheckForUpdates.Content = "Datorn saknar internet anslutning.\nAnslut dator till internet och försök igen.";

                else if (_str == UpdateStatus.NoUpdate)
                    lblCheckForUpdates.Content = "Er installerade version är " + Vars.SetupVersion + "\nDet finns ingen senare uppdateringar av programmet.\n\nÄr det något problem med programmet? Kontakta support@vendor.example för hjälp.";

                else if (_str == UpdateStatus.ChangeVersion)
                    lblCheckForUpdates.Content = "En nyare version av installlerad programvara finns tillgänglig.\nGå till www.vendor.example\nunder program välj programvara.\nFyll i uppgifter för registrering.\nDärefter klicka på knappen Skick.\n\nKlicka på exe filen så startar nedladdning.\nVälj om ni vill spara filen eller påbörja installation direkt.\n\nSe till att CAD programmet är avstängt.\nInstallationen kommer att avinstallera er nuvarnade version och påbörja uppdatering.";

                else if (_str == UpdateStatus.CloseCADApp)
                    lblCheckForUpdates.Content = "CAD programmet " + _registerKey[0] + " måste stängas före önskad prosess kan starta.";


                else if (_str == UpdateStatus.SetupUpdated)
                    lblCheckForUpdates.Content = "En nyare version av installlerad programvara finns tillgänglig.\nGå till www.vendor.example\nunder program välj programvara.\nFyll i uppgifter för registrering.\nDärefter klicka på knappen Skick.\n\nKlicka på exe filen så startar nedladdning.\nVälj om ni vill spara filen eller påbörja installation direkt.\n\nSe till att CAD programmet är avstängt.\nInstallationen kommer att avinstallera er nuvarnade version och påbörja uppdatering.";

                else if (_str == UpdateStatus.ProductExpired) lblCheckForUpdates.Content =
                "Uppdatering av programmet kan endas utföras under giltig licenstid.\nKontakta återförsäljare för att förlänga licenstiden.";

                else if (_str == UpdateStatus.SubscribeVersion)
                    lblCheckForUpdates.Content = "Please subscribe to download updates";

                else if (_str == UpdateStatus.PerpetualWithoutSubscription) lblCheckForUpdates.Content =
               "There is no update found for your " + Vars.vvscaption + " " + Vars.SetupVersion + ".\nNew version " + Vars.SetupVersionFoundinWebserver + " released and its available in below link to test for 30 days." +
                                                     "\nPlease contact reseller or support@partner.example to purchase.";

                else if (_str == UpdateStatus.NewSetupWithinSubscription) lblCheckForUpdates.Content =
              "There is no update found for your " + Vars.vvscaption + " " + Vars.SetupVersion + ".\nNew version " + Vars.SetupVersionFoundinWebserver + " released and its available in below link." +
                                                    "\nPlease contact reseller or support@partner.example to get your new serial number to register.";

                // These four statuses also replace the button area with the download grid, so the
                // user sees a link instead of the uninstall buttons.
                if ((_str == UpdateStatus.ChangeVersion) || (_str == UpdateStatus.SetupUpdated) || (_str == UpdateStatus.NewSetupWithinSubscription) || (_str == UpdateStatus.PerpetualWithoutSubscription))
                {
                    alluninstallbuttons.Visibility = System.Windows.Visibility.Hidden;
                    parentgridUpdateFailed.Visibility = System.Windows.Visibility.Visible;


                     // The two subscription-related statuses get the "new version" link text and
                     // the trial-license wording. ChangeVersion and SetupUpdated get the "update"
                     // link text.
                     if (_str == UpdateStatus.NewSetupWithinSubscription || _str == UpdateStatus.PerpetualWithoutSubscription)
                    {
                        UpdatedSetupDownloadLink.Content = "Hämta ny version";
                        lblUpdateFailed.Text = "Det finns ingen uppdatering av " + Vars.vvscaption + " " + Vars.SetupVersion + "\n En ny version av " + Vars.vvscaption + " finns nu tillgänglig.";
                        lblUpdateFailed1.Text = "Klicka på exe filen så startar nedladdning.\nVälj om ni vill spara filen eller påbörja installation direkt.\n\nInnan installation påbörjas se till att CAD programmet är avstängt.\n\nNya versionen är en 30 dagars test.\n\nKontakta er återförsäljare eller support@vendor.example för ny licens.";


                    }
                    else
                    {
                        UpdatedSetupDownloadLink.Content = "Hämta uppdatering";
                        lblUpdateFailed.Text = "En nyare version av installerad programvara finns tillgänglig.";
                        lblUpdateFailed1.Text = "Klicka på exe filen så startar nedladdning.\nVälj om ni vill spara filen eller påbörja installation direkt.\n\nInnan installation påbörjas se till att CAD programmet är avstängt.\n\nInstallationen kommer att avinstallera er nuvarande version och påbörja uppdatering.";
                    }
                }
            }
            // Reached by every path that did not return at the registration gate, including the
            // skipped NewVersionAvailable case.
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        /// <summary>
        /// Only moves the view to row 1 and reveals the radio choices. The transfer work starts
        /// from the Checked handlers of those radio buttons.
        /// </summary>
        private void btn_transfer_Click(object sender, RoutedEventArgs e)
        {
            RowIndex = 1;
            DisableButtons();
            lbl_lictransfer.Visibility = System.Windows.Visibility.Hidden;
            lblRadioButtons.Visibility = System.Windows.Visibility.Visible;

        }

        /// <summary>
        /// Starts iexplore.exe with a fixed address. The returned process is not kept or checked.
        /// </summary>
        private void hyperlink_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start("iexplore.exe", "http://www.vendor.example");
        }

        /// <summary>
        /// Local uninstall path. IsManualExport is cleared, the progress grid is placed in row 1,
        /// and the uninstall runs on a background thread through the delegate's BeginInvoke.
        /// </summary>
        private void radiothisComputer_Checked(object sender, RoutedEventArgs e)
        {
            Vars.IsManualExport = false;
            lblRadioButtons.Visibility = System.Windows.Visibility.Hidden;
            griduninstallprogress.SetValue(Grid.RowProperty, 1);
            griduninstallprogress.Visibility = System.Windows.Visibility.Visible;

            // Wraps btn_UnInstall_Click so it can run asynchronously. Its bool result is collected
            // later by callbackuninstall through EndInvoke.
            AsyncUnInstall _uninstall = new AsyncUnInstall(btn_UnInstall_Click);

            // Called before BeginInvoke, so the uninstall never starts while an "acadlt" process
            // is running. This call blocks the UI thread until the process is gone or the
            // application exits.
            showRetry();

            _uninstall.BeginInvoke(Dispatcher, new AsyncCallback(callbackuninstall), null);

        }

        /// <summary>
        /// Polls the process list and shows a modal retry dialog each round. With no matching
        /// process it returns at once without showing any dialog.
        /// </summary>
        public void showRetry()
        {
            // Process names have no ".exe" suffix, and lowercasing makes the match ignore case, so
            // "ACADLT" and "acadlt" both count.
            var cadapps = System.Diagnostics.Process.GetProcesses().Where(p => p.ProcessName.ToLower() == "acadlt").ToArray();
            if (cadapps.Length != 0)
            {
                // The loop ends when no CAD process is left after the dialog.
                // Choosing Cancel ends the whole process with exit code 0.
                do
                {
                    frmRetry _autocadretry = new frmRetry();
                    // The text names both the caption of this product and
                    // Vars.InstalledProductName, which is the application the user must close.
                    _autocadretry.MESSAGE = "Innan avinstallation av " + Vars.vvscaption + " kan utföras måste " + Vars.InstalledProductName + " stängas.";
                    var _cadres = _autocadretry.ShowDialog();
                    if (_cadres == System.Windows.Forms.DialogResult.Cancel)
                    {
                        Environment.Exit(0);
                    }
                    cadapps = System.Diagnostics.Process.GetProcesses().Where(p => p.ProcessName.ToLower() == "acadlt").ToArray();
                } while (cadapps.Length != 0);
            }
        }


        /// <summary>
        /// Runs on the thread that completed the asynchronous call, not on the UI thread. Casting
        /// to the remoting AsyncResult recovers the original delegate, and EndInvoke must be called
        /// to finish the call; it rethrows any exception from btn_UnInstall_Click here.
        /// </summary>
        private void callbackuninstall(IAsyncResult ar)
        {

            AsyncResult result = (AsyncResult)ar;
            var uninstall = (AsyncUnInstall)result.AsyncDelegate;
            bool resultvalue = uninstall.EndInvoke(ar);

            // A new thread is started for the window swap. UpdateMainWindowAfterTransfer itself
            // marshals its work back onto the dispatcher, so nothing here touches UI objects
            // directly.
            Thread _thread = new Thread(() =>
            {

                UpdateMainWindowAfterTransfer();
            });
            _thread.Start();
        }

        /// <summary>
        /// Posts the swap to the window's dispatcher at Background priority, so it runs after
        /// pending input and render work. It can therefore be called from any thread.
        /// </summary>
        private void UpdateMainWindowAfterTransfer()
        {
            bool _blist = true;
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new SendOrPostCallback(delegate
                {
                    // Only for the 1.x and 2.x installed-version flags is the product path reset
                    // to the uninstalled path. For example, "C:\Tools\X" becomes "C:\Tools\X\"
                    // with the trailing separator the rest of the program expects.
                    if (Vars.IsInstalledVersionis2xy || Vars.IsInstalledVersionis1xy)
                    {
                        Vars.IxdeRopath = Vars.UnInstalledIxdeRoPath + "\\";
                    }

                    // The new MainWindow is shown before the singleton UnInstallWindow is closed.
                    // Under WPF's default shutdown on the last window closing, the reverse order
                    // could end the application.
                    MainWindow lm = new MainWindow();
                    lm.Show();
                    UnInstallWindow.getInstance().Close();
                }), null);
            }
        }

        /// <summary>
        /// Online transfer path. IsManualExport stays false, the transfer grid replaces the
        /// buttons, and the finish panel is hidden until an export succeeds.
        /// </summary>
        private void radioOtherComputer_Checked(object sender, RoutedEventArgs e)
        {
            Vars.IsManualExport = false;
            lblRadioButtons.Visibility = System.Windows.Visibility.Hidden;
            alluninstallbuttons.Visibility = System.Windows.Visibility.Hidden;
            parentgridTransferLic.Visibility = System.Windows.Visibility.Visible;
            StackPanelFinishTransfer.Visibility = System.Windows.Visibility.Hidden;
            TransferLicOtherComputer();
        }

        /// <summary>
        /// Offline transfer path. IsManualExport is set to true before the same view change, and
        /// then the no-internet flow runs.
        /// </summary>
        private void radioOtherComputerNoInternet_Checked(object sender, RoutedEventArgs e)
        {
            Vars.IsManualExport = true;
            lblRadioButtons.Visibility = System.Windows.Visibility.Hidden;
            alluninstallbuttons.Visibility = System.Windows.Visibility.Hidden;
            parentgridTransferLic.Visibility = System.Windows.Visibility.Visible;
            StackPanelFinishTransfer.Visibility = System.Windows.Visibility.Hidden;
            TransferLicOtherComputerNoInternet();
        }

        /// <summary>
        /// Decides whether an online transfer is allowed from HKCU\regPath, which CreateSubKey
        /// creates if it is missing. The license counts as registered only when Registered is
        /// "true" in any case and Exported is not "true".
        /// </summary>
        private void TransferLicOtherComputer()
        {
            RegistryKey _IxdeRokey = Microsoft.Win32.Registry.CurrentUser;

            //CreateSubKey opens the specific subkey if it exist and if it doesnt create the subkey. 
            _IxdeRokey = _IxdeRokey.CreateSubKey(regPath);

            var _registered = (string)_IxdeRokey.GetValue("Registered");
            var _exported = (string)_IxdeRokey.GetValue("Exported");

            // Replacing null with an empty string keeps the final ToLower call from running on
            // null. A missing value then reads as not registered.
            if (_IxdeRokey.GetValue("Registered") == null)
            {
                _registered = string.Empty;
            }


            // An earlier export overrides registration. Registered "true" with Exported "True" is
            // treated like an evaluation install and is refused.
            if (_IxdeRokey.GetValue("Exported") != null)
            {
                if ((string)_exported.ToLower() == "true")
                    _registered = string.Empty;
            }


            // Worked cases: Registered "True" with no Exported value goes to frmLicTransfer_Load.
            // Registered missing, or Exported "true", shows the evaluation text instead.
            if (Convert.ToString(_registered).ToLower() != "true")
            {
                RichTextLog.AppendText(Vars.vvscaption + " körs nu i utvärderingsläge.");
                RichTextLog.AppendText("Flytt av licens mellan olika arbetsstationer kan endast genomföras med registrerad licens.");
                RichTextLog.AppendText("Tips! Vill ni testa programmet på en annan dator är det bara att installera programmet och köra i 30 dagar i utvärderingsläge. Mvh vendor.example");

                // Disabling the export button keeps an unregistered or already exported license
                // from being sent again.
                btn_transfer_lic.IsEnabled = false;
            }
            else
            {
                frmLicTransfer_Load();
            }

        }

        /// <summary>
        /// Same registry test as TransferLicOtherComputer, but an unregistered install is split by
        /// whether a SerialKey value still exists.
        /// </summary>
        private void TransferLicOtherComputerNoInternet()
        {
            RegistryKey _IxdeRokey = Microsoft.Win32.Registry.CurrentUser;

            //CreateSubKey opens the specific subkey if it exist and if it doesnt create the subkey. 
            _IxdeRokey = _IxdeRokey.CreateSubKey(regPath);

            var _registered = (string)_IxdeRokey.GetValue("Registered");
            var _exported = (string)_IxdeRokey.GetValue("Exported");

            if (_IxdeRokey.GetValue("Registered") == null)
            {
                _registered = string.Empty;
            }


            if (_IxdeRokey.GetValue("Exported") != null)
            {
                if ((string)_exported.ToLower() == "true")
                    _registered = string.Empty;
            }


            if (Convert.ToString(_registered).ToLower() != "true")
            {
                // A serial with no active registration happens after an earlier export, which sets
                // Registered false and Exported True but leaves SerialKey. In that case the
                // return-file summary is shown again.
                var SerialNo = (string)_IxdeRokey.GetValue("SerialKey");
                if (string.IsNullOrEmpty(SerialNo))
                {
                    RichTextLog.AppendText(Vars.vvscaption + " körs nu i utvärderingsläge.");
                    RichTextLog.AppendText("Flytt av licens mellan olika arbetsstationer kan endast genomföras med registrerad licens.");
                    RichTextLog.AppendText("Tips! Vill ni testa programmet på en annan dator är det bara att installera programmet och köra i 30 dagar i utvärderingsläge. Mvh vendor.example");
                    btn_transfer_lic.IsEnabled = false;
                }
                else
                {

                    // With no serial there is nothing to transfer, so the evaluation text is shown
                    // and the button is disabled.
                    btn_transfer_lic.IsEnabled = false;

                    this.Cursor = System.Windows.Input.Cursors.Arrow;
                    // Clear runs immediately, while the appends below are queued on the
                    // dispatcher, so the queued text lands in the emptied box. The first line uses
                    // the no-newline variant so the log does not start with a blank line.
                    RichTextLog.Document.Blocks.Clear();

                    AppendToRichTextBoxNoNewLine(RichTextLog, "Avregistrering av " + Vars.vvscaption + " har genomförts.");
                    AppendToRichTextBox(RichTextLog, "Denna fil skall skickas till IxdeRo support för licensåterlämning.");
                    AppendToRichTextBox(RichTextLog, "Ni måste skicka denna via e-post till registrering@vendor.example");
                    AppendToRichTextBox(RichTextLog, "Med inskickad fil kan IxdeRo Support låsa upp en licens för att användas i annan dator.");
                    AppendToRichTextBox(RichTextLog, "IxdeRo licensen på denna dator är borttagen. Nu kan ni installera och registrera denna licens av " + Vars.vvscaption + " Serial no: " + SerialNo + " på annan dator. ");


                    // The finish panel shows the open button and hides the save button, because
                    // the return file already exists on this path.
                    lblExportTransfer.Visibility = System.Windows.Visibility.Collapsed;
                    StackPanelFinishTransfer.Visibility = System.Windows.Visibility.Visible;
                    OpenIxdeRoELLT.Visibility = System.Windows.Visibility.Visible;
                    btnSaveFinishTransfer.Visibility = System.Windows.Visibility.Collapsed;
                }




            }
            else
            {

                // Registered path. The instruction text is written first, and
                // frmLicTransfer_Load_NoInternet then sets up the export controls.
                RichTextLog.AppendText("För att avregistrera " + Vars.vvscaption + " och skapa en returfil för er licens klicka på knappen \"Skapa returfil för licens\". Annars klicka på avsluta.");
                btn_transfer_lic.IsEnabled = false;
                frmLicTransfer_Load_NoInternet();
            }

        }

        /// <summary>
        /// Prepares the online transfer. It records network availability, checks that the license
        /// server answers, and then either exports at once, offers the export button, or shows
        /// offline instructions.
        /// </summary>
        private void frmLicTransfer_Load()
        {
            try
            {
                // If this call throws, a message box is shown and mIsNetworkAvailable keeps its
                // previous value. btnTransfer_Click later reads that same field.
                mIsNetworkAvailable = IsNetworkAvailable();
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show("Datorn saknar internet anslutning.", Vars.vvscaption + " Licens flytt");
            }

            // Online has three outcomes: server unreachable, OpenIxdeRoELLT labelled for uninstall
            // (export now), or otherwise wait for the export button.
            if (mIsNetworkAvailable)

            {
                GetLicenseBL _licensebl = new GetLicenseBL();
                // This is a second check aimed at the license server itself, separate from the DNS
                // probe in IsNetworkAvailable.
                var _isavailable = _licensebl.IsAddressAvailable();

                if (!_isavailable)
                {
                    StringBuilder _msgbuilder = new StringBuilder();
                    _msgbuilder.AppendLine("IxdeRo Licens server är för tillfället inte kontaktbar.");
                    _msgbuilder.AppendLine("Detta påverkar registrering av licens samt att flytta/av registrerad licens mellan datorer.");
                    _msgbuilder.AppendLine("Prova igen efter 24 timmar eller kontakta er återförsäljare eller IxdeRo support på support@vendor.example");
                    _msgbuilder.AppendLine("");
                    _msgbuilder.AppendLine("Kvarstår problem med registrering kontaktat support@vendor.example.");

                    // Modal, so the window reset below runs only after the user closes the dialog.
                    frmIsAddress _isaddressdialog = new frmIsAddress();
                    _isaddressdialog.ShowDialog();

                    // Window_Loaded is called directly with null sender and args, so that handler
                    // must work without them. The grids are then hidden to bring back the
                    // uninstall buttons and labels.
                    Window_Loaded(null, null);
                    parentgridTransferLic.Visibility = System.Windows.Visibility.Hidden;
                    gridTransferLic.Visibility = System.Windows.Visibility.Hidden;
                    alluninstallbuttons.Visibility = System.Windows.Visibility.Visible;
                    lbl_lictransfer.Visibility = System.Windows.Visibility.Visible;
                    lbl_uninstall.Visibility = System.Windows.Visibility.Visible;
                    lbl_uninstall.Content = "Avinstallera IxdeRo EL LT";

                }

                else if (OpenIxdeRoELLT.Content.ToString().ToLower().StartsWith("avinstallera"))
                {
                    // On success the export has already updated the registry and files. The serial
                    // is read again for the confirmation, and btn_uninstall_Click then carries on
                    // into the uninstall.
                    if (btnTransfer_Click())
                    {
                        Window_Loaded(null, null);
                        parentgridTransferLic.Visibility = System.Windows.Visibility.Hidden;
                        gridTransferLic.Visibility = System.Windows.Visibility.Hidden;
                        alluninstallbuttons.Visibility = System.Windows.Visibility.Visible;
                        RegistryKey _key = Microsoft.Win32.Registry.CurrentUser;
                        //CreateSubKey opens the specific subkey if it exist and if it doesnt create the subkey. 
                        _key = _key.CreateSubKey(regPath);
                        string _serailkey = string.Empty;
                        if (_key.GetValue("SerialKey") != null)
                        {
                            _serailkey = (string)_key.GetValue("SerialKey");
                        }

                        StringBuilder msg = new StringBuilder();
                        msg.AppendLine("Avregistrering av " + Vars.vvscaption + " har genomförts");

                        msg.AppendLine("IxdeRo licensen på denna dator är borttagen.");

                        msg.AppendLine("Nu kan ni installera och registrera denna licens av " + Vars.vvscaption + " Serial no: " + _serailkey + " på annan dator");

                        System.Windows.Forms.MessageBox.Show(msg.ToString(), Vars.vvscaption);

                        btn_uninstall_Click(null, null);

                    }
                    else
                    {
                        // On failure the window is reset, row 4 is selected before DisableButtons,
                        // and the uninstall label text is changed to say the export was aborted.
                        Window_Loaded(null, null);
                        parentgridTransferLic.Visibility = System.Windows.Visibility.Hidden;
                        gridTransferLic.Visibility = System.Windows.Visibility.Hidden;
                        alluninstallbuttons.Visibility = System.Windows.Visibility.Visible;
                        RowIndex = 4;
                        DisableButtons();
                        lbl_uninstall.Visibility = System.Windows.Visibility.Hidden;
                        lbl_uninstall.Content = "Exportera " + Vars.vvscaption + " licens har avbrutits";
                    }
                }

                else
                {

                    // The button stays visible so the user can start the export; the log box is
                    // made read-only so the explanation cannot be edited.
                    btn_transfer_lic.Visibility = System.Windows.Visibility.Visible;
                    lblExportTransfer.Content = "Exportera " + Vars.vvscaption + " licens";
                    RichTextLog.AppendText("Denna dator har aktiv internet anslutning.Genom att klicka på knappen ”Exportera " + Vars.vvscaption + " licens” avregistreras licensen på denna dator. Detta göra att er Licenskod kan användas för installation av " + Vars.vvscaption + " på annan dator.");
                    RichTextLog.IsReadOnly = true;
                }
            }
            else
            {
                // Offline: the export button is collapsed, and the log is centred with 150-unit
                // side margins to show numbered steps for reconnecting and retrying.
                btn_transfer_lic.Visibility = System.Windows.Visibility.Collapsed;
                lblExportTransfer.Content = "Exportera " + Vars.vvscaption + " licens via e-post.";

                StringBuilder _msgbuilder = new StringBuilder();
                RichTextLog.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                RichTextLog.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                RichTextLog.Margin = new Thickness { Left = 150, Top = 20, Right = 150, Bottom = 20 };
                RichTextLog.IsReadOnly = true;

                _msgbuilder.AppendLine("Denna dator har instabil/ingen internet anslutning.");
                _msgbuilder.AppendLine("För att flytta licens till annan dator direkt utför följande steg:");
                _msgbuilder.AppendLine("     1.\tStäng detta fönster.");
                _msgbuilder.AppendLine("     2.\tAnslut dator till internet.");
                _msgbuilder.AppendLine("     3.\tStarta IxdeRo Verktyg. Och försök igen.");
                RichTextLog.AppendText(_msgbuilder.ToString());
            }
        }

        /// <summary>
        /// Offline counterpart of frmLicTransfer_Load, using btnTransfer_Click_NoInternet for the
        /// export. The last three lines run after either branch, so the finish panel always ends
        /// visible with the save button shown and the open button collapsed.
        /// </summary>
        private void frmLicTransfer_Load_NoInternet()
        {



            if (OpenIxdeRoELLT.Content.ToString().ToLower().StartsWith("avinstallera"))
            {
                if (btnTransfer_Click_NoInternet())
                {
                    Window_Loaded(null, null);
                    parentgridTransferLic.Visibility = System.Windows.Visibility.Hidden;
                    gridTransferLic.Visibility = System.Windows.Visibility.Hidden;
                    alluninstallbuttons.Visibility = System.Windows.Visibility.Visible;
                    RegistryKey _key = Microsoft.Win32.Registry.CurrentUser;
                    //CreateSubKey opens the specific subkey if it exist and if it doesnt create the subkey. 
                    _key = _key.CreateSubKey(regPath);
                    string _serailkey = string.Empty;
                    if (_key.GetValue("SerialKey") != null)
                    {
                        _serailkey = (string)_key.GetValue("SerialKey");
                    }

                    StringBuilder msg = new StringBuilder();
                    msg.AppendLine("Avregistrering av " + Vars.vvscaption + " har genomförts");

                    msg.AppendLine("IxdeRo licensen på denna dator är borttagen.");

                    msg.AppendLine("Nu kan ni installera och registrera denna licens av " + Vars.vvscaption + " Serial no: " + _serailkey + " på annan dator");

                    System.Windows.Forms.MessageBox.Show(msg.ToString(), Vars.vvscaption);

                    btn_uninstall_Click(null, null);

                }
                else
                {
                    Window_Loaded(null, null);
                    parentgridTransferLic.Visibility = System.Windows.Visibility.Hidden;
                    gridTransferLic.Visibility = System.Windows.Visibility.Hidden;
                    alluninstallbuttons.Visibility = System.Windows.Visibility.Visible;
                    RowIndex = 4;
                    DisableButtons();
                    lbl_uninstall.Visibility = System.Windows.Visibility.Hidden;
                    lbl_uninstall.Content = "Exportera " + Vars.vvscaption + " licens har avbrutits";
                }
            }

            else
            {

                btn_transfer_lic.Visibility = System.Windows.Visibility.Visible;
                lblExportTransfer.Content = "Exportera " + Vars.vvscaption + " licens";
                RichTextLog.IsReadOnly = true;
            }

            StackPanelFinishTransfer.Visibility = System.Windows.Visibility.Visible;
            OpenIxdeRoELLT.Visibility = System.Windows.Visibility.Collapsed;
            btnSaveFinishTransfer.Visibility = System.Windows.Visibility.Visible;
        }



        /// <summary>
        /// Treats the network as available when a fixed public host name resolves through DNS. Any
        /// exception, including no DNS server, gives false, and the resolved address itself is not
        /// checked.
        /// </summary>
        public bool IsNetworkAvailable()
        {
            try
            {
                System.Net.IPHostEntry e = System.Net.Dns.GetHostByName("www.google.com");
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Queues work on the window's dispatcher at Background priority, so the text appears after
        /// the current handler returns. An empty message clears the whole box; any other message is
        /// added after a newline, so "A" followed by "B" shows as two lines.
        /// </summary>
        private void AppendToRichTextBox(RichTextBox richtxt, string msg)
        {
            bool _blist = true;

            // This comparison decides between clear and append. btnTransfer_Click relies on it,
            // passing "" to blank the log after a failed export.
            if (msg == string.Empty)
            {
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new SendOrPostCallback(delegate
                {

                    richtxt.SelectAll();
                    richtxt.Selection.Text = string.Empty;
                }), null);
            }
            else
            {

                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new SendOrPostCallback(delegate
                {
                    richtxt.AppendText(Environment.NewLine + msg);
                    richtxt.ScrollToEnd();
                    richtxt.Refresh();
                }), null);

            }
        }
        /// <summary>
        /// Same queuing and clear rule as AppendToRichTextBox, but no newline is added before the
        /// text. It is used for the first line after a Clear.
        /// </summary>
        private void AppendToRichTextBoxNoNewLine(RichTextBox richtxt, string msg)
        {
            bool _blist = true;

            if (msg == string.Empty)
            {
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new SendOrPostCallback(delegate
                {

                    richtxt.SelectAll();
                    richtxt.Selection.Text = string.Empty;
                }), null);
            }
            else
            {

                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new SendOrPostCallback(delegate
                {
                    richtxt.AppendText(msg);
                    richtxt.ScrollToEnd();
                    richtxt.Refresh();
                }), null);

            }
        }


        /// <summary>
        /// Finds the install folder from the UnstLogPath value under the HKLM Uninstall key for the
        /// current version name, falling back through Vars.vvsdirektVersionPrevious in order. It
        /// returns the folder of that log file.
        /// </summary>
        private string GetStartAppPath()
        {

            var _uninstlogkeyName = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";

            var _unstlogpath = RFunct.ReadValue(Microsoft.Win32.Registry.LocalMachine, _uninstlogkeyName + "\\" + Vars.vvsdirektVersion, "UnstLogPath");
            if (_unstlogpath == null)
            {
                // The first non-null value wins. An exception on one entry is shown in a message
                // box and the loop moves on to the next name.
                for (int i = 0; i < Vars.vvsdirektVersionPrevious.Length; i++)
                {
                    try
                    {
                        _unstlogpath = RFunct.ReadValue(Microsoft.Win32.Registry.LocalMachine, _uninstlogkeyName + "\\" + Vars.vvsdirektVersionPrevious[i], "UnstLogPath");
                        if (_unstlogpath != null)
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

            // With no path from any version, or a path to a missing file, EnvironmentExit is
            // called with an error text. The empty return matters only if that call returns.
            if (_unstlogpath == null)
            {
                EnvironmentExit("Error: Saknar installations LOG fil. Avisntallation misslyckades.");
                return string.Empty;
            }

            FileInfo _fileinfo = new FileInfo(_unstlogpath);
            if (!_fileinfo.Exists)
            {
                EnvironmentExit("Error: Saknar installations LOG fil. Några filer kunde inte avinstalleras.");
                return string.Empty;
            }

            return _fileinfo.Directory.FullName;
        }




        /// <summary>
        /// Performs the export and returns true on success. It reads mIsNetworkAvailable, so
        /// frmLicTransfer_Load must have set it first. On success it marks the license as exported
        /// in the registry, the .sys file and the config file.
        /// </summary>
        private bool btnTransfer_Click()
        {
            this.Cursor = System.Windows.Input.Cursors.Wait;
            bool _issuccess = false;

            bool _brefresh = false;

            btn_transfer_lic.IsEnabled = false;
            if (mIsNetworkAvailable)
            {
                try
                {

                    RegistryKey _key = Microsoft.Win32.Registry.CurrentUser;
                    //CreateSubKey opens the specific subkey if it exist and if it doesnt create the subkey. 
                    _key = _key.CreateSubKey(regPath);
                    string _serailkey = string.Empty;
                    if (_key.GetValue("SerialKey") != null)
                    {
                        _serailkey = (string)_key.GetValue("SerialKey");
                    }

                    DordeZa.GetLicenseBL _clsexportlic = new DordeZa.GetLicenseBL();
                    // The result is a string that must parse as an integer. Any non-zero value
                    // counts as success: "1" succeeds, "0" fails with a cleared log, and a
                    // non-numeric result throws FormatException, which the catch below reports.
                    var _strresult = _clsexportlic.export(_serailkey);
                    int _exportresult = Convert.ToInt32(_strresult);
                    if (_exportresult != 0)
                    {
                        this.Cursor = System.Windows.Input.Cursors.Arrow;
                        RichTextLog.Document.Blocks.Clear();
                        AppendToRichTextBox(RichTextLog, "Avregistrering av " + Vars.vvscaption + " har genomförts.\nIxdeRo licensen på denna dator är borttagen. Nu kan ni installera och registrera denna licens av " + Vars.vvscaption + " Serial no: " + _serailkey + " på annan dator. ");
                        _brefresh = true;
                        _issuccess = true;
                        StackPanelFinishTransfer.Visibility = System.Windows.Visibility.Visible;


                    }
                    else
                    {
                        // Appending "" queues a select-all clear, so the log ends empty and the
                        // method returns false.
                        RichTextLog.Document.Blocks.Clear();
                        AppendToRichTextBox(RichTextLog, "");
                    }
                }
                catch (Exception ex)
                {
                    this.Cursor = System.Windows.Input.Cursors.Arrow;
                    RichTextLog.Document.Blocks.Clear();
                    AppendToRichTextBox(RichTextLog, "Error data not sent to server " + ex.Message);
                }
            }
            else
            {
                try
                {
                    // Offline, copying the license data to the clipboard counts as success. The
                    // user is told to send it by mail for manual handling.
                    setclipboard();

                    RichTextLog.Document.Blocks.Clear();
                    AppendToRichTextBox(RichTextLog, Vars.vvscaption + " licens är bortagen från denna dator.\nSkicka licens uppgifter(urklipp eller som fil) till registrera@vendor.example. Hanteringen sker manuellt och kan ta upp till 2 arbetsdagar.");

                    _issuccess = true;

                    this.Cursor = System.Windows.Input.Cursors.Arrow;
                }
                catch (Exception ex)
                {
                    this.Cursor = System.Windows.Input.Cursors.Arrow;
                    RichTextLog.Document.Blocks.Clear();
                    AppendToRichTextBox(RichTextLog, "Error copy to clipboard " + ex.Message);
                }
            }

            // These flags make later calls to TransferLicOtherComputer and
            // TransferLicOtherComputerNoInternet treat the license as unregistered, because
            // Exported is "True". SerialKey is left in place.
            if (_issuccess)
            {
                RegistryKey _RegKey = Microsoft.Win32.Registry.CurrentUser;

                //CreateSubKey opens the specific subkey if it exist and if it doesnt create the subkey. 
                _RegKey = _RegKey.CreateSubKey(regPath);
                _RegKey.SetValue("Registered", "false");
                _RegKey.SetValue("Password", string.Empty);
                _RegKey.SetValue("Black", "True");
                _RegKey.SetValue("Exported", "True");

                // Repeats the same four values in each hive under HKEY_USERS. A hive that lacks
                // regPath returns null from OpenSubKey and is skipped, and errors for one hive are
                // swallowed so the loop goes on.
                RegistryKey k = Microsoft.Win32.Registry.Users;

                string[] subKeyNames = k.GetSubKeyNames();
                foreach (string Vkns in subKeyNames)
                {
                    RegistryKey _key = null;
                    try
                    {
                        _key = k.OpenSubKey(Vkns + "\\" + regPath, true);

                    }
                    catch (Exception) { }
                    if (_key != null)
                    {
                        try
                        {
                            _key.SetValue("Registered", "false");
                            _key.SetValue("Password", string.Empty);
                            _key.SetValue("Black", "True");
                            _key.SetValue("Exported", "True");

                        }
                        catch (Exception) { }
                    }
                }



                // GetStartAppPath can end the process when the install log is missing, and it is
                // called again when saving. If deserialising gives null, this file is left
                // unchanged.
                var _eldirektfullname = GetStartAppPath() + "\\" + Vars.eldirektfilename + ".sys";

                IxdeRoRegistry _readregistry = GblVal.DeserialiseObject<IxdeRoRegistry>(_eldirektfullname);

                if (_readregistry != null)
                {
                    _readregistry.Registered = "false";
                    _readregistry.Password = string.Empty;
                    _readregistry.Black = "true";
                    // The file records the domain and user name of whoever ran the export.
                    _readregistry.WindowsUserName = Environment.UserDomainName + "\\" + Environment.UserName;

                    GblVal.SerialiseObject<IxdeRoRegistry>(_readregistry, GetStartAppPath() + "\\" + Vars.eldirektfilename + ".sys");
                }

                // Sets Registered to "false" and Exported to "true" in the LT.config add elements.
                // Keys are compared in lower case, so "Registered" and "registered" both match,
                // and only the first match changes.
                XmlDocument doc = new XmlDocument();
                doc.Load(IxdeRoInstallationpath + "\\" + Vars.vvsfilename + "LT.config");

                var _nodelist = doc.GetElementsByTagName("add");

                var _addregistered = _nodelist.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "registered").FirstOrDefault();
                _addregistered.Attributes["value"].Value = "false";

                var _addexported = _nodelist.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "exported").FirstOrDefault();
                _addexported.Attributes["value"].Value = "true";

                doc.Save(IxdeRoInstallationpath + "\\" + Vars.vvsfilename + "LT.config");

            }

            // Exceptions from the .sys and config updates are not caught here. They reach the
            // caller after the registry has already been changed.
            return _issuccess;
        }
    }
}
