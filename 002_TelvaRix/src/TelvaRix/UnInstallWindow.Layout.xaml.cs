/*
 * Builds the maintenance window's whole visual tree in code and wires its events.
 * InitializeComponent creates each panel (login, failed update, licence transfer, the dashboard
 * with its extend, uninstall, repair and update sections, the updater, side menu, footer and
 * header), puts them under one root Grid inside border1, and attaches Click, Checked and keyboard
 * handlers. Each element is kept in an internal field so the rest of the class can show, hide and
 * fill it. Small helpers drive the extend-licence progress bar and label. ExtendLicenseResult and
 * the private delegates describe work that is given the window's Dispatcher along with the
 * controls it updates.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;

namespace TelvaRix
{
    public partial class UnInstallWindow : Window
    {
        #region layout

        /// <summary>
        /// Every field below is assigned only in InitializeComponent, so each stays null until that
        /// method has run and must not be touched earlier.
        /// </summary>
        internal Border border1;
        internal Grid gridMain;
        internal Grid parentgridLogin;
        internal Border borderlogin;
        internal Grid gridLogin;
        internal TextBox txtUsername;
        internal PasswordBox txtPassword;
        internal Button loginbutton;
        internal Label lblValidation;
        internal Grid parentgridUpdateFailed;
        internal Border border222;
        internal Grid gridUpdateFailed;
        internal Label lblgridUpdateFailed;
        internal TextBlock lblUpdateFailed;
        internal Button UpdatedSetupDownloadLink;
        internal TextBlock lblUpdateFailed1;
        internal Grid parentgridTransferLic;
        internal Border border111;
        internal Grid gridTransferLic;
        internal Label lblExportTransfer;
        internal Button btn_transfer_lic;
        internal RichTextBox RichTextLog;
        internal StackPanel StackPanelFinishTransfer;
        internal Button FinishTransfer;
        internal Button OpenIxdeRoELLT;
        internal Button btnSaveFinishTransfer;
        internal Grid alluninstallbuttons;
        internal Border border11;
        internal Grid gridUnInstall;
        internal Grid gridExtendLic;
        internal ColumnDefinition lblregisterColumn;
        internal Label lbl_register;
        internal Label lbl_register_;
        internal Label lbl_registered;
        internal TextBox lbl_registered_serialno;
        internal Label lbl_registered_;
        internal Grid gridExtendLic1;
        internal Button btn_ExtendLic;
        internal TextBlock lbl_extend;
        internal Grid gridextendlicprogress;
        internal Border borderuextendlic;
        internal StackPanel stackPanelextenlic;
        internal Label lblExtendLicense;
        internal Label lbl_ExtendLicProgress;
        internal ProgressBar progressBarExtendLic;
        internal StackPanel LicenseExtendLabel;
        internal Label lbl_ExtendLicMessage;
        internal Button LicenseExtendLabelClose;
        internal StackPanel speedtestprogress;
        internal ProgressBar progressBarReg;
        internal Grid gridOpenIxdeRoApp;
        internal ColumnDefinition lbluninstallColumn;
        internal Label lbl_uninstall;
        internal Grid griduninstallopencadapp;
        internal Button btn_startapp;
        internal Label lbl_startapp;
        internal StackPanel lblUninstallRadioButtons;
        internal RadioButton radioUninstallthisComputer;
        internal RadioButton radioUninstallOtherComputer;
        internal Grid griduninstall;
        internal Border border12;
        internal StackPanel stackpanelyesno;
        internal Label lbl_Status;
        internal Label lbl_Status2;
        internal Button btn_yes;
        internal Button btn_no;
        internal Grid griduninstallprogress;
        internal Border borderu1;
        internal StackPanel stackPanel1;
        internal Label lblUninstall;
        internal Label lbl_Progress;
        internal ProgressBar progressBar1;
        internal StackPanel lbl_lictransfer;
        internal StackPanel lblRadioButtons;
        internal RadioButton radiothisComputer;
        internal RadioButton radioOtherComputer;
        internal RadioButton radioOtherComputerNoInternet;
        internal Button BtnMore;
        internal Label lbl_repair;
        internal Button FinishTransferRepair;
        internal Button OpenIxdeRoELLTRepair;
        internal Label lblCheckForUpdates;
        internal Button FinishUpdates;
        internal Button OpenIxdeRoELLTUpdates;
        internal Grid parentUpdater;
        internal Border border0111;
        internal Grid gridUpdate;
        internal Grid gridUpdating;
        internal Label lblTitle;
        internal Label lblStatus;
        internal ProgressBar progressBar2;
        internal Label lblLog;
        internal Grid gridcheckforupdate;
        internal Label lbllabel1;
        internal Label lbllblInfo;
        internal Label lbyesno;
        internal Button btn_update_yes;
        internal Button btn_update_no;
        internal Button btn_registered;
        internal Button btn_register;
        internal Button btn_transfer;
        internal Button btn_repair;
        internal Button btn_check_updates;
        internal Button btn_uninstall;
        internal Grid grid_Buttons;
        internal Label lblcompiledate;
        internal Label lblVersion;
        internal Label lblhyperlink;
        internal Hyperlink hyperlink;
        internal Grid grid_Top;
        internal Button btn_Exit;
        internal Image vvslogo;
        internal Label lbl_main;
        internal Label lbl_main1;
        internal Label lbl_main2;
        internal Grid gridRegistera;
        internal Label lbl_Header;

        /// <summary>
        /// Children of layoutRoot get no Row or Column, so they all share the first cell, and WPF
        /// draws later children above earlier ones. The add order therefore sets the stacking:
        /// gridMain is lowest, then the dashboard, updater, menu and footer, with grid_Top and
        /// gridRegistera on top. Reordering the Add calls changes which panel covers which.
        /// </summary>
        public void InitializeComponent()
        {
            Loaded += Window_Loaded;
            ContentRendered += Window_ContentRendered;
            KeyDown += Window_KeyDown;
            KeyUp += Window_KeyUp;

            var layoutRoot = new Grid();
            border1 = new Border { Child = layoutRoot };
            Content = border1;

            // login
            gridMain = new Grid();
            parentgridLogin = new Grid();
            gridLogin = new Grid();
            borderlogin = new Border { Child = gridLogin };
            parentgridLogin.Children.Add(borderlogin);
            txtUsername = new TextBox();
            txtUsername.LostFocus += txtUsername_LostFocus;
            txtPassword = new PasswordBox();
            txtPassword.PasswordChanged += txtPassword_PasswordChanged;
            txtPassword.KeyUp += txtPassword_KeyUp;
            loginbutton = new Button();
            loginbutton.Click += loginbutton_Click;
            lblValidation = new Label();
            gridLogin.Children.Add(txtUsername);
            gridLogin.Children.Add(txtPassword);
            gridLogin.Children.Add(loginbutton);
            gridLogin.Children.Add(lblValidation);
            gridMain.Children.Add(parentgridLogin);

            // update failed
            parentgridUpdateFailed = new Grid();
            gridUpdateFailed = new Grid();
            border222 = new Border { Child = gridUpdateFailed };
            parentgridUpdateFailed.Children.Add(border222);
            lblgridUpdateFailed = new Label();
            lblUpdateFailed = new TextBlock();
            UpdatedSetupDownloadLink = new Button();
            UpdatedSetupDownloadLink.Click += downloadlink_Click;
            lblUpdateFailed1 = new TextBlock();
            gridUpdateFailed.Children.Add(lblgridUpdateFailed);
            gridUpdateFailed.Children.Add(lblUpdateFailed);
            gridUpdateFailed.Children.Add(UpdatedSetupDownloadLink);
            gridUpdateFailed.Children.Add(lblUpdateFailed1);
            gridMain.Children.Add(parentgridUpdateFailed);

            // licence transfer
            parentgridTransferLic = new Grid();
            gridTransferLic = new Grid();
            border111 = new Border { Child = gridTransferLic };
            parentgridTransferLic.Children.Add(border111);
            lblExportTransfer = new Label();
            btn_transfer_lic = new Button();
            btn_transfer_lic.Click += btn_transfer_lic_Click;
            RichTextLog = new RichTextBox();
            StackPanelFinishTransfer = new StackPanel();
            FinishTransfer = new Button();
            FinishTransfer.Click += FinishTransfer_Click;
            OpenIxdeRoELLT = new Button();
            OpenIxdeRoELLT.Click += OpenIxdeRoELLT_Click;
            btnSaveFinishTransfer = new Button();
            btnSaveFinishTransfer.Click += btnSave_Click;
            StackPanelFinishTransfer.Children.Add(FinishTransfer);
            StackPanelFinishTransfer.Children.Add(OpenIxdeRoELLT);
            StackPanelFinishTransfer.Children.Add(btnSaveFinishTransfer);
            gridTransferLic.Children.Add(lblExportTransfer);
            gridTransferLic.Children.Add(btn_transfer_lic);
            gridTransferLic.Children.Add(RichTextLog);
            gridTransferLic.Children.Add(StackPanelFinishTransfer);
            gridMain.Children.Add(parentgridTransferLic);
            layoutRoot.Children.Add(gridMain);

            // dashboard
            alluninstallbuttons = new Grid();
            gridUnInstall = new Grid();
            border11 = new Border { Child = gridUnInstall };
            alluninstallbuttons.Children.Add(border11);

            gridExtendLic = new Grid();
            lblregisterColumn = new ColumnDefinition();
            gridExtendLic.ColumnDefinitions.Add(lblregisterColumn);
            lbl_register = new Label();
            lbl_register_ = new Label();
            lbl_registered = new Label();
            lbl_registered_serialno = new TextBox();
            lbl_registered_ = new Label();
            gridExtendLic1 = new Grid();
            btn_ExtendLic = new Button();
            btn_ExtendLic.Click += btn_ExtendLic_Click;
            lbl_extend = new TextBlock();
            gridExtendLic1.Children.Add(btn_ExtendLic);
            gridExtendLic1.Children.Add(lbl_extend);
            gridExtendLic.Children.Add(lbl_register);
            gridExtendLic.Children.Add(lbl_register_);
            gridExtendLic.Children.Add(lbl_registered);
            gridExtendLic.Children.Add(lbl_registered_serialno);
            gridExtendLic.Children.Add(lbl_registered_);
            gridExtendLic.Children.Add(gridExtendLic1);
            gridUnInstall.Children.Add(gridExtendLic);

            gridextendlicprogress = new Grid();
            stackPanelextenlic = new StackPanel();
            borderuextendlic = new Border { Child = stackPanelextenlic };
            gridextendlicprogress.Children.Add(borderuextendlic);
            lblExtendLicense = new Label();
            lbl_ExtendLicProgress = new Label();
            progressBarExtendLic = new ProgressBar();
            LicenseExtendLabel = new StackPanel();
            lbl_ExtendLicMessage = new Label();
            LicenseExtendLabelClose = new Button();
            LicenseExtendLabelClose.Click += LicenseExtendLabelClose_Click;
            LicenseExtendLabel.Children.Add(lbl_ExtendLicMessage);
            LicenseExtendLabel.Children.Add(LicenseExtendLabelClose);
            stackPanelextenlic.Children.Add(lblExtendLicense);
            stackPanelextenlic.Children.Add(lbl_ExtendLicProgress);
            stackPanelextenlic.Children.Add(progressBarExtendLic);
            gridextendlicprogress.Children.Add(LicenseExtendLabel);
            gridUnInstall.Children.Add(gridextendlicprogress);

            speedtestprogress = new StackPanel();
            progressBarReg = new ProgressBar();
            speedtestprogress.Children.Add(progressBarReg);
            gridUnInstall.Children.Add(speedtestprogress);

            gridOpenIxdeRoApp = new Grid();
            lbluninstallColumn = new ColumnDefinition();
            gridOpenIxdeRoApp.ColumnDefinitions.Add(lbluninstallColumn);
            lbl_uninstall = new Label();
            griduninstallopencadapp = new Grid();
            btn_startapp = new Button();
            btn_startapp.Click += btn_startapp_Click;
            lbl_startapp = new Label();
            griduninstallopencadapp.Children.Add(btn_startapp);
            griduninstallopencadapp.Children.Add(lbl_startapp);
            lblUninstallRadioButtons = new StackPanel();
            radioUninstallthisComputer = new RadioButton();
            radioUninstallthisComputer.Checked += radioUninstallthisComputer_Checked;
            radioUninstallOtherComputer = new RadioButton();
            radioUninstallOtherComputer.Checked += radioUninstallOtherComputer_Checked;
            lblUninstallRadioButtons.Children.Add(radioUninstallthisComputer);
            lblUninstallRadioButtons.Children.Add(radioUninstallOtherComputer);
            gridOpenIxdeRoApp.Children.Add(lbl_uninstall);
            gridOpenIxdeRoApp.Children.Add(griduninstallopencadapp);
            gridOpenIxdeRoApp.Children.Add(lblUninstallRadioButtons);
            gridUnInstall.Children.Add(gridOpenIxdeRoApp);

            griduninstall = new Grid();
            stackpanelyesno = new StackPanel();
            border12 = new Border { Child = stackpanelyesno };
            griduninstall.Children.Add(border12);
            lbl_Status = new Label();
            lbl_Status2 = new Label();
            btn_yes = new Button();
            btn_yes.Click += btn_yes_Click;
            btn_no = new Button();
            btn_no.Click += btn_no_Click;
            stackpanelyesno.Children.Add(lbl_Status);
            stackpanelyesno.Children.Add(lbl_Status2);
            stackpanelyesno.Children.Add(btn_yes);
            stackpanelyesno.Children.Add(btn_no);
            gridUnInstall.Children.Add(griduninstall);

            griduninstallprogress = new Grid();
            stackPanel1 = new StackPanel();
            borderu1 = new Border { Child = stackPanel1 };
            griduninstallprogress.Children.Add(borderu1);
            lblUninstall = new Label();
            lbl_Progress = new Label();
            progressBar1 = new ProgressBar();
            stackPanel1.Children.Add(lblUninstall);
            stackPanel1.Children.Add(lbl_Progress);
            stackPanel1.Children.Add(progressBar1);
            gridUnInstall.Children.Add(griduninstallprogress);

            lbl_lictransfer = new StackPanel();
            lblRadioButtons = new StackPanel();
            radiothisComputer = new RadioButton();
            radiothisComputer.Checked += radiothisComputer_Checked;
            radioOtherComputer = new RadioButton();
            radioOtherComputer.Checked += radioOtherComputer_Checked;
            radioOtherComputerNoInternet = new RadioButton();
            radioOtherComputerNoInternet.Checked += radioOtherComputerNoInternet_Checked;
            lblRadioButtons.Children.Add(radiothisComputer);
            lblRadioButtons.Children.Add(radioOtherComputer);
            lblRadioButtons.Children.Add(radioOtherComputerNoInternet);
            BtnMore = new Button();
            BtnMore.Click += BtnMore_Click;
            lbl_lictransfer.Children.Add(new TextBlock { Text = "Flytta licens till denna eller annan dator" });
            lbl_lictransfer.Children.Add(BtnMore);
            gridUnInstall.Children.Add(lbl_lictransfer);
            gridUnInstall.Children.Add(lblRadioButtons);

            lbl_repair = new Label();
            FinishTransferRepair = new Button();
            FinishTransferRepair.Click += FinishTransfer_Click;
            OpenIxdeRoELLTRepair = new Button();
            OpenIxdeRoELLTRepair.Click += OpenIxdeRoELLT_Click;
            gridUnInstall.Children.Add(lbl_repair);
            gridUnInstall.Children.Add(FinishTransferRepair);
            gridUnInstall.Children.Add(OpenIxdeRoELLTRepair);

            lblCheckForUpdates = new Label();
            FinishUpdates = new Button();
            FinishUpdates.Click += FinishTransfer_Click;
            OpenIxdeRoELLTUpdates = new Button();
            OpenIxdeRoELLTUpdates.Click += OpenIxdeRoELLT_Click;
            gridUnInstall.Children.Add(lblCheckForUpdates);
            gridUnInstall.Children.Add(FinishUpdates);
            gridUnInstall.Children.Add(OpenIxdeRoELLTUpdates);

            // rows RowIndex selects: 0 register/extend, 1 licence transfer, 2 repair, 3 updates, 4 uninstall
            for (int row = 0; row < 5; row++)
                gridUnInstall.RowDefinitions.Add(new RowDefinition());
            foreach (UIElement e in new UIElement[] { lbl_lictransfer, lblRadioButtons })
                Grid.SetRow(e, 1);
            foreach (UIElement e in new UIElement[] { lbl_repair, FinishTransferRepair, OpenIxdeRoELLTRepair })
                Grid.SetRow(e, 2);
            foreach (UIElement e in new UIElement[] { lblCheckForUpdates, FinishUpdates, OpenIxdeRoELLTUpdates })
                Grid.SetRow(e, 3);
            foreach (UIElement e in new UIElement[] { gridOpenIxdeRoApp, griduninstall, griduninstallprogress })
                Grid.SetRow(e, 4);
            // in rows 2 and 3 the text keeps to the top, the start button to the bottom left and
            // "Avsluta" to the bottom right
            lbl_repair.VerticalAlignment = lblCheckForUpdates.VerticalAlignment = VerticalAlignment.Top;
            foreach (Button b in new Button[] { FinishTransferRepair, OpenIxdeRoELLTRepair, FinishUpdates, OpenIxdeRoELLTUpdates })
                b.VerticalAlignment = VerticalAlignment.Bottom;
            OpenIxdeRoELLTRepair.HorizontalAlignment = OpenIxdeRoELLTUpdates.HorizontalAlignment = HorizontalAlignment.Left;
            FinishTransferRepair.HorizontalAlignment = FinishUpdates.HorizontalAlignment = HorizontalAlignment.Right;
            layoutRoot.Children.Add(alluninstallbuttons);

            // updater
            parentUpdater = new Grid();
            gridUpdate = new Grid();
            border0111 = new Border { Child = gridUpdate };
            parentUpdater.Children.Add(border0111);
            gridUpdating = new Grid();
            lblTitle = new Label();
            lblStatus = new Label();
            progressBar2 = new ProgressBar();
            lblLog = new Label();
            gridUpdating.Children.Add(lblTitle);
            gridUpdating.Children.Add(lblStatus);
            gridUpdating.Children.Add(progressBar2);
            gridUpdating.Children.Add(lblLog);
            gridUpdate.Children.Add(gridUpdating);
            gridcheckforupdate = new Grid();
            lbllabel1 = new Label();
            lbllblInfo = new Label();
            lbyesno = new Label();
            btn_update_yes = new Button();
            btn_update_yes.Click += btn_update_yes_Click;
            btn_update_no = new Button();
            btn_update_no.Click += btn_update_no_Click;
            gridcheckforupdate.Children.Add(lbllabel1);
            gridcheckforupdate.Children.Add(lbllblInfo);
            gridcheckforupdate.Children.Add(lbyesno);
            gridcheckforupdate.Children.Add(btn_update_yes);
            gridcheckforupdate.Children.Add(btn_update_no);
            gridUpdate.Children.Add(gridcheckforupdate);
            layoutRoot.Children.Add(parentUpdater);

            // one row per child, in the order added, so that none covers another
            foreach (Grid g in new Grid[] { gridLogin, gridUpdateFailed, gridTransferLic, griduninstallopencadapp, gridUpdating, gridcheckforupdate, gridExtendLic, gridExtendLic1, gridOpenIxdeRoApp })
                for (int row = 0; row < g.Children.Count; row++)
                {
                    g.RowDefinitions.Add(new RowDefinition());
                    Grid.SetRow(g.Children[row], row);
                }

            // menu
            var menuPanel = new StackPanel();
            btn_registered = new Button();
            btn_register = new Button();
            btn_register.Click += btn_register_Click;
            btn_transfer = new Button();
            btn_transfer.Click += btn_transfer_Click;
            btn_repair = new Button();
            btn_repair.Click += btn_repair_Click;
            btn_check_updates = new Button();
            btn_check_updates.Click += btn_check_updates_Click;
            btn_uninstall = new Button();
            btn_uninstall.Click += btn_uninstall_Click;
            menuPanel.Children.Add(btn_registered);
            menuPanel.Children.Add(btn_register);
            menuPanel.Children.Add(btn_transfer);
            menuPanel.Children.Add(btn_repair);
            menuPanel.Children.Add(btn_check_updates);
            menuPanel.Children.Add(btn_uninstall);
            layoutRoot.Children.Add(menuPanel);

            // footer
            grid_Buttons = new Grid();
            lblcompiledate = new Label();
            lblVersion = new Label();
            hyperlink = new Hyperlink();
            hyperlink.Click += hyperlink_Click;
            lblhyperlink = new Label { Content = new TextBlock(hyperlink) };
            grid_Buttons.Children.Add(lblcompiledate);
            grid_Buttons.Children.Add(lblVersion);
            grid_Buttons.Children.Add(lblhyperlink);
            layoutRoot.Children.Add(grid_Buttons);

            // header
            grid_Top = new Grid();
            btn_Exit = new Button();
            btn_Exit.Click += btn_Exit_Click;
            vvslogo = new Image();
            lbl_main = new Label();
            lbl_main1 = new Label();
            lbl_main2 = new Label();
            grid_Top.Children.Add(btn_Exit);
            grid_Top.Children.Add(vvslogo);
            grid_Top.Children.Add(lbl_main);
            grid_Top.Children.Add(lbl_main1);
            grid_Top.Children.Add(lbl_main2);
            layoutRoot.Children.Add(grid_Top);

            gridRegistera = new Grid();
            lbl_Header = new Label();
            gridRegistera.Children.Add(lbl_Header);
            layoutRoot.Children.Add(gridRegistera);

            // start state: the panels the handlers show later start hidden
            foreach (UIElement e in new UIElement[] { parentgridLogin, parentgridUpdateFailed, parentgridTransferLic, gridextendlicprogress, LicenseExtendLabel, speedtestprogress,
                lblUninstallRadioButtons, griduninstall, griduninstallprogress, lblRadioButtons, FinishTransferRepair, OpenIxdeRoELLTRepair, FinishUpdates, OpenIxdeRoELLTUpdates,
                parentUpdater, gridUpdating, gridcheckforupdate, gridRegistera })
                e.Visibility = Visibility.Hidden;

            // the header, menu and footer keep to their edge, so their stretched buttons and labels
            // do not lie over the dashboard and take its clicks
            grid_Top.VerticalAlignment = VerticalAlignment.Top;
            btn_Exit.HorizontalAlignment = HorizontalAlignment.Right;
            menuPanel.HorizontalAlignment = HorizontalAlignment.Left;
            grid_Buttons.VerticalAlignment = VerticalAlignment.Bottom;

            // captions the code does not set itself
            loginbutton.Content = "Logga in";
            lblgridUpdateFailed.Content = "Uppdatering";
            btn_transfer_lic.Content = "Exportera licens";
            FinishTransfer.Content = FinishTransferRepair.Content = FinishUpdates.Content = "Avsluta";
            OpenIxdeRoELLTRepair.Content = OpenIxdeRoELLTUpdates.Content = "Starta IxdeRo EL LT";
            btnSaveFinishTransfer.Content = "Skapa returfil för licens";
            btn_ExtendLic.Content = lblExtendLicense.Content = "Förläng licensperiod";
            lbl_extend.Text = "Förläng licensperioden";
            LicenseExtendLabelClose.Content = "Stäng";
            lbl_uninstall.Content = "Avinstallera IxdeRo EL LT";
            btn_startapp.Content = "Starta";
            lbl_startapp.Content = "Starta IxdeRo EL LT";
            radioUninstallthisComputer.Content = "Avinstallera från denna dator";
            radioUninstallOtherComputer.Content = "Avinstallera och flytta licens till annan dator";
            lbl_Status2.Content = "Vill ni fortsätta?";
            btn_yes.Content = btn_update_yes.Content = "Ja";
            btn_no.Content = btn_update_no.Content = "Nej";
            lblUninstall.Content = "Avinstallerar";
            radiothisComputer.Content = "Flytta licens till denna dator";
            radioOtherComputer.Content = "Flytta licens till annan dator";
            radioOtherComputerNoInternet.Content = "Flytta licens till annan dator utan internet";
            BtnMore.Content = "Mer information";
            lbl_repair.Content = "Reparera installationen av IxdeRo EL LT";
            lblCheckForUpdates.Content = "Sök efter uppdateringar av IxdeRo EL LT";
            lblTitle.Content = "Uppdaterar IxdeRo EL LT";
            lbyesno.Content = "Vill ni uppdatera nu?";
            btn_registered.Content = "Registrerad";
            btn_register.Content = "Registrera";
            btn_transfer.Content = "Flytta licens";
            btn_repair.Content = "Reparera";
            btn_check_updates.Content = "Sök uppdateringar";
            btn_uninstall.Content = "Avinstallera";
            hyperlink.Inlines.Add("www.vendor.example");
            btn_Exit.Content = "X";
            lbl_main.Content = "IxdeRo EL LT";
        }

        #endregion

        #region extend licence progress

        /// <summary>
        /// The bar's Maximum is never set here, so it keeps the ProgressBar default of 100, and 50
        /// fills it halfway.
        /// </summary>
        private void SetExtendLicProgressHalf()
        {
            SetProgressBarValue(progressBarExtendLic, 50d);
        }

        private void ShowSavingLicenseInformation()
        {
            UpdateProgress(lbl_ExtendLicProgress, "Sparar licensinformation…");
        }

        /// <summary>
        /// With the default Maximum of 100, this value fills the bar completely.
        /// </summary>
        private void SetExtendLicProgressFull()
        {
            SetProgressBarValue(progressBarExtendLic, 100d);
        }

        private void ShowSavedLicenseInformation()
        {
            UpdateProgress(lbl_ExtendLicProgress, "Sparar licensinformation…");
        }

        /// <summary>
        /// Outcome returned by AsyncExtendLicenseOnline. Result is the success flag, and Exception
        /// and Reason can carry detail alongside it.
        /// </summary>
        public class ExtendLicenseResult
        {
            public bool Result { get; set; }
            public Exception Exception { get; set; }
            public string Reason { get; set; }
        }

        #endregion

        /// <summary>
        /// Each signature takes a Dispatcher because WPF controls may only be changed on the thread
        /// that created them. Work that runs elsewhere has to post its updates to the progress bars
        /// and labels through that dispatcher.
        /// </summary>
        private delegate string AsyncCleanup(ProgressBar uiprogress, Dispatcher dispatcher);
        private delegate bool AsyncCopyfile(ProgressBar progressbar, Label progresslbl, Dispatcher dispatcher);
        private delegate ExtendLicenseResult AsyncExtendLicenseOnline(string filename, ProgressBar progressbar, Label progresslbl, Dispatcher dispatcher);
        private delegate bool AsyncUnInstall(Dispatcher dispatcher);
    }
}
