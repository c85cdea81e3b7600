using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml.Linq;

namespace TelvaRix
{
    /// <summary>
    /// Interaction logic for UninstallWindow.xaml
    /// </summary>
    public partial class UnInstallWindow : Window
    {
        /// <summary>
        /// Static, so one reference is shared by every instance of the window rather than belonging
        /// to each one.
        /// </summary>
        static UnInstallWindow _view;
        /// <summary>
        /// Starts null; code that reads it before it is assigned has no install folder to work
        /// with.
        /// </summary>
        string IxdeRoInstallationpath = null;
        string CurrentProductName = null;

        /// <summary>
        /// Like the product name above, this stays null until it is assigned.
        /// </summary>
        string CurrentCADProductPath = null;

        /// <summary>
        /// Public, so other code can read or replace the loaded manifest; it is null until one is
        /// loaded.
        /// </summary>
        public XDocument m_manifest = null;
        System.IO.FileInfo mpsluninstFinfo = null;

        /// <summary>
        /// Starts at zero, the first row.
        /// </summary>
        int RowIndex = 0;

        /// <summary>
        /// Starts false until it is set.
        /// </summary>
        bool ControlKey = false;

        /// <summary>
        /// Static, so the text is shared across all instances of the window, not kept per window.
        /// </summary>
        static string lblMessage = null;

        /// <summary>
        /// Static and false by default; like the message above, it is shared by every instance.
        /// </summary>
        static bool lblprogressbool = false;

        /// <summary>
        /// Stays null until a license extension produces a result, so readers must allow for null.
        /// </summary>
        ExtendLicenseResult resultExtended = null;

        /// <summary>
        /// These internal fields hold the window's named controls. Each is null until assigned, so
        /// touching one before the window is set up will throw.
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
        /// <summary>
        /// A RichTextBox, so log output goes into its document as blocks rather than into a plain
        /// Text property.
        /// </summary>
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
        /// <summary>
        /// A Hyperlink is a text element, not a control, so it lives inside the label's content
        /// rather than in the layout grids.
        /// </summary>
        internal Hyperlink hyperlink;
        internal Grid grid_Top;
        internal Button btn_Exit;
        internal Image vvslogo;
        internal Label lbl_main;
        internal Label lbl_main1;
        internal Label lbl_main2;
        internal Grid gridRegistera;
        internal Label lbl_Header;
    }
}
