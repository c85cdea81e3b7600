/*
 * Manages the license hand-back and startup checks of an uninstall window. When a license is
 * returned without internet, it is marked as given up in the registry, in a binary-serialised file
 * and in an XML config. Window_Loaded finds the install log through the machine Uninstall registry
 * key and checks the required files. It also compares compile dates and reads the Registered,
 * Exported and Expired flags to choose the layout and which handler the uninstall button runs. A
 * failed check goes to EnvironmentExit, which first makes sure the CAD process and install files
 * are closed. It then shows a cleanup dialog whose Yes answer relaunches the executable elevated.
 * State is shared through static Vars fields and the IsCADClosed/IsFilesClosed flags set by the
 * two check methods.
 */
using DordeZa;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml;
using System.Security.Principal;

namespace TelvaRix
{
    public partial class UnInstallWindow
    {
        /// <summary>
        /// Gives up the license on this machine without contacting a server. It reads the serial
        /// number, writes Swedish hand-back instructions to the log box and switches the panels to
        /// the finish state. Once that succeeds, it writes the "given up" flags to every store.
        /// Returns true only when the whole UI part finished without an exception.
        /// </summary>
        private bool btnTransfer_Click_NoInternet()
        {
            Cursor = Cursors.Wait;
            var bdoLic = false;
            var bLicenseRes = false;

            btn_transfer_lic.IsEnabled = false;

            try
            {

                // CreateSubKey opens the key, or creates it when absent, so the later GetValue
                // reads run against a real key.
                RegistryKey key = Registry.CurrentUser;
                key = key.CreateSubKey(regPath);

                string serialno = string.Empty;
                // When no SerialKey value exists, serialno stays empty and the final message shows
                // a blank serial number.
                if (key.GetValue("SerialKey") != null)
                {
                    serialno = (string)key.GetValue("SerialKey");
                }

                Cursor = Cursors.Arrow;

                bLicenseRes = true;

                // The log is cleared first so only the messages of this run are visible.
                RichTextLog.Document.Blocks.Clear();
                AppendToRichTextBoxNoNewLine(RichTextLog, "Avregistrering av " + Vars.vvscaption + " har genomförts.");
                AppendToRichTextBox(RichTextLog, "Denna fil skall skickas till IxdeRo support för licensåterlämning.");
                AppendToRichTextBox(RichTextLog, "Ni måste skicka denna via e-post till registrering@vendor.example");
                AppendToRichTextBox(RichTextLog, "Med inskickad fil kan IxdeRo Support låsa upp en licens för att användas i annan dator.");
                AppendToRichTextBox(RichTextLog, "IxdeRo licensen på denna dator är borttagen. Nu kan ni installera och registrera denna licens av " + Vars.vvscaption + " Serial no: " + serialno + " på annan dator. ");
                // bdoLic is set only after all log and panel updates succeeded; an exception above
                // leaves it false, so no registry or file flags are changed.
                bdoLic = true;
                lblExportTransfer.Visibility = System.Windows.Visibility.Collapsed;
                StackPanelFinishTransfer.Visibility = System.Windows.Visibility.Visible;
                OpenIxdeRoELLT.Visibility = System.Windows.Visibility.Visible;
                btnSaveFinishTransfer.Visibility = System.Windows.Visibility.Collapsed;
            }
            catch (Exception er)
            {
                Cursor = Cursors.Arrow;
                RichTextLog.Document.Blocks.Clear();
                AppendToRichTextBox(RichTextLog, "Error data not sent to server " + er.Message);
            }
            finally
            {

            }
            // The same "not registered, exported" state is written to three places: HKCU, every
            // loaded user hive, the binary file and the XML config.
            if (bdoLic)
            {
                RegistryKey rk = Registry.CurrentUser;
                rk = rk.CreateSubKey(regPath);
                // Flags are stored as strings with mixed casing ("false", "True"); the readers in
                // Window_Loaded compare with ToLower, so the casing does not matter.
                rk.SetValue("Registered", "false");
                rk.SetValue("Password", string.Empty);
                rk.SetValue("Black", "True");
                rk.SetValue("Exported", "True");
                rk.SetValue("ManualExported", "True");

                // Walks every hive loaded under HKEY_USERS. OpenSubKey returns null for hives
                // without regPath, and exceptions such as a refused write access are swallowed so
                // one hive cannot stop the others.
                RegistryKey rkAll = Registry.Users;
                string[] userkeys = rkAll.GetSubKeyNames();
                foreach (string uk in userkeys)
                {
                    RegistryKey regUserKey = null;
                    try
                    {
                        regUserKey = rkAll.OpenSubKey(uk + "\\" + regPath, true);
                    }
                    catch (Exception er)
                    {

                    }
                    if (regUserKey != null)
                    {
                        try
                        {
                            // ManualExported is written only to the current user key above, not to
                            // the other hives.
                            regUserKey.SetValue("Registered", "false");
                            regUserKey.SetValue("Password", string.Empty);
                            regUserKey.SetValue("Black", "True");
                            regUserKey.SetValue("Exported", "True");
                        }
                        catch (Exception er)
                        {
                        }
                    }
                }


                // The binary license file sits in the start-application folder and is named after
                // Vars.eldirektfilename with a ".sys" extension.
                string DirektELPath = GetStartAppPath() + "\\" + Vars.eldirektfilename + ".sys";


                IxdeRoRegistry cadReg = GblVal.DeserialiseObject<IxdeRoRegistry>(DirektELPath);

                // The file is updated only when deserialisation produced an object, so a missing
                // or unreadable file is left as it is.
                if (cadReg != null)
                {
                    cadReg.Registered = "false";
                    cadReg.Password = string.Empty;
                    cadReg.Black = "true";
                    
                    cadReg.WindowsUserName = Environment.UserDomainName + "\\" + Environment.UserName;

                    // Writes the changed object back to the same path it was read from.
                    GblVal.SerialiseObject<IxdeRoRegistry>(cadReg, GetStartAppPath() + "\\" + Vars.eldirektfilename + ".sys");

                }

                // Sets the value of the first <add> element whose key is "registered"
                // (case-insensitive) to false and of the first with key "exported" to true. This
                // needs both keys to be present in the config. The block is outside the try, so
                // any load or save exception leaves the method.
                XmlDocument xd = new XmlDocument();
                xd.Load(IxdeRoInstallationpath + "\\" + Vars.vvsfilename + "LT.config");
                var xNodes = xd.GetElementsByTagName("add");
                XmlNode x = xNodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "registered").FirstOrDefault();
                x.Attributes["value"].Value = Convert.ToString("false");
                XmlNode xExp = xNodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "exported").FirstOrDefault();
                xExp.Attributes["value"].Value = Convert.ToString("true");
                xd.Save(IxdeRoInstallationpath + "\\" + Vars.vvsfilename + "LT.config");
            }

