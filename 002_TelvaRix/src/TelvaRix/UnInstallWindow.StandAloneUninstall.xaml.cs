/*
 * Runs the stand-alone uninstall and license-extension side of UnInstallWindow. It drives an
 * uninstall through a TelmeNix form, copies registration values into the current user's registry
 * key, and reads Exported and Expired flags from the user hives under HKEY_USERS. The event
 * handlers switch the window's panels, open a hidden admin login on Ctrl+1, and run license
 * extension: a day count picks the prompt, then an online or offline extension runs through a
 * delegate's BeginInvoke. The completion callback stores its outcome in the shared fields
 * lblprogressbool, resultExtended and lblMessage, and a new thread posts the label update back
 * through the window's Dispatcher. After a cancel or error, several handlers call Window_Loaded to
 * put the window back in its starting state.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using System.Reflection;
using System.ComponentModel;
using System.Configuration;
using System.Threading;
using System.Xml;
using TelvaRix.Class;
using DordeZa;
using System.IO;
using Microsoft.Win32;
using System.Diagnostics;
using System.Runtime.Remoting.Messaging;
using System.Windows.Threading;
using System.Net.NetworkInformation;
using System.Text;
using System.Management;

namespace TelvaRix
{
    /// <summary>
    /// Interaction logic for UnInstallWindow.xaml
    /// </summary>
    public partial class UnInstallWindow : Window
    {
        #region Stand alone Uninstall Methods

        /// <summary>
        /// Runs an uninstall without showing the TelmeNix form. It calls Form1_Load and then
        /// FillProductList directly, so the checked list is filled before it is read. It sorts the
        /// checked product names and passes the first to button1_Click, whose string is returned.
        /// For example, with "B" and "A" checked, only "A" is uninstalled. With nothing checked,
        /// FirstOrDefault gives null and null is passed on.
        /// </summary>
        string CleanUp(ProgressBar uiprogress,Dispatcher _dispatcher)
        {
            TelmeNix.frmMain uninstall = new TelmeNix.frmMain();
            // The caller's dispatcher is set before Form1_Load and button1_Click run, so both of
            // them see it.
            uninstall.dispatcher = _dispatcher;

            uninstall.Form1_Load(null, null);
            uninstall.FillProductList();

            var Products = uninstall.uninstallprograms.CheckedItems.Cast<string>().ToList();
            string value = null;
            var Product = Products.OrderBy(a => a).ToArray().FirstOrDefault();
            value = uninstall.button1_Click(uiprogress, Product);

            return value;
        }

        /// <summary>
        /// Returns the installed UI executable loaded into the current AppDomain, or null when that
        /// file is not on disk. The path is InstalledCurrentCADProductPath plus a backslash,
        /// eldirektfilename and "UI.exe".
        /// </summary>
        private System.Reflection.Assembly GetAssemblyExe()
        {
            System.AppDomainSetup setup = new System.AppDomainSetup();
            setup.ShadowCopyFiles = "true";

            // Turns on shadow copying for the current domain before any assembly below is loaded.
            AppDomain.CurrentDomain.SetShadowCopyFiles();
            AppDomain currentDomain = AppDomain.CurrentDomain;
            string filepath = Vars.InstalledCurrentCADProductPath + "\\" + Vars.eldirektfilename + "UI.exe";
            System.Reflection.Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
            
            if (System.IO.File.Exists(filepath))
            {
                // The assembly is loaded from a byte array rather than from its path, so the
                // loaded image does not depend on the file on disk.
                byte[] bytes = LoadAssembly.loadFile(filepath);
                System.Reflection.Assembly returnasm = currentDomain.Load(bytes, null);
                // eiutility.dll from the same product folder is loaded by its AssemblyName, so it
                // binds by identity. The Assembly this returns is not kept; only the UI executable
                // is returned.
                currentDomain.Load(System.Reflection.AssemblyName.GetAssemblyName(Vars.InstalledCurrentCADProductPath + "\\eiutility.dll"));
                return returnasm;
                
            }

            

            return null;
        }
        /// <summary>
        /// Deletes the named value (not a subkey) under regPath in HKEY_CURRENT_USER. It returns
        /// true when regPath does not exist, since there is nothing to delete, and true after a
        /// successful delete. Any exception gives false, including the ArgumentException that
        /// DeleteValue throws when the value name is absent.
        /// </summary>
        public bool DeleteKey(string KeyName)
        {
            try
            {
                // Opening the registry key
                RegistryKey rk = Registry.CurrentUser;
                // Open a subKey as read-write
                RegistryKey sk1 = rk.OpenSubKey(regPath, true);
                // If the RegistrySubKey doesn't exist -> (null)
                if (sk1 == null)
                    return true;
                else
                    using (sk1) sk1.DeleteValue(KeyName);

                return true;
            }
            catch (System.Exception) { return false; }
        }
        /// <summary>
        /// Restores registration data into HKEY_CURRENT_USER\regPath. It first deserializes
        /// IxdeRoEL.sys from the folder that holds the given file, then reads GblVal.IxdeRoReg. If
        /// no record is available, it copies the values from the user hive instead.
        /// </summary>
        void CopyRegFromHKUser(System.IO.FileInfo psluninstFinfo)
        {
            RegisterBL rbl = new RegisterBL();
            rbl.DeSerialise1(psluninstFinfo.Directory.FullName + "\\IxdeRoEL.sys");

            // A null record sends the work to CopyValueFromRegistry, and its true/false result is
            // not checked here.
            if (GblVal.IxdeRoReg == null)
            {
                CopyValueFromRegistry();
                return;
            }



            // Fourteen fields are written, from Address to UserName. A null field is written as an
            // empty string, so every one of these value names exists under regPath after the call.
            RFunct.WriteValue(Registry.CurrentUser, regPath, "Address", GblVal.IxdeRoReg.Address == null ? "" : GblVal.IxdeRoReg.Address);

            RFunct.WriteValue(Registry.CurrentUser, regPath, "CADProgram", GblVal.IxdeRoReg.CADProgram == null ? "" : GblVal.IxdeRoReg.CADProgram);

            RFunct.WriteValue(Registry.CurrentUser, regPath, "CompanyName", GblVal.IxdeRoReg.CompanyName == null ? "" : GblVal.IxdeRoReg.CompanyName);

            RFunct.WriteValue(Registry.CurrentUser, regPath, "DaysLeft", GblVal.IxdeRoReg.DaysLeft == null ? "" : GblVal.IxdeRoReg.DaysLeft);

            RFunct.WriteValue(Registry.CurrentUser, regPath, "Email", GblVal.IxdeRoReg.Email == null ? "" : GblVal.IxdeRoReg.Email);

            RFunct.WriteValue(Registry.CurrentUser, regPath, "Install", GblVal.IxdeRoReg.Install == null ? "" : GblVal.IxdeRoReg.Install);

            RFunct.WriteValue(Registry.CurrentUser, regPath, "Password", GblVal.IxdeRoReg.Password == null ? "" : GblVal.IxdeRoReg.Password);

            RFunct.WriteValue(Registry.CurrentUser, regPath, "Phone", GblVal.IxdeRoReg.Phone == null ? "" : GblVal.IxdeRoReg.Phone);

            RFunct.WriteValue(Registry.CurrentUser, regPath, "Registered", GblVal.IxdeRoReg.Registered == null ? "" : GblVal.IxdeRoReg.Registered);

            RFunct.WriteValue(Registry.CurrentUser, regPath, "RegisteredDate", GblVal.IxdeRoReg.RegisteredDate == null ? "" : GblVal.IxdeRoReg.RegisteredDate);

            RFunct.WriteValue(Registry.CurrentUser, regPath, "SerialKey", GblVal.IxdeRoReg.SerialKey == null ? "" : GblVal.IxdeRoReg.SerialKey);

            RFunct.WriteValue(Registry.CurrentUser, regPath, "TotalDays", GblVal.IxdeRoReg.TotalDays == null ? "" : GblVal.IxdeRoReg.TotalDays);

            RFunct.WriteValue(Registry.CurrentUser, regPath, "Use", GblVal.IxdeRoReg.Use == null ? "" : GblVal.IxdeRoReg.Use);

            RFunct.WriteValue(Registry.CurrentUser, regPath, "UserName", GblVal.IxdeRoReg.UserName == null ? "" : GblVal.IxdeRoReg.UserName);
        }
        /// <summary>
        /// Copies every value under HKEY_USERS\&lt;SID&gt;\regPath into the same path under
        /// HKEY_CURRENT_USER, one value name at a time. The SID comes from Vars.getSID. It returns
        /// false on any exception. When the key is missing, OpenSubKey returns null and
        /// GetValueNames throws inside the try, which also gives false.
        /// </summary>
        private bool CopyValueFromRegistry()
        {

            ManagementObjectSearcher c = new ManagementObjectSearcher("SELECT UserName FROM Win32_ComputerSystem");
            ManagementObjectCollection d = c.Get();
            string currentuser = (string)d.Cast<ManagementObject>().First()["UserName"];
            string UserSID = Vars.getSID();
            RegistryKey main = Registry.Users;
            RegistryKey sub = null;
            try
            {
                // The one-argument OpenSubKey opens the key read-only, which is all this method
                // needs, because values are read back through RFunct.ReadValueHKUser.
                sub = main.OpenSubKey(UserSID + "\\" + regPath);
                string[] regkeys = sub.GetValueNames();
                foreach (string regval in regkeys)
                {
                    string keyname = regval;
                    // Each value is read from the SID's hive and written under the same name in
                    // the current user's key, so names that already exist there are written again
                    // with the hive's value.
                    string oldvalue = RFunct.ReadValueHKUser(UserSID, regPath, keyname);

                    RFunct.WriteValue(Registry.CurrentUser, regPath, keyname, oldvalue);
                }
            }
            catch (Exception er)
            {
                return false;
            }



            return true;

        }
        /// <summary>
        /// Reports whether the Exported value under HKEY_USERS\&lt;SID&gt;\regPath reads "true",
        /// ignoring case. A missing value (null) or any other text, such as "yes", gives false.
        /// </summary>
        private bool IsExportedInStandardUser()
        {
            ManagementObjectSearcher c = new ManagementObjectSearcher("SELECT UserName FROM Win32_ComputerSystem");
            ManagementObjectCollection d = c.Get();
            string currentuser = (string)d.Cast<ManagementObject>().First()["UserName"];
            string UserSID = Vars.getSID();
            RegistryKey main = Registry.Users;
            RegistryKey sub = null;
            try
            {
                sub = main.OpenSubKey(UserSID + "\\" + regPath);

            }
            catch (Exception er)
            { }
            string exported = RFunct.ReadValueHKUser(UserSID, regPath, "Exported");

            // ToLower makes the test case-insensitive, so "True" and "TRUE" both count.
            bool isexported = exported != null && exported.ToLower() == "true";


            return isexported;
        }

        /// <summary>
        /// Same test as IsExportedInStandardUser, applied to the Expired value of the SID returned
        /// by Vars.getSID.
        /// </summary>
        private bool IsExpiredInStandardUser()
        {
            ManagementObjectSearcher c = new ManagementObjectSearcher("SELECT UserName FROM Win32_ComputerSystem");
            ManagementObjectCollection d = c.Get();
            string currentuser = (string)d.Cast<ManagementObject>().First()["UserName"];
            string UserSID = Vars.getSID();
            RegistryKey main = Registry.Users;
            RegistryKey sub = null;
            try
            {
                sub = main.OpenSubKey(UserSID + "\\" + regPath);

            }
            catch (Exception er)
            { }
            string expired = RFunct.ReadValueHKUser(UserSID, regPath, "Expired");

            bool isexpired = expired != null && expired.ToLower() == "true";


            return isexpired;
        }
        /// <summary>
        /// Returns true only if every subkey of HKEY_USERS except this SID has Exported equal to
        /// "true", ignoring case. It stops at the first subkey that fails. If the only subkey is
        /// this SID, the loop checks nothing and the result is true. Windows also lists entries
        /// such as .DEFAULT and _Classes keys there, and these are tested like any other subkey.
        /// </summary>
        private bool IsExportedInAllUser()
        {
            ManagementObjectSearcher c = new ManagementObjectSearcher("SELECT UserName FROM Win32_ComputerSystem");
            ManagementObjectCollection d = c.Get();
            string currentuser = (string)d.Cast<ManagementObject>().First()["UserName"];
            string UserSID = Vars.getSID();
            RegistryKey main = Registry.Users;
            string[] subkeyname = main.GetSubKeyNames();
            bool local = true;
            foreach (string sid in subkeyname)
            {
                // The SID match ignores case, so the current user's own hive is skipped even if
                // the casing differs.
                if (UserSID.ToLower() == sid.ToLower())
                    continue;
                RegistryKey sub = Registry.Users;
                RegistryKey Openedsub = null;
                try
                {

                    Openedsub = sub.OpenSubKey(sid + "\\" + regPath);
                }
                catch (Exception er)
                {
                }
                // The value is read by SID through RFunct, so the outcome depends on that read and
                // not on Openedsub.
                string exported = RFunct.ReadValueHKUser(sid, regPath, "Exported");
                bool isexporteddet = exported != null && exported.ToLower() == "true";
                if(!isexporteddet)
                    return false;
            }
            
            return local;
            
        }
        /// <summary>
        /// Same walk as IsExportedInAllUser, but each non-current hive must have Expired equal to
        /// "true" for the result to be true.
        /// </summary>
        private bool IsExpiredInAllUser()
        {
            ManagementObjectSearcher c = new ManagementObjectSearcher("SELECT UserName FROM Win32_ComputerSystem");
            ManagementObjectCollection d = c.Get();
            string currentuser = (string)d.Cast<ManagementObject>().First()["UserName"];
            string UserSID = Vars.getSID();
            RegistryKey main = Registry.Users;
            string[] subkeyname = main.GetSubKeyNames();
            bool local = true;
            foreach (string sid in subkeyname)
            {
                if (UserSID.ToLower() == sid.ToLower())
                    continue;
                RegistryKey sub = Registry.Users;
                RegistryKey Openedsub = null;
                try
                {

                    Openedsub = sub.OpenSubKey(sid + "\\" + regPath);
                }
                catch (Exception er)
                {
                }
                string exported = RFunct.ReadValueHKUser(sid, regPath, "Expired");
                bool isexporteddet = exported != null && exported.ToLower() == "true";
                if (!isexporteddet)
                    return false;
            }

            return local;
        }
        /// <summary>
        /// Probes a file by opening it for read-write with FileShare.None. Any IOException counts
        /// as locked. Exceptions that are not IOException, such as UnauthorizedAccessException, are
        /// not caught and reach the caller.
        /// </summary>
        private bool IsFileLocked(FileInfo file)
        {
            FileStream stream = null;

            try
            {
                stream = file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch (IOException)
            {
                //the file is unavailable because it is:
                //still being written to
                //or being processed by another thread
                //or does not exist (has already been processed)
                return true;
            }
            finally
            {
                // Closing the stream in finally means a successful probe does not itself keep the
                // file locked afterwards.
                if (stream != null)
                    stream.Close();
            }

            //file is not locked
            return false;
        }

        #endregion Stand alone Uninstall Methods
        #region "Event"
        
        private void Window_ContentRendered(object sender, EventArgs e)
        {
        }

        private void moreinfo_hyperlink_Click(object sender, RoutedEventArgs e)
        {
         
        }

        private void moreinfo_hyperlink_Click2(object sender, RoutedEventArgs e)
        {
           
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
           
        }

        private void btn_skip_Click(object sender, RoutedEventArgs e)
        {
          
        }

        private void btn_update_Click(object sender, RoutedEventArgs e)
        {
            
        }

        /// <summary>
        /// Shows the finished-update state. It disables the buttons, brings back the uninstall
        /// button panel, and hides the updater panel. The label then shows vvscaption followed by a
        /// fixed completion text.
        /// </summary>
        public void UpdatesFinished()
        {
            DisableButtons();
            alluninstallbuttons.Visibility = Visibility.Visible;
            parentUpdater.Visibility = Visibility.Hidden;
            lblCheckForUpdates.Visibility = Visibility.Visible;
            lblCheckForUpdates.Content = string.Format("{0}{1}", Vars.vvscaption, " uppdatering slutförd");
            lblCheckForUpdates.Visibility = Visibility.Visible;
            FinishUpdates.Visibility = Visibility.Visible;
            OpenIxdeRoELLTUpdates.Visibility = Visibility.Visible;
        }
        private void btn_update_no_Click(object sender, RoutedEventArgs e)
        {
            // Environment.Exit ends the whole process at once, so nothing after this handler in
            // the window runs.
            Environment.Exit(0);
            
        }

        private void btn_update_yes_Click(object sender, RoutedEventArgs e)
        {
            
            // The manifest held in the m_manifest field is handed to LaunchUpdater.
            LaunchUpdater(m_manifest);
        }
        /// <summary>
        /// Shows the registration grid inside this window, hiding the radio-button label and the
        /// uninstall buttons, instead of starting the external register tool.
        /// </summary>
        private void btn_register_Click_NEW(object sender, RoutedEventArgs e)
        {
            lblRadioButtons.Visibility = Visibility.Hidden;
            alluninstallbuttons.Visibility = Visibility.Hidden;
            gridRegistera.Visibility = Visibility.Visible;
        }
        private void btn_register_Click(object sender, RoutedEventArgs e)
        {
            
            // RowIndex is reset and the window hidden before the register tool starts. The process
            // then exits, so only that tool remains.
            RowIndex = 0;
            Hide();
            System.Diagnostics.Process.Start(Vars.InstalledCurrentCADProductPath + "\\IxdeRoRegisterEL.exe");
            Environment.Exit(0);
            
        }
        private void downloadlink_Click(object sender, RoutedEventArgs e)
        {
            // Opens the download link specifically in iexplore.exe, passing the link as its
            // argument.
            System.Diagnostics.Process.Start("iexplore.exe", Vars.new_setup_download_link);
        }
        /// <summary>
        /// Sets ControlKey on either Ctrl key, so that Window_KeyUp can react to a following 1 key.
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
                ControlKey = true;
            }

        }
        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            // The login panel is only offered while it is hidden, so repeating the shortcut while
            // it is open does nothing.
            if (ControlKey && parentgridLogin.Visibility == Visibility.Hidden)
            {
                // WPF and WinForms key enums are compared by name. For example, releasing the
                // numeric-keypad 1 gives "NumPad1", which equals Keys.NumPad1.ToString(), and the
                // top-row 1 gives "D1".
                if (System.Windows.Forms.Keys.NumPad1.ToString() == e.Key.ToString() || System.Windows.Forms.Keys.D1.ToString() == e.Key.ToString())
                {
                    alluninstallbuttons.Visibility = Visibility.Hidden;
                    
                    parentgridLogin.Visibility = Visibility.Visible;
                    txtUsername.Focus();
                }
            }
        }

        /// <summary>
        /// Checks the typed credentials against the AdminUserName and AdminPassword app settings.
        /// On a match, it opens DordeZa.frmGrid modally with this window hidden. The dialog result
        /// decides what follows: OK or Cancel ends the process, Ignore shows this window again, and
        /// Retry shows it and runs btn_repair_Click.
        /// </summary>
        private void loginbutton_Click(object sender, RoutedEventArgs e)
        {
            if (txtUsername.Text == ConfigurationManager.AppSettings["AdminUserName"] && txtPassword.Password == ConfigurationManager.AppSettings["AdminPassword"])
            {
                lblValidation.Content = string.Empty;
                alluninstallbuttons.Visibility = Visibility.Visible;
                parentgridLogin.Visibility = Visibility.Hidden;
                DordeZa.frmGrid frmMain = new DordeZa.frmGrid();
                try
                {
                    
                        frmMain.regKey = regPath;
                        // The log, config and sys paths are all built from IxdeRoInstallationpath,
                        // so frmGrid and GblVal work on files in the same installation folder.
                        GblVal.IxdeRoLogFile = IxdeRoInstallationpath + "\\Log.txt";
                        frmMain.configfile = IxdeRoInstallationpath + "\\" + Vars.vvsfilename + "LT.config";

                        
                        // Vars.sysfilename is set first, because frmGrid.sysfile and
                        // GblVal.sysfilename are both copied from it.
                        Vars.sysfilename = IxdeRoInstallationpath + "\\IxdeRoEL.sys";

                        frmMain.sysfile = Vars.sysfilename;
                        GblVal.sysfilename = Vars.sysfilename;
                        // The wait cursor covers frmGridLoad only and is set back to the arrow
                        // before the window hides.
                        this.Cursor = Cursors.Wait;
                        frmMain.frmGridLoad();
                        this.Cursor = Cursors.Arrow;
                        this.Hide();
                        // The credentials are cleared before the modal dialog opens, so the window
                        // shown again after Ignore or Retry starts with empty fields.
                        txtUsername.Clear();
                        txtPassword.Clear();
                        System.Windows.Forms.DialogResult Dresult = frmMain.ShowDialog();
                        if (Dresult == System.Windows.Forms.DialogResult.OK)
                        {

                            frmMain.Close();
                            Environment.Exit(0);
                        }
                        else if (Dresult == System.Windows.Forms.DialogResult.Ignore)
                        {
                            frmMain.Close();
                            this.ShowActivated = true;
                            this.Show();
                            this.Focus();
                        }
                        else if (Dresult == System.Windows.Forms.DialogResult.Cancel)
                        {
                            frmMain.Close();
                                Environment.Exit(0);

                        }
                        else if (Dresult == System.Windows.Forms.DialogResult.Retry)
                    {
                        this.ShowActivated = true;
                        this.Show();
                        btn_repair_Click(sender, e);
                    }
                }
                finally
                {
                    // The grid form is disposed on every path that leaves the try normally,
                    // including after Ignore and Retry.
                    if (frmMain != null)
                        frmMain.Dispose();
                }
            }

            else if (txtUsername.Text != ConfigurationManager.AppSettings["AdminUserName"] && txtPassword.Password == ConfigurationManager.AppSettings["AdminPassword"])
            {
                lblValidation.Content = "Invalid UserName";
            }
            else if (txtPassword.Password != ConfigurationManager.AppSettings["AdminPassword"] && txtUsername.Text == ConfigurationManager.AppSettings["AdminUserName"])
            {
                lblValidation.Content = "Invalid Password";
            }
            else
            {

                lblValidation.Content = "Invalid UserName and Password";
            }
        }

        private void txtPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {

        }

        private void txtPassword_KeyUp(object sender, KeyEventArgs e)
        {
            // Pressing Return in the password box submits the login through the same handler as
            // the button.
            if (e.Key.ToString() == System.Windows.Forms.Keys.Return.ToString())
            {
                txtPassword.Focus();
                loginbutton_Click(sender, e);
            }
        }

        private void txtUsername_LostFocus(object sender, RoutedEventArgs e)
        {
            // Checks only the user name on leaving the field. The password is checked only when
            // logging in.
            if (txtUsername.Text != ConfigurationManager.AppSettings["AdminUserName"])
            {
                lblValidation.Content = "Invalid UserName";
                e.Handled = false;
            }
            else
            {

                lblValidation.Content = "";
            }
        }

        /// <summary>
        /// Starts a license extension. It hides the registration controls, shows the progress grid,
        /// and records whether a network is up. When online, it first checks the license server
        /// address; if that address is unavailable, it shows frmIsAddress and resets the window
        /// through Window_Loaded.
        /// </summary>
        private void btn_ExtendLic_Click(object sender, RoutedEventArgs e)
        {
            gridExtendLic1.Visibility = Visibility.Hidden;
            btn_register.Visibility = Visibility.Hidden;
            lbl_register.Visibility = Visibility.Hidden;
            btn_registered.Visibility = Visibility.Hidden;
            lbl_registered.Visibility = Visibility.Hidden;
            lbl_registered_.Visibility = Visibility.Hidden;
            lbl_registered_serialno.Visibility = Visibility.Hidden;
            gridextendlicprogress.Visibility = Visibility.Visible;
            mIsNetworkAvailable = IsNetworkAvailable();
            //Internet And network
            if (mIsNetworkAvailable)
            {
                GetLicenseBL bl = new GetLicenseBL();
                if (!bl.IsAddressAvailable())
                {
                    StringBuilder strlic = new StringBuilder();
                    strlic.AppendLine("IxdeRo Licens server är tillfälligt nere.");
                    strlic.AppendLine("Detta påverkar registrering av licens samt att flytt av registrerad licens mellan datorer.");
                    strlic.AppendLine("Prova igen efter 24 timmar eller kontakta er återförsäljare eller IxdeRo support på support@vendor.example");
                    frmIsAddress frmlic = new frmIsAddress();
                    frmlic.ShowDialog();
                    gridextendlicprogress.Visibility = Visibility.Hidden;
                    stackPanelextenlic.Visibility = Visibility.Visible;
                    LicenseExtendLabel.Visibility = Visibility.Hidden;
                    Window_Loaded(sender, e);
                    return;
                }
            }

            // The shared result fields are cleared before the new run, so the final label update
            // cannot show a previous run's message or success flag.
            lblMessage = string.Empty;
            lblprogressbool = false;
            LogBL.WriteLog("checking internet availability");
            string strday = String.Empty;
            Secure SecureBl = new Secure();
            SecureBl.globalPath = regPath;
            // The day count comes back as text: "error" skips every prompt, "expired" gives the
            // expired prompt, and any other value is parsed as a whole number of days.
            strday = SecureBl.dayDifPutPresent_3year();
            var xmlDoc = new XmlDocument();
            xmlDoc.Load(IxdeRoInstallationpath + "\\\\" +Vars.eldirektfilename + "LT.config");

            //Get Chield Element Check.
            XmlNodeList xmldest = xmlDoc.GetElementsByTagName("add");
            string SerialNoextend = string.Empty;
            // The serial shown in the prompts is the value attribute of the first <add> element
            // whose key attribute equals "serialkey", ignoring case. It stays empty when there is
            // no such element.
            XmlNode nodeserialkey = xmldest.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "serialkey").FirstOrDefault();
            if (nodeserialkey != null)
                SerialNoextend = nodeserialkey.Attributes["value"].Value;
            StringBuilder message = new StringBuilder();
            if (strday.ToLower() != "error")
            {
                if (strday.ToLower() == "expired")
                {
                    message.AppendLine("Licensperioden och förlängningsläget för " + SerialNoextend + " är nu slut. Programment har nu slutat att fungera. \"Förläng licensperiod\"");
                    message.AppendLine("Vill ni förlänga licensperioden i förtid? Kontakta er återförsäljare.");
                    frmYesNo2WPF frmyesno = new frmYesNo2WPF();
                    frmyesno.frmYesNo2(message.ToString(), true);
                    frmyesno.ShowDialog();
                    // Ignore or Cancel abandons the extension and resets the window. No closes the
                    // dialog and carries on to the extension below.
                    if (frmyesno.Result == BDialogResult.Ignore || frmyesno.Result == BDialogResult.Cancel)
                    {
                        frmyesno.Close();
                        this.Cursor = Cursors.Arrow;
                        gridextendlicprogress.Visibility = Visibility.Hidden;
                        stackPanelextenlic.Visibility = Visibility.Visible;
                        LicenseExtendLabel.Visibility = Visibility.Hidden;
                        Window_Loaded(sender, e);
                        return;
                    }
                    else if (frmyesno.Result == BDialogResult.No)
                    {
                        frmyesno.Close();
                    }

                }
                else if (Convert.ToInt32(strday) > 30)
                {
                    message.AppendLine("Licensinformation för " + SerialNoextend);
                    message.AppendLine("Nu har ni " + (Convert.ToInt32(strday) - 30).ToString() + " dagar kvar.");
                    message.AppendLine("Vill ni förlänga licensperioden i förtid? Kontakta er återförsäljare.");
                    frmYesNo2WPF frmyesno = new frmYesNo2WPF();
                    frmyesno.frmYesNo2(message.ToString(),false);
                    frmyesno.ShowDialog();
                    if (frmyesno.Result == BDialogResult.Ignore || frmyesno.Result == BDialogResult.Cancel)
                    {
                        frmyesno.Close();
                        this.Cursor = Cursors.Arrow;
                        gridextendlicprogress.Visibility = Visibility.Hidden;
                        stackPanelextenlic.Visibility = Visibility.Visible;
                        LicenseExtendLabel.Visibility = Visibility.Hidden;
                        Window_Loaded(sender, e);
                        return;
                    }
                    else if (frmyesno.Result == BDialogResult.No)
                    {
                        frmyesno.Close();
                    }

                }
                else if (Convert.ToInt32(strday) <= 30 && !(Convert.ToInt32(strday) < 0))
                {
                    message.AppendLine("Licensperioden har gått ut. Nu har programmet övergått till förlängningsläge.");
                    message.AppendLine("Nu har ni " + Convert.ToInt32(strday).ToString() + " dagar kvar i förlängningsläge.");
                    message.AppendLine("Välj något av nedansstående alternativ. \"Fortsätt i förlängningsläge\" / Förläng licensperioden");
                    frmYesNo2WPF frmyesno = new frmYesNo2WPF();
                    frmyesno.frmYesNo2(message.ToString(), true);
                    frmyesno.ShowDialog();
                    if (frmyesno.Result == BDialogResult.Ignore || frmyesno.Result == BDialogResult.Cancel)
                    {
                        frmyesno.Close();
                        this.Cursor = Cursors.Arrow;
                        gridextendlicprogress.Visibility = Visibility.Hidden;
                        stackPanelextenlic.Visibility = Visibility.Visible;
                        LicenseExtendLabel.Visibility = Visibility.Hidden;
                        Window_Loaded(sender, e);
                        return;
                    }
                    else if (frmyesno.Result == BDialogResult.No)
                    {
                        frmyesno.Close();
                    }
                    
                }
                
            }
            // The network flag read at the start decides between online extension and extension
            // from a local .lic file.
            if (mIsNetworkAvailable)
            {
                LogBL.WriteLog("internet available executing online extend license");
                try
                {
                    AsyncExtendLicenseOnline extendOnline = new AsyncExtendLicenseOnline(ExtendLicenseOnline);
                    // BeginInvoke runs ExtendLicenseOnline on a thread-pool thread with an empty
                    // path, and callbackExtendLic runs when it ends. Exceptions thrown inside
                    // ExtendLicenseOnline surface at EndInvoke in the callback; this catch only
                    // sees failures in starting the call.
                    extendOnline.BeginInvoke(string.Empty, progressBarExtendLic, lbl_ExtendLicProgress, this.Dispatcher, new AsyncCallback(callbackExtendLic), null);
                }
                catch (Exception er)
                {
                    LogBL.WriteLog("Error: " + er.Message + " " + er.StackTrace);
                    MessageBox.Show("Error: " + er.Message + " " + er.StackTrace);
                    gridextendlicprogress.Visibility = Visibility.Hidden;
                    stackPanelextenlic.Visibility = Visibility.Visible;
                    LicenseExtendLabel.Visibility = Visibility.Hidden;
                    Window_Loaded(sender, e);
                }
            }
            else
            {
                LogBL.WriteLog("no internet available executing offline extend license");
                // Offline extension needs a license file. If the user cancels the file dialog, a
                // message is shown and the window is reset without starting the extension.
                System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
                ofd.Filter = "*.lic|*.lic";
                string filenamepath = string.Empty;
                try
                {
                    if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        filenamepath = ofd.FileName;
                    }
                    else
                    {
                        MessageBox.Show("Vänligen, välj licensfil.");
                        gridextendlicprogress.Visibility = Visibility.Hidden;
                        stackPanelextenlic.Visibility = Visibility.Visible;
                        LicenseExtendLabel.Visibility = Visibility.Hidden;
                        Window_Loaded(sender, e);
                        return;
                    }
                    LogBL.WriteLog("before invoking offline function");
                    AsyncExtendLicenseOnline extendOffline = new AsyncExtendLicenseOnline(ExtendLicenseOffline);
                    // Uses the same delegate type as the online path, but binds it to
                    // ExtendLicenseOffline and passes the chosen file path.
                    extendOffline.BeginInvoke(filenamepath, progressBarExtendLic, lbl_ExtendLicProgress, this.Dispatcher, new AsyncCallback(callbackExtendLic), null);
                }
                catch (Exception er)
                {
                    MessageBox.Show("Error: " + er.Message + " " + er.StackTrace);
                    gridextendlicprogress.Visibility = Visibility.Hidden;
                    stackPanelextenlic.Visibility = Visibility.Visible;
                    LicenseExtendLabel.Visibility = Visibility.Hidden;
                    Window_Loaded(sender, e);
                }
            }
        }
        /// <summary>
        /// Runs on the worker thread when the extension ends. It recovers the delegate through
        /// AsyncResult to call EndInvoke. The result's flag and object go into lblprogressbool and
        /// resultExtended, or the exception message goes into lblMessage.
        /// </summary>
        void callbackExtendLic(IAsyncResult ar)
        {
                AsyncResult result = (AsyncResult)ar;
                AsyncExtendLicenseOnline del = (AsyncExtendLicenseOnline)result.AsyncDelegate;
                ExtendLicenseResult r = null;
                try
                {

                    r = del.EndInvoke(ar);
                    lblprogressbool = r.Result;
                    resultExtended = r;

                }
                catch (Exception er)
                {

                    lblMessage = er.Message;
                }
          

                // The UI update goes through a new thread that only posts to the Dispatcher, so no
                // control is touched from this worker thread.
                Thread t1 = new Thread(() => {

                    UpdateMainWindowAfterExtendLicense(string.Empty);
                });
                t1.Start();
        }
        /// <summary>
        /// Posts the final extension state to the UI thread at Background priority. It hides the
        /// progress panel, shows the result label, and restores the arrow cursor.
        /// </summary>
        private void UpdateMainWindowAfterExtendLicense(string msg)
        {


            bool pgstatus = true;

            

            this.Dispatcher.BeginInvoke(DispatcherPriority.Background, new SendOrPostCallback(delegate
            {
                stackPanelextenlic.Visibility = Visibility.Hidden;
                LicenseExtendLabel.Visibility = Visibility.Visible;
                // A message stored from an EndInvoke exception takes precedence over the success
                // and failure texts.
                if (lblMessage != string.Empty)
                {
                    lbl_ExtendLicMessage.Content = lblMessage;
                }
                else
                {
                    if (lblprogressbool)
                    {
                        string strddd = GblVal.IxdeRoReg.RegisteredDate;
                        // The new expiry is the decrypted RegisteredDate, read as dd-MM-yyyy, plus
                        // TotalDays. For example, a record registered on day D with TotalDays 365
                        // shows D plus 365 days, formatted yyyy-MM-dd.
                        DateTime d1 = DateTime.ParseExact(GblVal.Dycrypt(strddd), "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        DateTime d2 = d1.AddDays(Convert.ToDouble(GblVal.IxdeRoReg.TotalDays));
                        string strdate = d2.ToString("yyyy-MM-dd");
                        lbl_ExtendLicMessage.Content = "Licensens giltighetstid har uppdaterats.\nNytt Exp. Datum : " + strdate;
                    }
                    else if (!lblprogressbool)
                    {
                        lbl_ExtendLicMessage.Content = "License Extended failed.";
                        // The default failure text is replaced by the result's Reason, plus the
                        // exception message when there is one. When Reason is null, the label is
                        // set to an empty string even if an exception is present.
                        if (resultExtended != null && resultExtended.Exception != null)
                        {
                            lbl_ExtendLicMessage.Content = resultExtended.Reason == null ? string.Empty : resultExtended.Reason + " " + resultExtended.Exception.Message;
                        }
                        else if (resultExtended != null && resultExtended.Exception == null)
                        {
                            lbl_ExtendLicMessage.Content = resultExtended.Reason == null ? string.Empty : resultExtended.Reason;
                        }
                    }
                }
                this.Cursor = Cursors.Arrow;
            }), null);
        }

        #endregion "Event"

    }
}