            return bdoLic;
        }

        public IxdeRoRegistry IxdeRoReg { get; set; }

        /// <summary>
        /// Reads one object from a file with BinaryFormatter. Returns default(T) (null for classes)
        /// when the file is missing or when deserialisation fails. A failure is also reported in a
        /// message box. The stream is closed in finally on both paths.
        /// </summary>
        public T DeserialiseObject<T>(string ufilename)
        {
            if (!File.Exists(ufilename))
            {
                return default(T);
            }
            FileStream fs = new FileStream(ufilename, FileMode.Open);

            T objectTo = default(T);
            try
            {
                BinaryFormatter serializer = new BinaryFormatter();
                fs.Position = 0;
                objectTo = (T)serializer.Deserialize(fs);

            }
            catch (Exception exc)
            {
                System.Windows.Forms.MessageBox.Show("Error: " + exc.Message, Vars.vvscaption + " " + "Licens flytt");
            }
            finally
            {
                fs.Close();
            }

            return objectTo;
        }

        /// <summary>
        /// Writes an object to a file with BinaryFormatter, replacing any existing file. A failed
        /// delete is only reported and execution continues, because FileMode.Create truncates an
        /// existing file anyway. A serialisation error is shown in a message box, and the file may
        /// then be left empty or partly written.
        /// </summary>
        public static void SerialiseObject<T>(T ObjectTo, string ufilename)
        {
            try
            {
                if (File.Exists(ufilename))
                    File.Delete(ufilename);
            }
            catch (Exception exc)
            {
                System.Windows.Forms.MessageBox.Show("Serialise Error : " + ufilename + " " + exc.Message, Vars.vvscaption + " " + "Licens flytt");
            }

            FileStream fs = new FileStream(ufilename, FileMode.Create);

            try
            {
                BinaryFormatter serializer = new BinaryFormatter();
                serializer.Serialize(fs, ObjectTo);
            }
            catch (Exception exc)
            {
                System.Windows.Forms.MessageBox.Show("Error: " + exc.Message, Vars.vvscaption + " " + "Licens flytt");
            }
            finally
            {
                // Flush and Close run even after a serialisation error, so the file handle is
                // always released.
                fs.Flush();
                fs.Close();
            }

        }

        /// <summary>
        /// Builds a plain-text registration summary from the HKCU values under regPath plus the
        /// disk serial and MAC address from BrandLicense. It puts the text on the clipboard and
        /// also saves it as "License info.txt" in the start-application folder.
        /// </summary>
        private void setclipboard()
        {

            RegistryKey regIxdeRoKey = Registry.CurrentUser;
            regIxdeRoKey = regIxdeRoKey.CreateSubKey(regPath);

            // A missing registry value yields null, which string concatenation below turns into an
            // empty field rather than an error.
            string username = (string)regIxdeRoKey.GetValue("UserName");
            string companyName = (string)regIxdeRoKey.GetValue("CompanyName");
            string serialno = (string)regIxdeRoKey.GetValue("SerialKey");
            string email = (string)regIxdeRoKey.GetValue("Email");
            string phone = (string)regIxdeRoKey.GetValue("Phone");
            string address = (string)regIxdeRoKey.GetValue("Address");
            string reg = (string)regIxdeRoKey.GetValue("Registered");
            string ixderoprogram = (string)regIxdeRoKey.GetValue("CADProgram");
            string productKey = (string)regIxdeRoKey.GetValue("Password");

            StringBuilder sbr = new StringBuilder();
            sbr.AppendLine("Skicka registeringstexten till registrera@vendor.example");
            sbr.AppendLine(" ");
            sbr.AppendLine("User Name : " + username);
            sbr.AppendLine(" ");
            sbr.AppendLine("Company Name : " + companyName);
            sbr.AppendLine(" ");
            sbr.AppendLine("Email : " + email);
            sbr.AppendLine(" ");
            sbr.AppendLine("Phone No. : " + phone);
            sbr.AppendLine(" ");
            sbr.AppendLine("Address : " + address);
            sbr.AppendLine(" ");
            sbr.AppendLine("Serial Key : " + serialno);
            sbr.AppendLine(" ");
            sbr.AppendLine("CAD Product Name : " + ixderoprogram);
            sbr.AppendLine(" ");
            sbr.AppendLine("Hardware Serial : " + new BrandLicense().GetHardDiskSerial().Trim());
            sbr.AppendLine(" ");
            sbr.AppendLine("Mac Address : " + new BrandLicense().GetMACAddress().Trim());
            sbr.AppendLine(" ");
            sbr.AppendLine("Application : " + Vars.eldirektfilename);
            sbr.AppendLine(" ");
            sbr.AppendLine("ProductKey : " + productKey);
            sbr.AppendLine(" ");

            // The Windows Forms clipboard needs an STA thread, which holds when this runs on the
            // WPF UI thread.
            System.Windows.Forms.Clipboard.SetText(sbr.ToString());

            // FileMode.Create overwrites an earlier summary; the nested using blocks dispose the
            // writer and then the stream, flushing the text.
            using (System.IO.FileStream filestream = new System.IO.FileStream(GetStartAppPath() + "\\License info.txt", System.IO.FileMode.Create))
            {
                using (StreamWriter streamwriter = new StreamWriter(filestream))
                {
                    streamwriter.Write(sbr.ToString());
                }
            }


        }

        /// <summary>
        /// Returns the MAC address of the first IP-enabled adapter reported by WMI
        /// (Win32_NetworkAdapterConfiguration), with colons removed. For example,
        /// "00:1A:2B:3C:4D:5E" becomes "001A2B3C4D5E". Returns an empty string when no adapter is
        /// IP-enabled.
        /// </summary>
        public string GetMACAddress()
        {
            ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
            ManagementObjectCollection moc = mc.GetInstances();
            string MACAddress = string.Empty;
            foreach (ManagementObject mo in moc)
            {
                // After the first address is found, later adapters are skipped; only the colon
                // removal below still runs for them.
                if (MACAddress.Equals(string.Empty))
                {
                    if (Convert.ToBoolean(mo["IPEnabled"])) MACAddress = mo["MacAddress"].ToString();
                    mo.Dispose();
                }
                MACAddress = MACAddress.Replace(":", string.Empty);
            }
            return MACAddress;
        }

        /// <summary>
        /// Returns the SerialNumber of the first Win32_DiskDrive that has one readable. A drive
        /// whose property is null throws on ToString; the empty catch moves on to the next drive.
        /// Returns "" when no drive yields a serial.
        /// </summary>
        public string GetHardDiskSerial()
        {
            string drive = "Win32_DiskDrive";
            string property = "SerialNumber";
            string result = "";
            ManagementClass mc = new ManagementClass(drive);
            ManagementObjectCollection moc = mc.GetInstances();
            foreach (ManagementObject mo in moc)
            {
                if (result == "")
                {
                    try
                    {
                        result = mo[property].ToString();
                        break;
                    }
                    catch
                    {
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The transfer runs only when Vars.IsManualExport is false; in manual-export mode the
        /// click does nothing.
        /// </summary>
        private void btn_transfer_lic_Click(object sender, RoutedEventArgs e)
        {
            if (!Vars.IsManualExport)
            {
                btnSaveFinishTransfer.Visibility = System.Windows.Visibility.Collapsed;
                btnTransfer_Click();
            }
        }

        /// <summary>
        /// Runs once the window loads. It validates the installation, decides the registered or
        /// unregistered layout, wires the uninstall button and shows the license days. Every fatal
        /// condition, and any unexpected exception through the outer catch, ends in
        /// EnvironmentExit.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenIxdeRoELLT.Content = "Starta IxdeRo EL LT";
                this.Topmost = true;
                string SoftWarePath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
                // Looks up the install log path under the current version's Uninstall entry in
                // HKLM; null is treated as not found.
                string fullManf = RFunct.ReadValue(Registry.LocalMachine, SoftWarePath + "\\" + Vars.vvsdirektVersion, "UnstLogPath");

                if (fullManf == null)
                {
                    // Falls back to the previous version names in array order; the first non-null
                    // path wins, and a read error is shown and the search continues.
                    for (int i = 0; i < Vars.vvsdirektVersionPrevious.Length; i++)
                    {
                        try
                        {
                            fullManf = RFunct.ReadValue(Registry.LocalMachine, SoftWarePath + "\\" + Vars.vvsdirektVersionPrevious[i], "UnstLogPath");
                            if (fullManf != null) break;
                        }
                        catch (Exception er)
                        {
                            System.Windows.Forms.MessageBox.Show("Error UnstLogPath " + er.Message + " " + er.StackTrace);

                        }
                    }
                }

                if (fullManf == null)
                {
                    EnvironmentExit("Error: Saknar installations LOG fil. Avisntallation misslyckades.");
                    return;
                }

                FileInfo mpsluninstFinfo = new FileInfo(fullManf);
                // Kept in a field because CheckFilesIsInOpen and EnvironmentExit depend on it;
                // CheckFilesIsInOpen returns early while it is null.
                this.mpsluninstFinfo = mpsluninstFinfo;
                if (!mpsluninstFinfo.Exists)
                {
                    EnvironmentExit("Error: Saknar installations LOG fil. Avisntallation misslyckades.");
                    return;

                }
                
                // ui file
                FileInfo uiFinfo = new FileInfo(mpsluninstFinfo.Directory.FullName + "\\IxdeRoELUI.exe");


                FileInfo executingFInfo = new FileInfo(Assembly.GetExecutingAssembly().Location);

                // Compared case-insensitively. When this executable runs from a folder other than
                // the install folder, the UI dll is written from an embedded resource into the
                // install folder.
                if (executingFInfo.Directory.FullName.ToLower() != mpsluninstFinfo.Directory.FullName.ToLower())
                {
                    Copyfile copyfile = new Copyfile();
                    copyfile.readResDest(Vars.vvsfilename + "UI.dll", mpsluninstFinfo.Directory.FullName + "\\" + Vars.vvsfilename + "UI.dll", Assembly.GetExecutingAssembly());
                }

                // read brandfils.in
                FileInfo iniFile = new FileInfo(uiFinfo.Directory.FullName + "\\" + Vars.brandfilename + ".in");

                // The ".in" file next to the UI exe must exist; without it the window goes
                // straight to EnvironmentExit.
                if (!iniFile.Exists)
                {
                    EnvironmentExit("Error: Några filer har blivit modifierade eller raderade.");
                    return;
                }





                UpdateUninstallLabel();

                // May end the process if the CAD application is running; otherwise it sets
                // IsCADClosed.
                CheckCADIsInOpen();

                // Defaults come from this build and are replaced by the installed UI exe's config
                // values when that config exists.
                string compiledate = Vars.ConfigCompileDate;
                string setupVersion = Vars.SetupVersion;

                bool needsDelete = false;
                // ConfigurationManager.OpenExeConfiguration needs the exe path to exist. An empty
                // placeholder is therefore created when the UI exe is missing, and it is deleted
                // again below.
                if (!File.Exists(uiFinfo.FullName))
                {
                    TextWriter tw = new StreamWriter(uiFinfo.FullName);
                    tw.Close();
                    needsDelete = true;
                }


                bool copyRegFromHKUSer = false;

                if (File.Exists(uiFinfo.FullName.Replace(".exe", ".exe.config")))
                {
                    var exeConfig = ConfigurationManager.OpenExeConfiguration(uiFinfo.FullName);
                    compiledate = exeConfig.AppSettings.Settings["CompileDate"].Value;
                    setupVersion = exeConfig.AppSettings.Settings["Version"].Value;

                    // If this build's compile date is later than the installed one,
                    // copyRegFromHKUSer is set, which triggers the transfer at the end of this
                    // method. DateTime.Parse uses the current culture for both strings.
                    if (DateTime.Parse(Vars.ConfigCompileDate) > DateTime.Parse(compiledate))
                        copyRegFromHKUSer = true;

                }

                // Only a placeholder created above is deleted, never a real UI exe.
                if (needsDelete) File.Delete(uiFinfo.FullName);

                this.lblcompiledate.Content = compiledate;
                this.lblVersion.Content = setupVersion;

                var args = Environment.GetCommandLineArgs();
                // Exactly one command-line argument equal to 1 starts the transfer right away. A
                // non-numeric argument makes Convert.ToInt32 throw, which the outer catch turns
                // into EnvironmentExit.
                if (args.Length == 2)
                {
                    if (Convert.ToInt32(args[1]) == 1)
                        btn_transfer_Click(null, null);
                }

                lblStatus.Content = "{0} to version {1} from {2}";

                // CopyRegFromHKUser runs unless a setup exe exists whose version, taken from its
                // description, starts with "1." or "2.". For example, a description "Name 2.4"
                // lowercased with the name removed gives " 2.4". Trimmed, that starts with "2.",
                // so the flag becomes false and the copy is skipped.
                bool doNotCopyReg = true;

                if (File.Exists(mpsluninstFinfo.Directory.FullName + "\\" + Vars.setupname + ".exe"))
                {
                    System.Diagnostics.FileVersionInfo fvusetup = System.Diagnostics.FileVersionInfo.GetVersionInfo(mpsluninstFinfo.Directory.FullName + "\\" + Vars.setupname + ".exe");
                    string verSetup = fvusetup.FileDescription.ToLower().Replace(Vars.vvsdirektWithoutVersion.ToLower(),string.Empty);
                    if (verSetup.Trim().StartsWith("1."))
                        doNotCopyReg = false;
                    else if (verSetup.Trim().StartsWith("2."))
                        doNotCopyReg = false;
                }

                if (doNotCopyReg)
                {
                    CopyRegFromHKUser(mpsluninstFinfo);
                }

                string expired = RFunct.ReadValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Expired");
                string exported = RFunct.ReadValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Exported");

                // The install counts as exported, and so as unregistered, only when the HKCU flag
                // is "true" and both the standard-user and all-user checks agree.
                if (exported != null && exported.ToLower() == "true" && IsExportedInStandardUser() && IsExportedInAllUser())
                {
                    Vars.AlreadyRegistered = "false";
                }
                else
                {

                    // A missing Registered value is treated as "false".
                    Vars.AlreadyRegistered = RFunct.ReadValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Registered");
                    if (Vars.AlreadyRegistered == null) Vars.AlreadyRegistered = "false";
                    if (Vars.AlreadyRegistered.ToLower() == "true")
                    {
                        // sanity check
                        try
                        {
                            // A registered install should not also carry an Exported flag, so it
                            // is removed; a failed delete is ignored.
                            DeleteKey("Exported");
                        }
                        catch (Exception)
                        { 
                        
                        }
                    }

                }

                // In the registered layout, the uninstall button is switched to the transfer
                // handler. Both handlers are removed first, and removing one that is not attached
                // does nothing, so exactly one handler stays attached however often this runs.
                if (Vars.AlreadyRegistered != null && Vars.AlreadyRegistered.ToLower() == "true")
                {
                    btn_registered.Visibility = System.Windows.Visibility.Visible;
                    lbl_registered.Visibility = System.Windows.Visibility.Visible;
                    lbl_registered_.Visibility = System.Windows.Visibility.Visible;
                    lbl_registered_serialno.Visibility = System.Windows.Visibility.Visible;
                    btn_registered.IsEnabled = false;
                    btn_register.Visibility = System.Windows.Visibility.Hidden;
                    lbl_register.Visibility = System.Windows.Visibility.Hidden;
                    lblregisterColumn.Width = new GridLength(425);
                    gridExtendLic1.Visibility = System.Windows.Visibility.Visible;
                    btn_uninstall.Click -= new RoutedEventHandler(btn_uninstall_Click);
                    btn_uninstall.Click -= new RoutedEventHandler(btn_Uninstall_transfer_Click);
                    btn_uninstall.Click += new RoutedEventHandler(btn_Uninstall_transfer_Click);
                }
                else
                {
                    // In the unregistered layout, the same remove-then-add pattern leaves only the
                    // plain uninstall handler attached.
                    btn_register.Visibility = System.Windows.Visibility.Visible;
                    lbl_register.Visibility = System.Windows.Visibility.Visible;
                    lblregisterColumn.Width = new GridLength(500);
                    btn_registered.Visibility = System.Windows.Visibility.Hidden;
                    lbl_registered.Visibility = System.Windows.Visibility.Hidden;
                    lbl_registered_.Visibility = System.Windows.Visibility.Hidden;
                    lbl_registered_serialno.Visibility = System.Windows.Visibility.Hidden;
                    btn_registered.IsEnabled = false;

                    // The extend-license grid is shown only when Expired is "true" in HKCU and in
                    // both the standard-user and all-user checks.
                    if (expired != null && expired.ToLower() == "true" && IsExpiredInStandardUser() && IsExpiredInAllUser())
                    {
                        gridExtendLic1.Visibility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        gridExtendLic1.Visibility = System.Windows.Visibility.Hidden;

                    }

                    btn_uninstall.Click -= new RoutedEventHandler(btn_Uninstall_transfer_Click);
                    btn_uninstall.Click -= new RoutedEventHandler(btn_uninstall_Click);
                    btn_uninstall.Click += new RoutedEventHandler(btn_uninstall_Click);
                }

                if (expired != null && expired.ToLower() == "true"  && IsExpiredInStandardUser() && IsExpiredInAllUser())
                {
                    gridExtendLic1.Visibility = System.Windows.Visibility.Visible;
                }



                lbl_register.Content = "Registrera IxdeRo EL LT. Installed för " + Vars.InstalledProductName;
                lbl_registered.Content = "IxdeRo EL LT är registrerad för " + Vars.InstalledProductName;

                CheckFilesIsInOpen();
                // Both the UI exe config and the LT config must exist in the install folder;
                // either one missing ends in EnvironmentExit.
                if (!File.Exists(uiFinfo.FullName.Replace(".exe", ".exe.config")))
                {
                    EnvironmentExit("Error: Saknar installations config fil. Avisntallation misslyckades.");
                    return;
                }

                if (!File.Exists(uiFinfo.Directory.FullName + "\\" + Vars.vvsfilename + "LT.config"))
                {
                    EnvironmentExit("Error: Saknar installations config fil. Avisntallation misslyckades.");
                    return;

                }

                try
                {
                    RegistryKey lastDateKey = Microsoft.Win32.Registry.CurrentUser;
                    lastDateKey = lastDateKey.CreateSubKey(Vars.HKEY_CURRENT_USER_SETTINGS); //Folder name
                    // DaysLeft is kept as a string; it may be null (no value), empty or a number.
                    string scudim = (string)lastDateKey.GetValue("DaysLeft");

                    // For registered installs, a computed day count replaces DaysLeft only when
                    // the value exists but is an empty string. The results "error" and "expired"
                    // are never used.
                    if (Vars.AlreadyRegistered.ToLower() == "true")
                    {
                        Secure secure = new Secure();
                        secure.globalPath = Vars.HKEY_CURRENT_USER_SETTINGS;
                        string daysLeft = secure.dayDifPutPresent_3year();
                        if (daysLeft.ToLower() != "error")
                        {
                            if (daysLeft.ToLower() != "expired")
                            {
                                if (scudim != null && scudim == string.Empty && Vars.AlreadyRegistered.ToLower() == "true") // ok not set
                                {
                                    scudim = daysLeft;
                                }
                            }
                        }
                    }

                    if (scudim != null && !string.IsNullOrEmpty(scudim))
                    {
                        // Zero or fewer days left disables the repair and update-check buttons. A
                        // non-numeric DaysLeft throws here, and the inner catch then skips the
                        // rest of the label setup.
                        if (Convert.ToInt32(scudim) <= 0)
                        {
                            btn_repair.IsEnabled = false;
                            btn_check_updates.IsEnabled = false;
                        }
                    }

                    if (Vars.AlreadyRegistered.ToLower() == "true")
                    {
                        lbl_registered_serialno.Visibility = System.Windows.Visibility.Visible;
                        lbl_registered_serialno.Text = "Licens nummer : " + (string)lastDateKey.GetValue("SerialKey");
                    }
                    else
                    {
                        lbl_registered_serialno.Visibility = System.Windows.Visibility.Hidden;
                    }


                    if (scudim != null && !string.IsNullOrEmpty(scudim))
                    {

                        // The last 30 days are the extension period. For example, 45 shows "15 +
                        // 30", while 10 shows "10" days of extension. Any negative value shows the
                        // period as over, and 0 falls into the last branch and shows "0".
                        if (Convert.ToInt32(scudim) >= 30)
                        {
                            lbl_registered_.Content = "Dagar kvar: " + (Convert.ToInt32(scudim) - 30).ToString() + " + 30 dagar för licensförlängning";
                        }
                        else if (Convert.ToInt32(scudim) < 0)
                        {
                            lbl_registered_.Content = "Licensperioden och förlängningsläget är nu slut";
                        }
                        else
                        {
                            lbl_registered_.Content = "Dagar kvar: " + Convert.ToInt32(scudim).ToString() + " dagar för licensförlängning";
                        }

                    }
                    else
                    {
                        // A missing or empty DaysLeft is reported the same way as a negative one.
                        lbl_registered_.Content = "Licensperioden och förlängningsläget är nu slut";
                    }
                }
                catch (Exception er)
                {
                }

                // ok we might be in no internet phase
                if (copyRegFromHKUSer)
                {
                    // Runs when this build is newer than the installed one: it starts the transfer
                    // and then applies the "this computer" choice, in that order.
                    btn_transfer_Click(null, null); 
                    radiothisComputer_Checked(null, null);
                }

            }
            catch (Exception er)
            {
                // Any exception not caught above ends in EnvironmentExit with a generic message.
                EnvironmentExit("Error: En okontrollerad händelse har uppstått i " + Vars.vvscaption);
                return;
            }

        }

        /// <summary>
        /// Looks for a running process named "acadlt", compared case-insensitively. If one exists,
        /// it shows which CAD program must be closed and exits with code 0. The name comes from the
        /// CADProgram registry value, or a fixed default if that read throws. IsCADClosed is set
        /// only when no such process was found.
        /// </summary>
        private void CheckCADIsInOpen()
        {
            Process[] processes = Process.GetProcesses().Where(p => p.ProcessName.ToLower() == "acadlt").ToArray();

            if (processes.Length > 0)
            {
                string ixderoprogram = string.Empty;

                try
                {
                    RegistryKey key = Registry.CurrentUser;
                    key = key.CreateSubKey(Vars.HKEY_CURRENT_USER_SETTINGS);
                    ixderoprogram = (string)key.GetValue("CADProgram");
                }
                catch (Exception)
                {
                    ixderoprogram = "AutoCAD LT";
                }

                System.Windows.Forms.MessageBox.Show("Innan avinstallation av " + Vars.vvscaption + " kan utföras måste " + ixderoprogram + " stängas.");
                Environment.Exit(0);
            }
            TelmeNix.GblVal.IsCADClosed = true;
        }

        private void CheckFilesIsInOpen()
        {
            // Returns without setting IsFilesClosed while the log file is unknown. A later Yes in
            // EnvironmentExit then exits instead of elevating.
            if (mpsluninstFinfo == null) return;

            List<FileInfo> arrFiles = new List<FileInfo>();
            arrFiles.AddRange(mpsluninstFinfo.Directory.GetFiles("*.arx"));
            arrFiles.AddRange(mpsluninstFinfo.Directory.GetFiles("*.zrx"));
            arrFiles.AddRange(mpsluninstFinfo.Directory.GetFiles("*32.dll"));
            FileInfo[] arrOfallfiles = mpsluninstFinfo.Directory.GetFiles();

            // Every file in the install folder is checked except the main executable and the two
            // UI files, compared by lowercase name.
            arrFiles.AddRange(arrOfallfiles.Where(f => f.Name.ToLower() != "telvarix.exe"
                && f.Name.ToLower() != "ixderoelui.dll"
                && f.Name.ToLower() != "ixderoelui.exe").ToArray());

            foreach (FileInfo fi in arrFiles)
            {
                if (fi.Exists)
                {
                    // The first locked file found ends the process after naming it in a message
                    // box.
                    if (IsFileLocked(fi))
                    {
                        System.Windows.Forms.MessageBox.Show("Innan avinstallation av stänga filer " + fi.FullName);
                        Environment.Exit(0);
                    }
                }
            }

            // A second folder is checked only when a CAD product path is known, and only for files
            // in the fixed list that exist.
            if (!string.IsNullOrEmpty(Vars.InstalledCurrentCADProductPath))
            {
                List<FileInfo> arrFilesExt = new List<FileInfo>();
                arrFilesExt.AddRange(new FileInfo[]{new FileInfo(Vars.InstalledCurrentCADProductPath + "\\IxdeRoELUI.exe"),
                new FileInfo(Vars.InstalledCurrentCADProductPath + "\\eiutility.dll"),
                new FileInfo(Vars.InstalledCurrentCADProductPath + "\\DotRas.dll"),
                new FileInfo(Vars.InstalledCurrentCADProductPath + "\\IxdeRoELUI.exe.config"),
                new FileInfo(Vars.InstalledCurrentCADProductPath + "\\IxdeRoRegisterEL.exe"),
                new FileInfo(Vars.InstalledCurrentCADProductPath + "\\IxdeRo_EL_manual.pdf"),
                new FileInfo(Vars.InstalledCurrentCADProductPath + "\\IxdeRoEL.pdf"),
                new FileInfo(Vars.InstalledCurrentCADProductPath + "\\IxdeRo_EL_LT_manual.pdf"),
                new FileInfo(Vars.InstalledCurrentCADProductPath + "\\IxdeRoELLT.pdf")});

                foreach (FileInfo fi in arrFilesExt)
                {
                    if (fi.Exists)
                    {
                        if (IsFileLocked(fi))
                        {
                            System.Windows.Forms.MessageBox.Show("Innan avinstallation av stänga filer " + fi.FullName);
                            Environment.Exit(0);
                        }
                    }
                }

            }
            // Reached only when no checked file was locked.
            TelmeNix.GblVal.IsFilesClosed = true;
        }

        /// <summary>
        /// Runs on a thread-pool thread when the asynchronous CleanUp finishes. EndInvoke returns
        /// the path CleanUp produced and rethrows any exception CleanUp raised. A new thread then
        /// stores that path and asks the cleanup window to show its finished state.
        /// </summary>
        private void callbackCleanup(IAsyncResult ar)
        {
            System.Runtime.Remoting.Messaging.AsyncResult async = (System.Runtime.Remoting.Messaging.AsyncResult)ar;
            AsyncCleanup worker = (AsyncCleanup)async.AsyncDelegate;
            string path = worker.EndInvoke(ar);
            new System.Threading.Thread(() =>
            {
                Vars.IxdeRopath = path;
                Vars.cleanupwpf.showFinish();
            }
            ).Start();

        }

        public void InvokeCleanup()
        {
            // Delegate BeginInvoke is available only on .NET Framework. The progress bar and
            // dispatcher are passed so CleanUp can update the UI from the worker thread.
            AsyncCleanup CleanupMethodDelegate = CleanUp;
            // Uses Vars.progressbar, which EnvironmentExit sets before the cleanup window can call
            // this method.
            CleanupMethodDelegate.BeginInvoke(Vars.progressbar, this.Dispatcher, new AsyncCallback(callbackCleanup), null);
        }

        /// <summary>
        /// Makes sure the CAD program and install files are closed; either check may end the
        /// process. It then hides this window and shows a cleanup dialog with msg and guidance that
        /// depends on registration. Both branches store the dialog and its progress bar in Vars and
        /// point the dialog's cleanup callback at InvokeCleanup. Each branch ends with the process
        /// exiting, either directly or through ElevateandExit.
        /// </summary>
        public void EnvironmentExit(string msg)
        {

            CheckCADIsInOpen();
            CheckFilesIsInOpen();

            RegistryKey key = Microsoft.Win32.Registry.CurrentUser;
            key = key.CreateSubKey(regPath);

            string registered = (string)key.GetValue("Registered");
            string exported = (string)key.GetValue("Exported");

            // A missing Registered value becomes empty and is handled as unregistered.
            if (key.GetValue("Registered") == null)
            {
                registered = string.Empty;
            }

            if (Convert.ToString(registered).ToLower() != "true")
            {
                DordeZa.GblVal.deleElevateandExit = new DordeZa.ElevateandExit(ElevateandExit);
                this.Hide();
                CleanupWPF wpf = new CleanupWPF();
                wpf.callcleanup = new CleanupWPF.delCleanup(InvokeCleanup);
                Vars.progressbar = wpf.progressBar1;
                Vars.cleanupwpf = wpf;
                // Only the unregistered branch calls hideButtons on the dialog.
                wpf.hideButtons();
                StringBuilder sbr = new StringBuilder();
                sbr.AppendLine(msg);
                sbr.AppendLine("");
                sbr.AppendLine("Detta är en oregistrerad IxdeRo EL LT. Endast IxdeRo Support kan avhjälpa felet med programmet.");
                sbr.AppendLine("");
                sbr.AppendLine("IxdeRo support använder Teamview för att dessa ärenden.");
                sbr.AppendLine("Länk för nedladdning samt installation av teamviwer finns på vendor.example/support eller");
                sbr.AppendLine(@"www.teamviewer.com");
                sbr.AppendLine("");
                sbr.AppendLine("Kontakta supporten på support@vendor.example");
                wpf.Cleanup(sbr.ToString());
                wpf.ShowDialog();
                if (wpf.Result == DordeZa.BDialogResult.Yes)
                {
                    // Elevation happens only after Yes and when both close checks passed; any
                    // other outcome exits with code 0.
                    if (TelmeNix.GblVal.IsCADClosed && TelmeNix.GblVal.IsFilesClosed)
                        DordeZa.GblVal.deleElevateandExit();
                    else
                        Environment.Exit(0);
                }
                else
                {
                    Environment.Exit(0);
                }

            }
            else
            {
                DordeZa.GblVal.deleElevateandExit = new DordeZa.ElevateandExit(ElevateandExit);
                this.Hide();
                CleanupWPF wpf = new CleanupWPF();
                wpf.callcleanup = new CleanupWPF.delCleanup(InvokeCleanup);
                Vars.progressbar = wpf.progressBar1;
                Vars.cleanupwpf = wpf;
                StringBuilder sbr = new StringBuilder();
                sbr.AppendLine(msg);
                sbr.AppendLine("");
                sbr.AppendLine("Detta är en registrerad IxdeRo EL LT. För att avhjälpa felet måste programmet avinstalleras i sin helehet och licens återsändas till licensdatabasen. En ny installation kommer att startas direkt i processen. Programmet måste även åter registreras efter installation.");
                sbr.AppendLine("");
                sbr.AppendLine("Önskas hjälp? Kontaktat IxdeRo support . Vi");
                sbr.AppendLine("använder Teamview för att dessa ärenden.");
                sbr.AppendLine("Länk för nedladdning samt installation av teamviwer finns på vendor.example/support eller");
                sbr.AppendLine(@"www.teamviewer.com");
                sbr.AppendLine("");
                sbr.AppendLine("Kontakta supporten på support@vendor.example");
                wpf.Cleanup(sbr.ToString());
                wpf.ShowDialog();
                if (wpf.Result == DordeZa.BDialogResult.Yes)
                {
                    // Same rule as the unregistered branch: Yes plus both close checks elevates,
                    // everything else exits.
                    if (TelmeNix.GblVal.IsCADClosed && TelmeNix.GblVal.IsFilesClosed)
                        DordeZa.GblVal.deleElevateandExit();
                    else
                        Environment.Exit(0);
                }
                else
                {
                    Environment.Exit(0);
                }
            }

        }

        /// <summary>
        /// Starts an elevated copy of this program and then ends the current process, whether or
        /// not the elevated start succeeded.
        /// </summary>
        private void ElevateandExit()
        {
            DordeZa.GblVal.AppendLog("in elevate and exit");
            Elevate();
            DordeZa.GblVal.AppendLog("elevate finished");
            Environment.Exit(0);
        }

        /// <summary>
        /// Relaunches the current executable through the shell with the "runas" verb, which brings
        /// up the Windows elevation prompt. The arguments are the original ones minus the
        /// executable path, joined with spaces. Returns false when Process.Start throws, for
        /// example when the user declines the prompt.
        /// </summary>
        private bool Elevate()
        {
            DordeZa.GblVal.AppendLog("in elevate");
            var args = Environment.GetCommandLineArgs().ToList();
            // Entry 0 of GetCommandLineArgs is the program itself and must not be passed on as an
            // argument.
            args.RemoveAt(0); //the content name.

            DordeZa.GblVal.AppendLog("before start process");
            var info = new ProcessStartInfo()
            {
                UseShellExecute = true,
                WorkingDirectory = Environment.CurrentDirectory,
                FileName = System.Windows.Forms.Application.ExecutablePath,
                Arguments = string.Join(" ", args.ToArray()),
                Verb = "runas"
            };
            DordeZa.GblVal.AppendLog("after start process init");
            try
            {
                System.Diagnostics.Process.Start(info);
                DordeZa.GblVal.AppendLog("process started");
                return true;
            }
            catch (Exception er)
            {
                DordeZa.GblVal.AppendLog("error in elevate " + er.Message + " " + er.StackTrace);
                return false;
            }
        }
    }
}
