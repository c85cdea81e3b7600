/*
 * Gates the add-on's user interface behind a licence check and hosts its command entry points.
 * Each entry point first copies the same appSettings from the assembly's .config file into GblVal
 * and iutility.GblVal, which later code reads as shared state. ValidateLicense cross-checks four
 * stores: the .sys file held in GblVal.IxdeRoReg, LT.config, the current user's registry key
 * named by abc and a machine uninstall entry. It reports through its return value and the
 * evalidlicense environment value, and RunUI opens the main form only on 0. For registered
 * installs CopySysFileToReg refreshes the licence length, which GenerateTotalDays compiles into an
 * assembly that is read back by reflection.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Microsoft.CSharp;
using Microsoft.Win32;

namespace DordeZa
{
    public class VVSUIClass
    {
        /// <summary>
        /// Makes the process DPI aware so Windows does not bitmap-stretch its forms. The register
        /// dialogs and RunUI call it before showing any form.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetProcessDPIAware")]
        public static extern IntPtr SetProcessDPIAware();
        /// <summary>
        /// Command entry that only launches the manual viewer. It returns 0 once ShowPDFfile
        /// returns, so a failed start surfaces as an exception rather than as a nonzero code.
        /// </summary>
        public static int Command1()
        {
            ShowPDFfile();
            return 0;
        }

        /// <summary>
        /// Command entry with no action; it always returns 0.
        /// </summary>
        public static int Command2()
        {
            return 0;
        }

        /// <summary>
        /// Loads the appSettings before starting the viewer because AppPath, the folder holding the
        /// viewer, comes from the configPath setting. OpenExeConfiguration is given the assembly
        /// path and opens the .config file next to it. A missing setting key makes the indexer
        /// return null, and the .Value access then throws NullReferenceException.
        /// </summary>
        public static void ShowPDFfile()
        {
            FileInfo localfileinfo = new FileInfo(Assembly.GetExecutingAssembly().Location);
            GblVal.LocalConfiguration = ConfigurationManager.OpenExeConfiguration(localfileinfo.FullName);
            GblVal.ParentModuleName = GblVal.LocalConfiguration.AppSettings.Settings["ParentModuleName"].Value;
            iutility.GblVal.AppPath = GblVal.LocalConfiguration.AppSettings.Settings["configPath"].Value;
            GblVal.SlowSpeedCutOff = GblVal.LocalConfiguration.AppSettings.Settings["SlowSpeedCutOff"].Value;
            GblVal.acadexe = GblVal.LocalConfiguration.AppSettings.Settings["acadexe"].Value;
            iutility.GblVal.acadexe = GblVal.acadexe;
            iutility.GblVal.ParentModuleName = GblVal.ParentModuleName;

            // Launches the manual executable in AppPath rather than opening a PDF directly. If
            // that file is missing, Process.Start throws a Win32Exception to the caller.
            string currentFolderwithfile = iutility.GblVal.AppPath + "\\IxdeRoELManual.exe";
            Process p1 = new Process();
            p1.StartInfo.FileName = currentFolderwithfile;
            p1.Start();
        }


        /// <summary>
        /// Returns true when any uninstall entry's DisplayName contains one of the three phrases,
        /// compared case-insensitively by lowercasing. The native Uninstall key is scanned first.
        /// The 32-bit Wow6432Node view is scanned only when nothing was found and
        /// GblVal.Is64BitOperatingSystem is set. The third phrase contains the other two, so any
        /// entry matching those also matches it.
        /// </summary>
        public static bool IsAdobeInstalled()
        {
            const string RegKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
            bool isAdobeReaderPresent = false;

            using (RegistryKey currentKey = Registry.LocalMachine.OpenSubKey(RegKey))
            {
                foreach (string subKeyName in currentKey.GetSubKeyNames())
                {
                    using (RegistryKey subKey = currentKey.OpenSubKey(subKeyName))
                    {
                        try
                        {
                            // An entry without a DisplayName makes GetValue return null and
                            // ToString throw. The empty catch skips that entry instead of aborting
                            // the scan.
                            if (subKey.GetValue("DisplayName").ToString().ToLower().Contains("adobe reader") 
                                || subKey.GetValue("DisplayName").ToString().ToLower().Contains("adobe acrobat reader") 
                                || subKey.GetValue("DisplayName").ToString().ToLower().Contains("adobe acrobat"))
                            {
                                isAdobeReaderPresent = true;
                                // The break leaves only the inner foreach; the using blocks still
                                // dispose both keys.
                                break;
                            }
                        }
                        catch (Exception) { }
                    }
                }
            }
            // The second scan runs only when the first found nothing, so a hit in the native view
            // skips it.
            if (!isAdobeReaderPresent)
            {
                if (GblVal.Is64BitOperatingSystem)
                {
                    // On 64-bit Windows, 32-bit installers register under Wow6432Node, which the
                    // first scan does not see.
                    const string RegKey64 = @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall";

                    using (RegistryKey currentKey = Registry.LocalMachine.OpenSubKey(RegKey64))
                    {
                        foreach (string subKeyName in currentKey.GetSubKeyNames())
                        {
                            using (RegistryKey subKey = currentKey.OpenSubKey(subKeyName))
                            {
                                try
                                {
                                    if (subKey.GetValue("DisplayName").ToString().ToLower().Contains("adobe reader") 
                                        || subKey.GetValue("DisplayName").ToString().ToLower().Contains("adobe acrobat reader")
                                        || subKey.GetValue("DisplayName").ToString().ToLower().Contains("adobe acrobat"))
                                    {
                                        isAdobeReaderPresent = true;
                                        break;
                                    }
                                }
                                catch (Exception) { }
                            }
                        }
                    }
                }
            }
            return isAdobeReaderPresent;
        }

        /// <summary>
        /// Runs test and passes any exception to handler instead of letting it propagate. With
        /// Handler as the second argument, the error ends up in a message box.
        /// </summary>
        private static void SafeExecute(Action test, Action<Exception> handler)
        {
            try
            {
                test();
            }
            catch (Exception ex)
            {
                handler(ex);
            }
        }
        /// <summary>
        /// Shows the exception message followed by its stack trace in a single message box.
        /// </summary>
        private static void Handler(Exception exception)
        {
            MessageBox.Show(exception.Message + " " + exception.StackTrace);
        }

        /// <summary>
        /// Fills the current user's registry key abc from the .sys file in the same folder as
        /// psluninstFinfo; only the directory of the argument is used, not its file name. When
        /// deserialisation yields null, the values are copied from the console user's hive instead.
        /// Null fields are written as empty strings, so all thirteen values exist afterwards.
        /// </summary>
        private static void CopyRegFromHKUser(FileInfo psluninstFinfo)
        {
            GblVal.IxdeRoReg = GblVal.DeserialiseObject<IxdeRoRegistry>(psluninstFinfo.Directory.FullName + "\\" + GblVal.eldirektfilename + ".sys");

            if (GblVal.IxdeRoReg == null)
            {
                CopyValueFromRegistry();
            }
            else
            {
                RFunct.WriteValue(Registry.CurrentUser, abc, "Address", GblVal.IxdeRoReg.Address == null ? "" : GblVal.IxdeRoReg.Address);
                RFunct.WriteValue(Registry.CurrentUser, abc, "CADProgram", GblVal.IxdeRoReg.CADProgram == null ? "" : GblVal.IxdeRoReg.CADProgram);
                RFunct.WriteValue(Registry.CurrentUser, abc, "CompanyName", GblVal.IxdeRoReg.CompanyName == null ? "" : GblVal.IxdeRoReg.CompanyName);
                RFunct.WriteValue(Registry.CurrentUser, abc, "DaysLeft", GblVal.IxdeRoReg.DaysLeft == null ? "" : GblVal.IxdeRoReg.DaysLeft);
                RFunct.WriteValue(Registry.CurrentUser, abc, "Email", GblVal.IxdeRoReg.Email == null ? "" : GblVal.IxdeRoReg.Email);
                RFunct.WriteValue(Registry.CurrentUser, abc, "Install", GblVal.IxdeRoReg.Install == null ? "" : GblVal.IxdeRoReg.Install);
                RFunct.WriteValue(Registry.CurrentUser, abc, "Password", GblVal.IxdeRoReg.Password == null ? "" : GblVal.IxdeRoReg.Password);
                RFunct.WriteValue(Registry.CurrentUser, abc, "Phone", GblVal.IxdeRoReg.Phone == null ? "" : GblVal.IxdeRoReg.Phone);
                RFunct.WriteValue(Registry.CurrentUser, abc, "Registered", GblVal.IxdeRoReg.Registered == null ? "" : GblVal.IxdeRoReg.Registered);
                RFunct.WriteValue(Registry.CurrentUser, abc, "SerialKey", GblVal.IxdeRoReg.SerialKey == null ? "" : GblVal.IxdeRoReg.SerialKey);
                RFunct.WriteValue(Registry.CurrentUser, abc, "Use", GblVal.IxdeRoReg.Use == null ? "" : GblVal.IxdeRoReg.Use);
                RFunct.WriteValue(Registry.CurrentUser, abc, "UserName", GblVal.IxdeRoReg.UserName == null ? "" : GblVal.IxdeRoReg.UserName);
                RFunct.WriteValue(Registry.CurrentUser, abc, "Expired", GblVal.IxdeRoReg.Expired == null ? "" : GblVal.IxdeRoReg.Expired);
            }
        }

        /// <summary>
        /// Copies values from key abc in the hive of the user logged on at the console into the
        /// process user's key abc, which matters when the two accounts differ. WMI's
        /// Win32_ComputerSystem.UserName gives that user as DOMAIN\name. NTAccount.Translate turns
        /// it into a SID, which names the user's hive under HKEY_USERS. For each value name under
        /// that key, the loop reads the value of the same name with RFunct.ReadValueHKUser and
        /// writes it to HKEY_CURRENT_USER. The method always returns true.
        /// </summary>
        private static bool CopyValueFromRegistry()
        {
            var searcher = new ManagementObjectSearcher("SELECT UserName FROM Win32_ComputerSystem");
            ManagementObjectCollection collection = searcher.Get();
            string username = (string)collection.Cast<ManagementBaseObject>().First()["UserName"];
            NTAccount acct = new NTAccount(username);
            SecurityIdentifier secId = (SecurityIdentifier)acct.Translate(typeof(SecurityIdentifier));
            string strSID = secId.ToString();
            RegistryKey hkeylocalMachine = Registry.Users;
            RegistryKey regKey = null;
            // OpenSubKey returns null rather than throwing when the path does not exist; the catch
            // only absorbs access errors such as a denied read.
            try
            {
                regKey = hkeylocalMachine.OpenSubKey(strSID + "\\" + abc);
            }
            catch (Exception) { }
            string[] regKeyNames = regKey.GetValueNames();
            foreach (string name in regKeyNames)
            {
                string _keyName = name;
                string _value = RFunct.ReadValueHKUser(strSID, abc, _keyName);
                RFunct.WriteValue(Registry.CurrentUser, abc, _keyName, _value);
            }

            return true;
        }


        /// <summary>
        /// Opens the registration form without any file-presence checks. The settings are loaded,
        /// CopyRegFromHKUser fills registry key abc from the .sys file, and the .sys file is
        /// deserialised again. The form is shown only when that object is non-null, and it receives
        /// secl.GetPassword's result for GblVal.HKEY_CURRENT_USER_SETTINGS along with that key
        /// path.
        /// </summary>
        public static void RegisterProduct()
        {
            FileInfo localfileinfo = new FileInfo(Assembly.GetExecutingAssembly().Location);
            GblVal.LocalConfiguration = ConfigurationManager.OpenExeConfiguration(localfileinfo.FullName);
            GblVal.ParentModuleName = GblVal.LocalConfiguration.AppSettings.Settings["ParentModuleName"].Value;
            iutility.GblVal.AppPath = GblVal.LocalConfiguration.AppSettings.Settings["configPath"].Value;
            GblVal.SlowSpeedCutOff = GblVal.LocalConfiguration.AppSettings.Settings["SlowSpeedCutOff"].Value;
            Secure secl = new Secure();
             
            string sysfilename = iutility.GblVal.AppPath + "\\" + GblVal.eldirektfilename + ".sys";
            // CopyRegFromHKUser also assigns GblVal.IxdeRoReg. The deserialise that follows sets
            // the value the null check reads.
            CopyRegFromHKUser(new FileInfo(sysfilename));
            GblVal.IxdeRoReg = GblVal.DeserialiseObject<IxdeRoRegistry>(sysfilename);

            if (GblVal.IxdeRoReg != null)
            {
                try { SetProcessDPIAware(); } catch { } // user32 only on Windows, as in RunUI
                SecureApp.Form1Copy frmBox = new SecureApp.Form1Copy(secl.GetPassword(GblVal.HKEY_CURRENT_USER_SETTINGS), GblVal.HKEY_CURRENT_USER_SETTINGS);
                // Show returns at once, so RegisterProduct returns while the form stays open.
                frmBox.Show();
            }
        }

        /// <summary>
        /// Start-menu variant of RegisterProduct. It first requires the .in file, the .sys file,
        /// LT.config and EllaNix.exe.config to exist in AppPath. On the first missing one it shows
        /// an alert naming that file and ends the whole process with exit code 0. After that it
        /// runs the same registry copy and reload, but shows the form modally, topmost, and centred
        /// by hand on the primary screen.
        /// </summary>
        public static void RegisterProductStartMenu()
        {
            FileInfo localfileinfo = new FileInfo(Assembly.GetExecutingAssembly().Location);
            GblVal.LocalConfiguration = ConfigurationManager.OpenExeConfiguration(localfileinfo.FullName);
            GblVal.ParentModuleName = GblVal.LocalConfiguration.AppSettings.Settings["ParentModuleName"].Value;
            iutility.GblVal.AppPath = GblVal.LocalConfiguration.AppSettings.Settings["configPath"].Value;
            GblVal.SlowSpeedCutOff = GblVal.LocalConfiguration.AppSettings.Settings["SlowSpeedCutOff"].Value;
            Secure secl = new Secure();
            
            string sysfilename = iutility.GblVal.AppPath + "\\" + GblVal.eldirektfilename + ".sys";

            FileInfo p1fileinfo = new FileInfo(iutility.GblVal.AppPath + "\\" + GblVal.eldirektfilename + ".in");
            if(!p1fileinfo.Exists)
            {
                frmAlertWPF frmwpfalert = new frmAlertWPF();
                frmwpfalert.frmAlert(p1fileinfo.FullName + " fil är raderad.");
                frmwpfalert.ShowDialog();
                // ShowDialog above blocks until the alert is closed, so the message is seen before
                // Environment.Exit ends the process. None of the later checks or the form then
                // run.
                System.Environment.Exit(0);
            }
            if (!File.Exists(sysfilename))
            {
                frmAlertWPF frmwpfalert = new frmAlertWPF();
                frmwpfalert.frmAlert(new FileInfo(sysfilename).FullName + " fil är raderad.");
                frmwpfalert.ShowDialog();
                System.Environment.Exit(0);
            }
            p1fileinfo = new FileInfo(iutility.GblVal.AppPath + "\\" + GblVal.eldirektfilename + "LT.config");
            if (!p1fileinfo.Exists)
            {
                frmAlertWPF frmwpfalert = new frmAlertWPF();
                frmwpfalert.frmAlert(p1fileinfo.FullName + " fil är raderad.");
                frmwpfalert.ShowDialog();
                System.Environment.Exit(0);
            }
            p1fileinfo = new FileInfo(iutility.GblVal.AppPath + "\\EllaNix.exe.config");
            if (!p1fileinfo.Exists)
            {
                frmAlertWPF frmwpfalert = new frmAlertWPF();
                frmwpfalert.frmAlert(p1fileinfo.FullName + " fil är raderad.");
                frmwpfalert.ShowDialog();
                System.Environment.Exit(0);
            }

            CopyRegFromHKUser(new FileInfo(sysfilename));
            GblVal.IxdeRoReg = GblVal.DeserialiseObject<IxdeRoRegistry>(sysfilename);

            if (GblVal.IxdeRoReg != null)
            {
                try { SetProcessDPIAware(); } catch { } // user32 only on Windows, as in RunUI
                SecureApp.Form1Copy frmBox = new SecureApp.Form1Copy(secl.GetPassword(GblVal.HKEY_CURRENT_USER_SETTINGS), GblVal.HKEY_CURRENT_USER_SETTINGS);
                frmBox.StartPosition = FormStartPosition.Manual;
                // Centres on the primary screen's full bounds. With a 1920-pixel-wide screen and a
                // 400-pixel-wide form, x = 960 - 200 = 760, and height is handled the same way.
                // The Manual start position set above is what lets this Location take effect.
                frmBox.Location = new System.Drawing.Point(Screen.PrimaryScreen.Bounds.Width / 2 - frmBox.Width / 2, Screen.PrimaryScreen.Bounds.Height / 2 - frmBox.Height / 2);
                frmBox.TopMost = true;
                // ShowDialog blocks until the user closes the form.
                frmBox.ShowDialog();
            }
        }

        /// <summary>
        /// Appends a timestamped line to Log.txt in AppPath, creating the file if needed. The
        /// leading newline plus WriteLine leaves a blank line before every entry. The hh pattern is
        /// a 12-hour clock, so the tt designator is what separates morning from afternoon. Any
        /// failure, such as a missing folder or a locked file, is swallowed so logging never
        /// interrupts the caller.
        /// </summary>
        public static void AppendLog(string msg)
        {
            try
            {
                using (FileStream file = new FileStream(iutility.GblVal.AppPath + "\\\\Log.txt", FileMode.Append))
                    using (StreamWriter writer = new StreamWriter(file, System.Text.Encoding.UTF8))
                        writer.WriteLine("\n" + DateTime.Now.ToString("dd-MMM-yyyy hh:mm:ss tt") + " "+ msg);
            }
            catch (Exception) { }
        }


        /// <summary>
        /// Passes every VARIABLE element of ELLTCustomSettings.config to GblVal.acadLT_setenv as a
        /// NAME/VALUE pair, in document order, so a later duplicate NAME is set last. An element
        /// lacking either attribute makes the attribute indexer return null and the loop throw,
        /// which skips the remaining variables. When ValidateLicense is the caller, its outer catch
        /// reports the error.
        /// </summary>
        private static void SetCustomSetings()
        {
            FileInfo localfileinfo = new FileInfo(Assembly.GetExecutingAssembly().Location);
            GblVal.LocalConfiguration = ConfigurationManager.OpenExeConfiguration(localfileinfo.FullName);
            GblVal.ParentModuleName = GblVal.LocalConfiguration.AppSettings.Settings["ParentModuleName"].Value;
            iutility.GblVal.AppPath = GblVal.LocalConfiguration.AppSettings.Settings["configPath"].Value;
             
            XmlDocument xdoc = new XmlDocument();
            // With no resolver, the loader fetches no external DTDs or entities that the file may
            // reference.
            xdoc.XmlResolver = null;
            xdoc.Load(iutility.GblVal.AppPath + "\\ELLTCustomSettings.config");
            XmlNodeList appnodes = xdoc.GetElementsByTagName("VARIABLE");

            foreach (XmlNode appnode in appnodes)
            {
                string name = appnode.Attributes["NAME"].InnerXml;
                string value = appnode.Attributes["VALUE"].InnerXml;
                GblVal.acadLT_setenv(name, value);

            }
        }

        /// <summary>
        /// Decides whether the add-on may run. It returns 0 and sets evalidlicense to TRUE on
        /// success, or returns 1 with FALSE on any failure, including an exception caught by the
        /// outer handler. The checks run in a fixed order: required files, a trial clock test,
        /// expiry for registered copies, and agreement of Install and Use across the user key, the
        /// .sys object and the machine entry. Blacklist and export flags follow, then every name in
        /// files2check. Only when nothing was flagged does secl.Algorithm decide. GblVal.silent
        /// hides dialogs but does not change the outcome.
        /// </summary>
        public static int ValidateLicense()
        {
            try
            {
                FileInfo localfileinfo = new FileInfo(Assembly.GetExecutingAssembly().Location);
                GblVal.LocalConfiguration = ConfigurationManager.OpenExeConfiguration(localfileinfo.FullName);
                GblVal.ParentModuleName = GblVal.LocalConfiguration.AppSettings.Settings["ParentModuleName"].Value;
                iutility.GblVal.AppPath = GblVal.LocalConfiguration.AppSettings.Settings["configPath"].Value;
                // Every path below is built as AppPath plus eldirektfilename plus a suffix (.in,
                // LT.config, UI.exe.config or .sys), so all of these files live in the one folder.
                FileInfo p1fileinfo = new FileInfo(iutility.GblVal.AppPath + "\\" + GblVal.eldirektfilename + ".in");
                if (!p1fileinfo.Exists)
                {
                    frmAlertWPF frmwpfalert = new frmAlertWPF();
                    frmwpfalert.frmAlert(p1fileinfo.FullName + " fil är raderad.");
                    // A missing .in file or LT.config fails validation at once. The alert is
                    // displayed only when GblVal.silent is false.
                    if (!GblVal.silent) frmwpfalert.ShowDialog();
                    GblVal.acadLT_setenv("evalidlicense", "FALSE");
                    return 1;
                }
                p1fileinfo = new FileInfo(iutility.GblVal.AppPath + "\\" + GblVal.eldirektfilename + "LT.config");
                if (!p1fileinfo.Exists)
                {
                    frmAlertWPF frmwpfalert = new frmAlertWPF();
                    frmwpfalert.frmAlert(p1fileinfo.FullName + " fil är raderad.");
                    if (!GblVal.silent) frmwpfalert.ShowDialog();
                    GblVal.acadLT_setenv("evalidlicense", "FALSE");
                    return 1;
                }
                // A missing UI.exe.config only raises the alert; validation continues, unlike the
                // two checks above.
                p1fileinfo = new FileInfo(iutility.GblVal.AppPath + "\\" + GblVal.eldirektfilename + "UI.exe.config");
                if (!p1fileinfo.Exists)
                {
                    frmAlertWPF frmwpfalert = new frmAlertWPF();
                    frmwpfalert.frmAlert(p1fileinfo.FullName + " fil är raderad.");
                    if (!GblVal.silent) frmwpfalert.ShowDialog();
                }

                
                GblVal.acadltregkey = GblVal.GetRegisterKey();

                // Custom variables are set before any licence decision, so they are applied even
                // when validation later fails.
                SetCustomSetings();

                try
                {
                    // FileMode.Create truncates Log.txt, so each validation starts a fresh log and
                    // earlier entries from this class's AppendLog are lost.
                    using (FileStream file = new FileStream(iutility.GblVal.AppPath + "\\\\Log.txt", FileMode.Create))
                        using (StreamWriter writer = new StreamWriter(file, System.Text.Encoding.UTF8))
                            writer.WriteLine(DateTime.Now.ToString("dd-MMM-yyyy hh:mm:ss tt") + " Validation Starts here");
                }
                catch (Exception) { }

                GblVal.SlowSpeedCutOff = GblVal.LocalConfiguration.AppSettings.Settings["SlowSpeedCutOff"].Value;
                GblVal.acadexe = GblVal.LocalConfiguration.AppSettings.Settings["acadexe"].Value;
                iutility.GblVal.acadexe = GblVal.acadexe;
                iutility.GblVal.ParentModuleName = GblVal.ParentModuleName;
                Secure secl = new Secure();
                GblVal.AppendLog("after Secure " + abc);
                // secl.globalPath is set to key path abc before any of secl's methods run in this
                // method.
                secl.globalPath = abc;
                GblVal.AppendLog("after globalPath " + abc);
                string sysfilename = iutility.GblVal.AppPath + "\\" + GblVal.eldirektfilename + ".sys";

                GblVal.AppendLog("after sysfilename " + sysfilename);
                bool corrupted= false;// check whether reg key is manipulated or not not

                IxdeRoRegistry cadreg = GblVal.DeserialiseObject<IxdeRoRegistry>(sysfilename);
                // cadreg and GblVal.IxdeRoReg refer to the same object. Updates made through
                // GblVal.IxdeRoReg, such as dayDifPutPresent rewriting Use, are therefore also
                // seen when cadreg is compared with the registry further down.
                GblVal.IxdeRoReg = cadreg;
                GblVal.AppendLog("DeserialiseObject completed");
                bool registered = false;

                // RegConfiguration is the copy of LT.config read by the getEnv helpers and by
                // CopySysFileToReg. doc is a separate copy that this method edits and saves, so
                // saving doc does not refresh RegConfiguration.
                GblVal.RegConfiguration = new XmlDocument();
                GblVal.RegConfiguration.XmlResolver = null;
                GblVal.RegConfiguration.Load(iutility.GblVal.AppPath + "\\" + GblVal.eldirektfilename + "LT.config");
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(iutility.GblVal.AppPath + "\\\\" + GblVal.eldirektfilename + "LT.config");
                XmlNodeList appnodes = doc.GetElementsByTagName("add");
                // registered comes from the registered key in LT.config. If that key is missing,
                // getEnvRegistered throws and validation fails through the outer catch.
                registered = getEnvRegistered(abc);
                string installvalue = getEnvInstall(abc);
                string usevalue = getEnvUse(abc);
                bool isexported = false;
                string pwd = getEnvPassword();
                // A non-empty password on an unregistered install first counts as exported. The
                // exported key in LT.config replaces that guess whenever it can be read; only an
                // exception while reading it keeps the guess.
                if (pwd != "" && !registered) isexported = true;
                try
                {
                    isexported = getEnvIsExported().ToLower() == "true";
                }
                catch (Exception ex)
                {
                    GblVal.AppendLog("Error in getEnvIsExported " + ex.Message + " " + ex.StackTrace);
                }

                RegistryKey regKey = Registry.CurrentUser;
                regKey = regKey.OpenSubKey(abc);
                GblVal.AppendLog("b4 dayDifPutPresent");
                // Registry.GetValue returns the default when the value is missing but null when
                // the key itself is missing. Convert.ToString turns that null into an empty
                // string, so these two strings are never null.
                string installWinvalue = Convert.ToString(Registry.GetValue("HKEY_CURRENT_USER\\" + abc, "Install", "Not Exist"));
                GblVal.AppendLog("b4 dayDifPutPresent2");
                string usewinvalue = Convert.ToString(Registry.GetValue("HKEY_CURRENT_USER\\" + abc, "Use", "Not Exist"));
                GblVal.AppendLog("b4 dayDifPutPresent3");
                // The clock test runs only for an unregistered trial whose user key, Install and
                // Use values and .sys object all exist.
                if (regKey != null && installWinvalue != null && usewinvalue != null && cadreg != null && GblVal.IxdeRoReg != null
                    && installWinvalue != "Not Exist" && usewinvalue != "Not Exist" && !registered)
                {
                    // dayDifPutPresent rewrites Use to today in the registry and in the .sys
                    // object before returning, so later Use comparisons see the refreshed value.
                    // It returns the days left, "Expired", or "Error" when today is earlier than
                    // the stored Use or Install day.
                    string str1 = dayDifPutPresent(abc);
                    // Finds the backdate entry among the add elements. FirstOrDefault gives null
                    // when LT.config has none, and the condition below then rests on the clock
                    // result alone.
                    XmlNode digital1 = appnodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "backdate" )
                        .FirstOrDefault();

                    // && binds tighter than ||, so this reads as two alternatives. One is:
                    // backdate is already true in LT.config, the copy is unregistered and not
                    // exported. The other is: dayDifPutPresent returned "Error", unregistered and
                    // not exported. Once the flag is set, every later start takes this path even
                    // if the clock is corrected.
                    if (digital1 != null && digital1.Attributes["value"].Value.ToLower() == "true" && !registered && !isexported 
                        || str1.ToLower() == "error" && !registered && !isexported)
                    {
                        // Records the backdate flag in all three stores: LT.config through doc,
                        // the .sys object, and the registry key, which CreateSubKey opens for
                        // writing.
                        if (digital1 != null) digital1.Attributes["value"].Value = "true";
                        doc.Save(iutility.GblVal.AppPath + "\\\\" + GblVal.eldirektfilename + "LT.config");
                        if(GblVal.IxdeRoReg != null) GblVal.IxdeRoReg.BackDate = "true";
                        RegistryKey regKeyNew = Registry.CurrentUser;
                        regKeyNew = regKeyNew.CreateSubKey(abc);
                        regKeyNew.SetValue("BackDate", "true");
                        secl.blackList();
                        // showJANE returns false on both of its paths, so regstatus is false here
                        // and this branch ends with evalidlicense FALSE and result 1. The .sys
                        // file is still saved with the current Windows account first.
                        bool regstatus = showJANE();
                        if (GblVal.IxdeRoReg != null)
                        {
                            GblVal.IxdeRoReg.WindowsUserName = Environment.UserDomainName + "\\" + Environment.UserName;
                            GblVal.SerialiseObject<IxdeRoRegistry>(GblVal.IxdeRoReg, sysfilename);
                        }
                        if (regstatus)
                        {
                             
                            GblVal.acadLT_setenv("evalidlicense", "TRUE");
                            return 0;
                        }
                        else
                        { 
                             
                            GblVal.acadLT_setenv("evalidlicense", "FALSE");
                            return 1;
                        }
                    }
                }
                
                    // A .sys file that could not be deserialised marks the install corrupted but
                    // does not stop the remaining checks; the decision comes after the file check.
                    if (cadreg == null)
                {
                    corrupted = true;
                    
                    GblVal.AppendLog("IxdeRoReg is null ");
                }

                // For a registered copy, CopySysFileToReg first syncs LT.config into the .sys
                // object and the registry, and may refresh the licence length. Then
                // Secure.dayDifPutPresent_3year decides expiry. "expired" sets Expired to true,
                // and any result other than "error" sets it to false; either value is written to
                // the .sys object, the registry and LT.config. "error" leaves all three unchanged.
                if (GblVal.IxdeRoReg != null & registered)
                {
                    CopySysFileToReg(abc);
                    Secure sec = new Secure();
                    sec.globalPath = abc;
                    string regvalue = sec.dayDifPutPresent_3year();
                    if (regvalue.ToLower() == "expired")
                    {
                        GblVal.IxdeRoReg.Expired = "true";
                        RFunct.WriteValue(Registry.CurrentUser, abc, "Expired", "true");
                        // doc is reloaded from disk because CopySysFileToReg may have saved
                        // LT.config through RegConfiguration. Saving the copy loaded earlier would
                        // overwrite that change.
                        doc = new XmlDocument();
                        doc.XmlResolver = null;
                        doc.Load(iutility.GblVal.AppPath + "\\\\" + GblVal.eldirektfilename + "LT.config");
                        appnodes = doc.GetElementsByTagName("add");
                        XmlNode digital1 = appnodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "expired")
                        .FirstOrDefault();
                        if (digital1 != null) digital1.Attributes["value"].Value = "true";
                        doc.Save(iutility.GblVal.AppPath + "\\\\" + GblVal.eldirektfilename + "LT.config");

                    }
                    else if(regvalue.ToLower() != "error")
                    {
                        GblVal.IxdeRoReg.Expired = "false";
                        RFunct.WriteValue(Registry.CurrentUser, abc, "Expired", "false");
                        doc = new XmlDocument();
                        doc.XmlResolver = null;
                        doc.Load(iutility.GblVal.AppPath + "\\\\" + GblVal.eldirektfilename + "LT.config");
                        appnodes = doc.GetElementsByTagName("add");
                        XmlNode digital1 = appnodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "expired")
                        .FirstOrDefault();
                        if (digital1 != null) digital1.Attributes["value"].Value = "false";
                        doc.Save(iutility.GblVal.AppPath + "\\\\" + GblVal.eldirektfilename + "LT.config");
                    }

                }
                
                // A .sys file last stamped by another Windows account is copied into this user's
                // registry key, so a second user on the same machine gets matching values before
                // the comparisons below. Errors are only logged.
                if (GblVal.IxdeRoReg != null)
                {
                    if (GblVal.IxdeRoReg.WindowsUserName != Environment.UserDomainName + "\\" + Environment.UserName)
                    {
                        try
                        {
                            CopySysFileToReg(abc);
                            GblVal.AppendLog("CopySysFileToReg done, OpenSubKey ");
                        }
                        catch (Exception ex9)
                        {
                            GblVal.AppendLog("Error CopySysFileToReg " + ex9.Message);
                        }

                    }
                }
                regKey = Registry.CurrentUser.OpenSubKey(abc);
                string winUnIstallKey = "Software\\microsoft\\windows\\currentversion\\uninstall\\{E668335F-7CF8-4F4A-8C0E-AB8F387F81DB}";
                // This Wow6432Node path, assigned second, is the one opened below on both 32-bit
                // and 64-bit systems; the Is64BitOperatingSystem test only writes a log line.
                winUnIstallKey = "Software\\wow6432node\\microsoft\\windows\\currentversion\\uninstall\\{E668335F-7CF8-4F4A-8C0E-AB8F387F81DB}";
                if (GblVal.Is64BitOperatingSystem)
                {
                    GblVal.AppendLog("x64");
                }

                // OpenSubKey returns null when the machine uninstall entry is absent, and that
                // counts as corruption just below.
                RegistryKey regKeywinunintall = Registry.LocalMachine.OpenSubKey(winUnIstallKey);

                //registry values null cases
                if (regKey == null || regKeywinunintall == null)
                {
                    corrupted = true;
                    GblVal.AppendLog("regKey == null || regKeywinunintall == null ");
                }

                //get registry values
                installvalue = Convert.ToString(Registry.GetValue("HKEY_CURRENT_USER\\" + abc, "Install", "Not Exist"));
                // installvalue is now the raw registry string rather than the getEnvInstall
                // result. The is string test is always true for a non-null string, so the
                // effective checks are the empty case, which covers a missing key, and "Not
                // Exist", which covers a missing value.
                if (!(installvalue is string && installvalue != string.Empty && installvalue != "Not Exist"))
                {
                    corrupted = true;
                    GblVal.AppendLog("installvalue == null || installvalue == string.Empty || installvalue == \"Not Exist\" ");
                }
                usevalue = Convert.ToString(Registry.GetValue("HKEY_CURRENT_USER\\" + abc, "Use", "Not Exist"));
                if (!(usevalue is string && usevalue != string.Empty && usevalue != "Not Exist"))
                {
                    corrupted = true;
                    GblVal.AppendLog("usevalue == null || usevalue == string.Empty || usevalue == \"Not Exist\" ");
                }


                //compare registry values with shared file
                if (cadreg != null)
                {
                    // compare installvalue
                    if (installvalue != cadreg.Install)
                    {
                        // The registry strings must equal the .sys values exactly. string != is an
                        // ordinal, case-sensitive comparison, and both sides are logged on a
                        // mismatch.
                        corrupted = true;
                        GblVal.AppendLog("(installvalue != cadreg.Install) ");
                        GblVal.AppendLog("(installvalue != cadreg.Install) " + installvalue + " " + cadreg.Install);
                    }
                    //compare usevalue
                    if (usevalue != cadreg.Use)
                    {
                        corrupted = true;
                        GblVal.AppendLog("(usevalue != cadreg.Use) ");
                        GblVal.AppendLog("(usevalue != cadreg.Use) " + usevalue + " " + cadreg.Use);
                    }

                    GblVal.AppendLog("cadreg != null ");
                }

                if (regKeywinunintall != null)
                {
                    // The machine entry must hold both Install and Use, but only Install is
                    // compared with the current user's value; Use is checked for presence alone.
                    string installwinvalue = Convert.ToString(Registry.GetValue("HKEY_LOCAL_MACHINE\\" + winUnIstallKey, "Install", "Not Exist"));
                    string usewinvalue2 = Convert.ToString(Registry.GetValue("HKEY_LOCAL_MACHINE\\" + winUnIstallKey, "Use", "Not Exist"));
                    if (!(installwinvalue is string && usewinvalue2 is string && installwinvalue != string.Empty && usewinvalue2 != string.Empty
                        && installwinvalue != "Not Exist" && usewinvalue2 != "Not Exist"))
                    {
                        corrupted = true;
                        GblVal.AppendLog("installwinvalue == \"Not Exist\" || usewinvalue == \"Not Exist\" ");
                    }

                    //now compare installvalue
                    if (installvalue != installwinvalue)
                    {
                        corrupted = true;
                        GblVal.AppendLog("installvalue != installwinvalue ");
                        GblVal.AppendLog("installvalue != installwinvalue " + installvalue + " " + installwinvalue);
                    }
                }

                if (regKey != null && GblVal.IxdeRoReg != null)
                {
                    // A Black value in the registry while the .sys object's Black is exactly empty
                    // means the two disagree, which counts as corruption unless the install is
                    // exported. A null Black in the .sys object does not equal the empty string,
                    // so it skips this test.
                    if(GblVal.IxdeRoReg.Black == "" && regKey.GetValue("Black") != null)
                    {
                        if(!isexported)
                        { 
                            corrupted = true;
                            GblVal.AppendLog("Black value sysfile " + GblVal.IxdeRoReg.Black);
                            GblVal.AppendLog("Black value registry " + regKey.GetValue("Black")?.ToString());
                            GblVal.AppendLog("IsExported " + (isexported).ToString());
                        }
                        
                    }
                }

                    object regValIsExported = null;
                if(regKey != null ) regValIsExported = regKey.GetValue("Exported");
                // A registry Exported value of "true", in any letter case, strips registration
                // from the user key: Registered becomes false, the password is emptied, and Black
                // and Exported are set. The key is reopened with write access because the earlier
                // OpenSubKey handle is read-only.
                if (regValIsExported != null &&((string)regValIsExported).ToLower() == "true")
                {
                    if (regKey != null)
                    {
                        regKey = Registry.CurrentUser.OpenSubKey(abc, true);
                        regKey.SetValue("Registered", "false");
                        regKey.SetValue("Password", string.Empty);
                        regKey.SetValue("Black", "True");
                        regKey.SetValue("Exported", "True");
                    }
                    isexported = true;

                }

                // Exported installs also lose their registration in the .sys object and are passed
                // to secl.blackList.
                if (isexported)
                {
                    if (GblVal.IxdeRoReg != null)
                    {
                        GblVal.IxdeRoReg.Registered = "false";
                        GblVal.IxdeRoReg.Black = "true";
                        GblVal.IxdeRoReg.Password = string.Empty;
                    }
                    secl.blackList();
                }
                    // A Black flag of true already stored in the .sys object triggers blackList
                    // again on every validation.
                    if (GblVal.IxdeRoReg != null)
                {
                    if (GblVal.IxdeRoReg.Black != null && GblVal.IxdeRoReg.Black.ToLower() == "true")
                    {
                        secl.blackList();
                    }
                }
                bool isafeFirstTerm = false;
                // A missing properties file sets corrupted and also isafeFirstTerm, which tells
                // the corrupted block below to skip blacklisting. Both files are also in
                // files2check, so the file loop that follows ends validation first.
                if (!File.Exists(iutility.GblVal.AppPath + "\\properties.config") || !File.Exists(iutility.GblVal.AppPath + "\\cproperties.config")) { corrupted = true; isafeFirstTerm = true; }

                //check all files are present

                FileInfo[] lstFiles = new DirectoryInfo(iutility.GblVal.AppPath).GetFiles();

                //if found any missing file not going to start

                foreach (string file in files2check)
                {
                    // Names are compared case-insensitively against the files directly in AppPath;
                    // subfolders are not searched. The first missing name ends validation with a
                    // repair dialog and result 1: code U101 for a trial and R101 for a registered
                    // copy.
                    FileInfo fi = lstFiles.Where(f => f.Name.ToLower() == file.ToLower()).FirstOrDefault();
                    if (fi == null)
                    {
                        if (!registered)
                        {
                            StringBuilder strbuilder = new StringBuilder();
                            strbuilder.AppendLine(GblVal.productcaption + " Fil(er) saknas i mappen för installations / CAD Program.");
                            strbuilder.AppendLine("");
                            strbuilder.AppendLine("Åtgärder:");
                            strbuilder.AppendLine("Stäng CAD Programmet");
                            strbuilder.AppendLine("Starta " + GblVal.productcaption + " Verktyg.");
                            strbuilder.AppendLine("Klicka på alternativ 3. Reparation! Applikationen kommer att återinstalleras i sin helhet.");
                            strbuilder.AppendLine("Starta " + GblVal.productcaption);
                            strbuilder.AppendLine("Om Felet kvarstår kontakta. support@vendor.example");
                            strbuilder.AppendLine("");
                            strbuilder.AppendLine("Error Code: U101");
                            // frmYesNoRepair only displays the text. Its DialogResult is not used,
                            // so the result is 1 whichever button is pressed.
                            SecureApp.frmYesNoRepair frmyesno = new SecureApp.frmYesNoRepair(strbuilder.ToString());
                            if (!GblVal.silent)
                            {
                                DialogResult frmres = frmyesno.ShowDialog();

                            }
                            GblVal.acadLT_setenv("evalidlicense", "FALSE");
                            return (1);
                        }
                        else if (registered)
                        {
                            
                            StringBuilder strbuilder = new StringBuilder();
                            strbuilder.AppendLine(GblVal.productcaption + " Fil(er) saknas i mappen för installations / CAD Program.");
                            strbuilder.AppendLine("");
                            strbuilder.AppendLine("Åtgärder:");
                            strbuilder.AppendLine("Stäng CAD Programmet");
                            strbuilder.AppendLine("Starta " + GblVal.productcaption + " Verktyg.");
                            strbuilder.AppendLine("Klicka på alternativ 3. Reparation! Applikationen kommer att återinstalleras i sin helhet.");
                            strbuilder.AppendLine("Starta " + GblVal.productcaption);
                            strbuilder.AppendLine("Om Felet kvarstår kontakta. support@vendor.example");
                            strbuilder.AppendLine("");
                            strbuilder.AppendLine("Error Code: R101");
                            SecureApp.frmYesNoRepair frmyesno = new SecureApp.frmYesNoRepair(strbuilder.ToString());
                            if (!GblVal.silent)
                            {
                                DialogResult frmres = frmyesno.ShowDialog();

                            }
                            GblVal.acadLT_setenv("evalidlicense", "FALSE");
                            return (1);
                        }
                    }
                   
                }

                // Corruption fails validation in every case. Unless isafeFirstTerm is set, the
                // .sys object is also marked unregistered and blacklisted. The message differs
                // between a trial (U101) and a registered copy (R101).
                if (corrupted)
                {
                    if (!isafeFirstTerm)
                    {
                        GblVal.AppendLog("UIClass.cs Black");
                        // Only the in-memory .sys object changes here; this method returns below
                        // without serialising it.
                        if (GblVal.IxdeRoReg != null)
                        {
                            GblVal.IxdeRoReg.Registered = "false";
                            GblVal.IxdeRoReg.Black = "true";
                        }
                        secl.blackList();
                    }
                    if (!registered)
                    {

                        StringBuilder strbuilder = new StringBuilder();
                        strbuilder.AppendLine("Ett problem uppstått har uppstått i utvärderingslicensen.");
                        strbuilder.AppendLine("Stäng ner CAD programmet");
                        strbuilder.AppendLine("Starta " + GblVal.productcaption + " Verktyg.");
                        strbuilder.AppendLine("");
                        strbuilder.AppendLine("Klicka tredje alternativet. Reparation! Applikationen återinstalleras i sin helhet.");
                        strbuilder.AppendLine("");
                        strbuilder.AppendLine("Starta " + GblVal.productcaption);
                        strbuilder.AppendLine("");
                        strbuilder.AppendLine("Avhjälper inte detta felet kontakta support@vendor.example");
                        strbuilder.AppendLine("");
                        strbuilder.AppendLine("Error Code: U101");
                        SecureApp.frmYesNoRepair frmyesno = new SecureApp.frmYesNoRepair(strbuilder.ToString());
                        if (!GblVal.silent)
                        {
                            DialogResult frmres = frmyesno.ShowDialog();

                        }
                        GblVal.acadLT_setenv("evalidlicense", "FALSE");
                        return (1);

                    }
                    else if (registered)
                    {
                        StringBuilder strbuilder = new StringBuilder();
                        strbuilder.AppendLine("Licens information är ändrad eller saknas för " + GblVal.productcaption + ".");
                        strbuilder.AppendLine("Stäng ner CAD programmet");
                        strbuilder.AppendLine("Starta " + GblVal.productcaption + " Verktyg.");
                        strbuilder.AppendLine("");
                        strbuilder.AppendLine("Klicka tredje alternativet. Reparation! Applikationen återinstalleras i sin helhet.");
                        strbuilder.AppendLine("");
                        strbuilder.AppendLine("Starta " + GblVal.productcaption);
                        strbuilder.AppendLine("");
                        strbuilder.AppendLine("Avhjälper inte detta felet kontakta support@vendor.example");
                        strbuilder.AppendLine("");
                        strbuilder.AppendLine("Error Code: R101");
                        SecureApp.frmYesNoRepair frmyesno = new SecureApp.frmYesNoRepair(strbuilder.ToString());
                        if (!GblVal.silent)
                        {
                            DialogResult frmres = frmyesno.ShowDialog();

                        }
                        GblVal.acadLT_setenv("evalidlicense", "FALSE");
                        return (1);
                    }
                }

                // Reaching this point means cadreg was non-null, because a null .sys object set
                // corrupted and returned above. The property accesses below therefore cannot meet
                // a null object.
                GblVal.IxdeRoReg = cadreg;
                
                // secl.Algorithm makes the final decision from the password read for abc. Its
                // result is held until the .sys file and LT.config have been updated, so those
                // writes happen whether it succeeds or not.
                bool result = secl.Algorithm(secl.GetPassword(abc), abc);

                GblVal.AppendLog("Validation completed");
                
                // Stamping the current Windows account lets the next run detect a different user
                // through the WindowsUserName comparison above.
                GblVal.IxdeRoReg.WindowsUserName = Environment.UserDomainName + "\\" + Environment.UserName;
                GblVal.SerialiseObject<IxdeRoRegistry>(GblVal.IxdeRoReg, sysfilename);
                GblVal.AppendLog("SerialiseObject completed");
                try
                {
                    // doc is reloaded once more so that changes saved by the steps above are kept.
                    // Only daysleft and use are rewritten from the .sys object, and a failure here
                    // is logged without affecting the result.
                    doc.Load(iutility.GblVal.AppPath + "\\\\" + GblVal.eldirektfilename + "LT.config");
                    appnodes = doc.GetElementsByTagName("add");
                    XmlNode digital = appnodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "daysleft")
                    .FirstOrDefault();
                    if (digital != null) digital.Attributes["value"].Value = GblVal.IxdeRoReg.DaysLeft;
                    XmlNode digital2 = appnodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "use")
                    .FirstOrDefault();
                    if (digital2 != null) digital2.Attributes["value"].Value = GblVal.IxdeRoReg.Use;
                    doc.Save(iutility.GblVal.AppPath + "\\\\" + GblVal.eldirektfilename + "LT.config");
                }
                catch(Exception ex7)
                {
                    GblVal.AppendLog("Error in save config file " + ex7.Message + " " + ex7.StackTrace);
                }
                if (result)
                {
                    
                    try
                    {
                        bool ds = true;
                        if (ds)
                        {
                            GblVal.AppendLog("Validateion success! and DLLWraper.AddSupportPath() success");
                        }
                        else
                        {
                            GblVal.AppendLog("Validateion success! and DLLWraper.AddSupportPath() failed");
                            GblVal.acadLT_setenv("evalidlicense", "FALSE");
                            return 1;
                        }
                    }
                    catch(Exception ex8)
                    {
                        GblVal.AppendLog("Validateion success! and DLLWraper.AddSupportPath() failed " +ex8.Message + " " + ex8.StackTrace);
                    }
                    

                    GblVal.acadLT_setenv("evalidlicense", "TRUE");
                    return 0;
                }
                else
                {
                    
                    GblVal.acadLT_setenv("evalidlicense",  "FALSE");
                    return 1;
                }
            }

            catch (Exception ex)
            {
                // Any exception above ends here, including a missing config key or XML node. The
                // message is shown even when GblVal.silent is set, and validation fails.
                MessageBox.Show(ex.Message + " " + ex.StackTrace);
                GblVal.acadLT_setenv("evalidlicense",  "FALSE");
                return 1;
            }
        }



        /// <summary>
        /// Counts trial days left from the registry Install and Use values and refreshes Use to
        /// today; ValidateLicense uses it as its clock test. Each stored value goes through
        /// GblVal.Dycrypt and must then parse as dd-MM-yyyy, or ParseExact throws. Today is rebuilt
        /// from a dd-MM-yyyy string, which drops the time of day and gives whole-day differences.
        /// With 30 trial days, day 10 yields "20", day 30 yields "0" and day 31 yields "Expired".
        /// </summary>
        private static string dayDifPutPresent(string regPath)
        {
            DateTime now = System.DateTime.Now;
            String today = now.ToString("dd-MM-yyyy");
            GblVal.AppendLog("string today = " + today);
            DateTime modifiedDate = System.DateTime.ParseExact(today, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
            RegistryKey regKey = Registry.CurrentUser;
            // CreateSubKey opens the key writable, creating it if absent, which the SetValue below
            // needs.
            regKey = regKey.CreateSubKey(regPath);

            string createDate = (string)regKey.GetValue("Install");
            GblVal.AppendLog("string Install = " + createDate);

            DateTime createDateDt = System.DateTime.ParseExact(GblVal.Dycrypt(createDate), "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
            TimeSpan differenceCreate = modifiedDate.Subtract(createDateDt);
            int dayDifferenceCreate = (int)differenceCreate.TotalDays;

            String updateDate = (string)regKey.GetValue("Use");
            GblVal.AppendLog("string Use = " + updateDate);
            DateTime updateDateC = System.DateTime.ParseExact(GblVal.Dycrypt(updateDate), "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
            TimeSpan differenceUpdate = modifiedDate.Subtract(updateDateC);
            int dayDifferenceUpdate = (int)differenceUpdate.TotalDays;

            // Use is rewritten before the checks below, so the stored day moves to the clock's
            // current day even when "Error" is returned.
            regKey.SetValue("Use", GblVal.Encrypt(today));
            GblVal.IxdeRoReg.Use = GblVal.Encrypt(today);
            updateDate = (string)regKey.GetValue("Use");
            GblVal.AppendLog("after save use value in registry = " + updateDate + ", value in sysfile = " + GblVal.IxdeRoReg.Use);
            // TotalTrialDays is defaulted in the .sys object itself, so the next serialisation of
            // that object stores 30.
            if (GblVal.IxdeRoReg.TotalTrialDays == null || GblVal.IxdeRoReg.TotalTrialDays == string.Empty)
            {
                GblVal.IxdeRoReg.TotalTrialDays = "30";
            }
            int trialDays = Convert.ToInt32(GblVal.IxdeRoReg.TotalTrialDays);

            // A negative difference means the clock reads earlier than a day already recorded. Use
            // is tested first, but both cases return "Error".
            if (dayDifferenceUpdate < 0)
            {
                return "Error"; // backdate
            }
            else if (dayDifferenceCreate < 0)
            { 
                return "Error"; // backdate
            }
            else if (dayDifferenceCreate >= 0 && dayDifferenceCreate <= trialDays) return Convert.ToString((trialDays - dayDifferenceCreate));
            else return "Expired";
        }

        /// <summary>
        /// Reads the licence length compiled into the LTCls.dll file by GenerateTotalDays. The type
        /// is picked by a case-insensitive name prefix. SingleOrDefault throws if two types match
        /// and yields null if none does; either way the catch logs the error and returns "30". The
        /// first field returned by GetFields is read as a static string. An absent DLL gives null
        /// rather than "30".
        /// </summary>
        public static string GetTotalDaysFromDll()
        {
            try
            {
                Assembly asm = GetAssembly();
                if (asm == null)
                {
                    return null;
                }

                string ValidateClassName = "IxdeRo.IxdeRoCls";
                Type type = asm.GetTypes()
                .AsEnumerable()
                .Where(t => t.IsClass && t.FullName.ToLower().StartsWith(ValidateClassName.ToLower()))
                .SingleOrDefault();

                // GenerateTotalDays declares TotalDays first and Sd_Ids second, and the two
                // readers rely on that index order.
                FieldInfo[] field = type.GetFields();
                var value = field[0].GetValue(null);
                string result = value as string;
                return result;
            }
            catch (Exception ex)
            {
                GblVal.AppendLog(ex.Message + " "+ ex.StackTrace);
                return "30";
            }
        }

        /// <summary>
        /// Companion of GetTotalDaysFromDll that reads the second public field as an int array and
        /// returns its numbers as strings; for example {3, 7} becomes {"3", "7"}. A missing DLL
        /// gives null and any error gives an empty array. GenerateTotalDays always writes an empty
        /// Sd_Ids, so the result from such a DLL is empty.
        /// </summary>
        public static string[] GetSubscriptionsFromDll()
        {
            try
            {
                Assembly asm = GetAssembly();
                if (asm == null)
                {
                    return null;
                }

                string ValidateClassName = "IxdeRo.IxdeRoCls";
                Type type = asm.GetTypes()
                .AsEnumerable()
                .Where(t => t.IsClass && t.FullName.ToLower().StartsWith(ValidateClassName.ToLower()))
                .SingleOrDefault();

                FieldInfo[] field = type.GetFields();
                var value = field[1].GetValue(null);
                int[] result = value as int[];

                var result2 = result.Select(v => v.ToString())
                  .ToArray();
                return result2;
            }
            catch (Exception ex)
            {
                GblVal.AppendLog(ex.Message + " " + ex.StackTrace);
                return new string[]{ };
            }
        }

        /// <summary>
        /// Loads the LTCls.dll file from AppPath as bytes rather than by path, so the loaded
        /// assembly does not keep the file open and GenerateTotalDays can overwrite it later in the
        /// same process. Each call loads a fresh copy, and assemblies cannot be unloaded from the
        /// current domain. Errors are shown in a message box and null is returned.
        /// </summary>
        private static Assembly GetAssembly()
        {
            try
            {
                AppDomainSetup setup = new AppDomainSetup();
                setup.ShadowCopyFiles = "true";
                AppDomain.CurrentDomain.SetShadowCopyFiles();
                AppDomain domain = AppDomain.CurrentDomain;
                string dllPath = iutility.GblVal.AppPath + "\\" + GblVal.eldirektfilename + "LTCls.dll";
                if (File.Exists(dllPath))
                {
                    byte[] b = loadFile(dllPath);
                    Assembly asm = domain.Load(b);
                    return asm;
                }
                return null;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + ex.StackTrace);
                return null;
            }
            
        }

        /// <summary>
        /// Reads the whole file into memory with a single Read call. FileMode.Open throws if the
        /// file is missing, and the cast limits the size to what an int can hold.
        /// </summary>
        public static byte[] loadFile(string filename)
        {
            FileStream fs = new FileStream(filename, FileMode.Open);
            byte[] buffer = new byte[(int)fs.Length];

            fs.Read(buffer, 0, buffer.Length);

            fs.Close();
            fs = null;

            return buffer;
        }

        /// <summary>
        /// Writes the LTCls.dll file in AppPath. It contains a static class with the given
        /// TotalDays string and an empty Sd_Ids array, which the two reflection readers above fetch
        /// by position. CodePrimitiveExpression turns the value into a C# string literal, so quotes
        /// or backslashes in it are escaped instead of breaking the source; null becomes an empty
        /// literal.
        /// </summary>
        public static void GenerateTotalDays(string totaldays)
        {
            CSharpCodeProvider provider = new CSharpCodeProvider();
            string totalDaysLiteral;
            using (StringWriter literalWriter = new StringWriter())
            {
                provider.GenerateCodeFromExpression(new CodePrimitiveExpression(totaldays ?? string.Empty), literalWriter, new CodeGeneratorOptions());
                totalDaysLiteral = literalWriter.ToString();
            }

            string code = @"using System;" +
                  @"namespace IxdeRo" +
                  @"{" +
                  @"public static class IxdeRoCls" +
                   "{ " +
                   "    public static string TotalDays = " + totalDaysLiteral + "; " +
                   "    public static int[] Sd_Ids = new int[] { };" +
                    "}" +
                   @"}";


            // GenerateInMemory false together with OutputAssembly writes the DLL to disk,
            // replacing any earlier one at that path.
            CompilerParameters parameters = new CompilerParameters()
            {
                GenerateInMemory = false,
                GenerateExecutable = false,
                OutputAssembly = iutility.GblVal.AppPath + "\\" + GblVal.eldirektfilename + "LTCls.dll"
            };

            CompilerResults results = provider.CompileAssemblyFromSource(parameters, code);

            // Only errors raise the exception, but the message lists every entry in Errors,
            // including warnings.
            if (results.Errors.HasErrors)
            {
                StringBuilder sb = new StringBuilder();

                foreach (CompilerError error in results.Errors)
                {
                    sb.AppendLine(String.Format("Error ({0}): {1}", error.ErrorNumber, error.ErrorText));
                }
                throw new InvalidOperationException(sb.ToString());
            }
        }

        /// <summary>
        /// Shows FrmDateInterrupt modally. A Yes answer starts the register executable from the
        /// folder given by GetCADInstalledPath without waiting for it. Both paths return false.
        /// </summary>
        private static bool showJANE()
        {
            DialogResult dr = DialogResult.No;
            
            
            using (FrmDateInterrupt fdi = new FrmDateInterrupt())
            {
                dr = fdi.ShowDialog();
            }
            if (dr == DialogResult.Yes)
            {
                Process.Start(GetCADInstalledPath() + "\\IxdeRoRegisterEL.exe");
                return false;
            }
            else return false;
        }

        /// <summary>
        /// Returns the CAD program folder stored in the first line of the .in file: the text before
        /// the first '$' after trimming, so a line "C:\CAD$opts" gives "C:\CAD". An empty file
        /// gives an empty string, and only the first line is ever read.
        /// </summary>
        public static string GetCADInstalledPath()
        {
           
            // The using block disposes the reader even on the return from inside the loop.
            using (StreamReader tw = new StreamReader(iutility.GblVal.AppPath + "\\" + GblVal.eldirektfilename +".in"))
            {
                String line;
                while ((line = tw.ReadLine()) != null)
                {
                    try
                    {
                        // Split always yields at least one element, so [0] is the whole trimmed
                        // line when it has no '$'.
                        var CADPath = line.Trim().Split('$')[0];
                        return CADPath;

                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Error : " + ex.Message, GblVal.productname, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        return string.Empty;
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns LT.config's exported value, lowercased, with the key matched case-insensitively.
        /// A missing key leaves node null and throws, which ValidateLicense catches and logs.
        /// </summary>
        private static string getEnvIsExported()
        {
            XmlNodeList appnodes = GblVal.RegConfiguration.GetElementsByTagName("add");
            XmlNode node = appnodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "exported")
                .FirstOrDefault();
            return node.Attributes["value"].Value.ToLower();
        }

        /// <summary>
        /// Same lookup for password. The value is lowercased, and ValidateLicense only tests it for
        /// emptiness.
        /// </summary>
        private static string getEnvPassword()
        {
            XmlNodeList appnodes = GblVal.RegConfiguration.GetElementsByTagName("add");
            XmlNode node = appnodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "password")
                .FirstOrDefault();
            return node.Attributes["value"].Value.ToLower();
        }

        /// <summary>
        /// Returns the .sys object's Use when that object exists. Otherwise it returns the registry
        /// Use value, and when that is also missing, the use key from LT.config lowercased.
        /// CreateSubKey creates the registry key if it is absent, so this read can leave an empty
        /// key behind.
        /// </summary>
        private static string getEnvUse(string abc)
        {
            if (GblVal.IxdeRoReg == null)
            {
                RegistryKey regKey = Registry.CurrentUser;
                regKey = regKey.CreateSubKey(abc);
                object usevalue = regKey.GetValue("Use");
                if (usevalue == null)
                {
                    XmlNodeList appnodes = GblVal.RegConfiguration.GetElementsByTagName("add");
                    XmlNode node = appnodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "use")
                        .FirstOrDefault();
                    return node.Attributes["value"].Value.ToLower();
                }
                else return (string)usevalue;
            }
            else return GblVal.IxdeRoReg.Use;
        }

        /// <summary>
        /// Same three-level fallback as getEnvUse, applied to Install.
        /// </summary>
        private static string getEnvInstall(string abc)
        {
            if (GblVal.IxdeRoReg == null)
            {
                RegistryKey regKey = Registry.CurrentUser;
                regKey = regKey.CreateSubKey(abc);
                object installvalue = regKey.GetValue("Install");
                if (installvalue == null)
                {
                    XmlNodeList appnodes = GblVal.RegConfiguration.GetElementsByTagName("add");
                    XmlNode node = appnodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "install")
                        .FirstOrDefault();
                    return node.Attributes["value"].Value.ToLower();
                }
                else return (string)installvalue;
            }
            else return GblVal.IxdeRoReg.Install;
        }

        /// <summary>
        /// True only when LT.config's registered value is "true" in any letter case; any other text
        /// counts as unregistered.
        /// </summary>
        private static bool getEnvRegistered(string regpath)
        {
            XmlNodeList appnodes = GblVal.RegConfiguration.GetElementsByTagName("add");
            XmlNode node = appnodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "registered")
                .FirstOrDefault();
            return node.Attributes["value"].Value.ToLower() == "true";
            
        }

        private static RegistryKey Form1_Load()
        {
            return null;
        }

        /// <summary>
        /// Rewrites the support-path settings of every profile under keyName\Profiles in the
        /// current user's hive so that AppPath comes first and older entries containing
        /// GblVal.productcaption are dropped. Keys whose name contains the first literal tested
        /// below have five path values under Config. All other keys have ACAD under General, plus
        /// TRUSTEDPATHS under Variables when the key name contains r19.1. Each value is handled in
        /// its own try block, so a failure leaves that value unchanged.
        /// </summary>
        private static void AddSearchPathInCurrentUser(string keyName)
        {
            string[] rk = RFunct.ReadSubKeys(Registry.CurrentUser, keyName + "\\Profiles");
            if (rk == null) return;
            foreach (string val in rk)
            {
                string fullpath = keyName + "\\Profiles\\" + val + "\\General";
                if (keyName.ToLower().Contains("progecad"))
                {
                    fullpath = keyName + "\\Profiles\\" + val + "\\Config";
                    string[] names = { "Blocks", "Menu", "SRCHPATH", "BLOCKSPATH", "MENUPATH", };
                    foreach (string name1 in names)
                    {
                        string name = name1;
                        try
                        {
                            string str = RFunct.ReadValue(Registry.CurrentUser, fullpath, name);
                            // Example rebuild with productcaption "EL": "C:\a;D:\EL\b" becomes
                            // ";C:\a" after filtering and then AppPath + ";C:\a". The
                            // leading-semicolon trim only matters when AppPath is empty.
                            string[] searcharr = str.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                            string str1 = "";
                            foreach (string pathitem in searcharr)
                            {
                                if (!pathitem.ToUpper().Contains(GblVal.productcaption.ToUpper()))
                                {
                                    str1 = str1 + ";" + pathitem;
                                }
                            }
                            str1 = iutility.GblVal.AppPath + str1;
                            if (str1.StartsWith(";")) str1 = str1.Substring(1);
                            RFunct.WriteValue(Registry.CurrentUser, fullpath, name, str1);
                        }
                        catch { }
                    }
                }
                else
                {
                    string name = "ACAD";
                    try
                    {

                        string str = RFunct.ReadValue(Registry.CurrentUser, fullpath, name);
                        string[] searcharr = str.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        string str1 = "";
                        string pathitem = "";
                        foreach (string item7 in searcharr)
                        {
                            pathitem = item7;
                            if (pathitem.ToLower().Contains("\\appdata\\"))
                            {
                                pathitem = "%USERPROFILE%" + pathitem.Substring(pathitem.ToLower().IndexOf("\\appdata\\"));
                            }
                            if (!pathitem.ToUpper().Contains(GblVal.productcaption.ToUpper()))
                            {
                                str1 = str1 + ";" + pathitem;
                            }
                        }
                        str1 = iutility.GblVal.AppPath + str1;
                        if (str1.StartsWith(";")) str1 = str1.Substring(1);
                        RFunct.WriteValue(Registry.CurrentUser, fullpath, name, str1);
                    }
                    catch { }

                    if (keyName.ToLower().Contains("r19.1"))
                    {
                        fullpath = keyName + "\\Profiles\\" + val + "\\Variables";
                        try
                        {
                            string str = RFunct.ReadValue(Registry.CurrentUser, fullpath, "TRUSTEDPATHS");
                            // When the read yields null, AppPath alone is written as the trusted
                            // path list.
                            if (str == null)
                            {
                                RFunct.WriteValue(Registry.CurrentUser, fullpath, "TRUSTEDPATHS", iutility.GblVal.AppPath);
                            }
                            else
                            {
                                string[] searcharr = str.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                                string str1 = "";
                                string pathitem = "";
                                foreach (string item7 in searcharr)
                                {
                                    pathitem = item7;
                                    if (pathitem.ToLower().Contains("\\appdata\\"))
                                    {
                                        pathitem = "%USERPROFILE%" + pathitem.Substring(pathitem.ToLower().IndexOf("\\appdata\\"));
                                    }
                                    if (!pathitem.ToUpper().Contains(GblVal.productcaption.ToUpper()))
                                    {
                                        str1 = str1 + ";" + pathitem;
                                    }
                                }
                                str1 = iutility.GblVal.AppPath + str1;
                                if (str1.StartsWith(";")) str1 = str1.Substring(1);
                                RFunct.WriteValue(Registry.CurrentUser, fullpath, "TRUSTEDPATHS", str1);
                            }
                        }
                        catch { }

                    }
                }
            }
        }

        /// <summary>
        /// Decides whether a licence refresh is due. It returns true when no LicenseCheckedDate is
        /// stored, when at least one whole day has passed since that date, or when dayDifPutPresent
        /// reports "Error"; in each of those cases today is stored. A date stored the day before
        /// gives 1 and true, one stored today gives 0 and false. The date is stored lowercased as
        /// dd-MMM-yyyy and parsed back with the current culture.
        /// </summary>
        public static bool CheckLicense10Days()
        {
            RegistryKey regKey = Registry.CurrentUser;
            regKey = regKey.CreateSubKey(abc);
            object licenseCheckedDate = regKey.GetValue("LicenseCheckedDate");

            if (licenseCheckedDate != null)
            {
                string licenseDate = (string)regKey.GetValue("LicenseCheckedDate");

                DateTime licenseCheckedDate1 = System.DateTime.ParseExact(licenseDate, "dd-MMM-yyyy", System.Globalization.CultureInfo.CurrentCulture);
                DateTime modifiedDate = System.DateTime.ParseExact(System.DateTime.Now.ToString("dd-MM-yyyy"), "dd-MM-yyyy", System.Globalization.CultureInfo.CurrentCulture);
                TimeSpan difference = modifiedDate.Subtract(licenseCheckedDate1);
                int dayDifference = (int)difference.TotalDays;
                // dayDifPutPresent also has side effects here: it rewrites Use to today and needs
                // GblVal.IxdeRoReg to be set. Its count is not used, only the "error" case.
                string regvalue = dayDifPutPresent();
                if (regvalue.ToLower()=="error")
                {
                    regKey.SetValue("LicenseCheckedDate", System.DateTime.Now.ToString("dd-MMM-yyyy").ToLower());
                    return true;
                }
                int countDay = 1;
                if (dayDifference >= countDay)
                {
                    regKey.SetValue("LicenseCheckedDate", System.DateTime.Now.ToString("dd-MMM-yyyy").ToLower());
                    return true;
                }
                else
                {
                    return false;
                }

            }
            else
            {
                regKey.SetValue("LicenseCheckedDate", System.DateTime.Now.ToString("dd-MMM-yyyy").ToLower());
                return true;
            }
        }

        /// <summary>
        /// Registered counterpart of the private overload. Days are counted from RegisteredDate
        /// instead of Install, and the length comes from TotalDays; each is taken from the registry
        /// when the .sys field is empty. "Error" is returned when today is earlier than Use or
        /// RegisteredDate. Otherwise the result is TotalDays minus days since registration, which
        /// goes negative after expiry: 365 with registration 400 days ago gives "-35".
        /// Convert.ToInt32 gives 0 for a null TotalDays.
        /// </summary>
        public static string dayDifPutPresent()
        {
            DateTime now = System.DateTime.Now;
            String today = now.ToString("dd-MM-yyyy");
            GblVal.AppendLog("string today = " + today);
            DateTime modifiedDate = System.DateTime.ParseExact(today, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
            RegistryKey regKey = Registry.CurrentUser;
            regKey = regKey.CreateSubKey(abc);

            if (GblVal.IxdeRoReg.RegisteredDate == null || GblVal.IxdeRoReg.RegisteredDate == string.Empty)
            {
                GblVal.IxdeRoReg.RegisteredDate = (string)regKey.GetValue("RegisteredDate");
            }
            string createDate = GblVal.IxdeRoReg.RegisteredDate;
            GblVal.AppendLog("string Install = " + createDate);

            DateTime createDateDt = System.DateTime.ParseExact(GblVal.Dycrypt(createDate), "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
            TimeSpan differenceCreate = modifiedDate.Subtract(createDateDt);
            int dayDifferenceCreate = (int)differenceCreate.TotalDays;

            String updateDate = (string)regKey.GetValue("Use");
            GblVal.AppendLog("string Use = " + updateDate);
            DateTime updateDateC = System.DateTime.ParseExact(GblVal.Dycrypt(updateDate), "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
            TimeSpan differenceUpdate = modifiedDate.Subtract(updateDateC);
            int dayDifferenceUpdate = (int)differenceUpdate.TotalDays;

            regKey.SetValue("Use", GblVal.Encrypt(today));
            GblVal.IxdeRoReg.Use = GblVal.Encrypt(today);
            updateDate = (string)regKey.GetValue("Use");
            GblVal.AppendLog("after save use value in registry = " + updateDate + ", value in sysfile = " + GblVal.IxdeRoReg.Use);

            // Falling back to the registry copy also stores it in the .sys object, so the next
            // serialisation keeps it.
            if (GblVal.IxdeRoReg.TotalDays == null || GblVal.IxdeRoReg.TotalDays == string.Empty)
            {
                GblVal.IxdeRoReg.TotalDays = (string)regKey.GetValue("TotalDays");
            }
            int trialDays = Convert.ToInt32(GblVal.IxdeRoReg.TotalDays);

            if (dayDifferenceUpdate < 0)
            {
                return "Error"; // backdate
            }
            else if (dayDifferenceCreate < 0)
            {
                return "Error"; // backdate
            }
            else if (dayDifferenceCreate >= 0 && dayDifferenceCreate <= trialDays) return Convert.ToString((trialDays - dayDifferenceCreate));
            else return Convert.ToString((trialDays - dayDifferenceCreate));
        }

        /// <summary>
        /// Copies LT.config's licence fields into the .sys object, then writes them all to the user
        /// key abc. Registration details, RegisteredDate and TotalDays always come from LT.config.
        /// Install, Use and Expired are filled only when the .sys object lacks them, so dates
        /// already tracked there win. Every key looked up must exist in LT.config, or the null node
        /// throws. For a registered copy the length may also be refreshed online, at most once a
        /// day, via CheckLicense10Days.
        /// </summary>
        private static void CopySysFileToReg(string abc)
        {
            XmlNodeList appnodes = GblVal.RegConfiguration.GetElementsByTagName("add");
            XmlNode node = appnodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "registered")
                .FirstOrDefault();
            GblVal.IxdeRoReg.Registered = node.Attributes["value"].Value;

            XmlNode node1 = appnodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "password")
                .FirstOrDefault();
            GblVal.IxdeRoReg.Password = node1.Attributes["value"].Value;

            XmlNode node2 = appnodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "username")
                .FirstOrDefault();
            GblVal.IxdeRoReg.UserName = node2.Attributes["value"].Value;

            XmlNode node3 = appnodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "serialkey")
                .FirstOrDefault();
            GblVal.IxdeRoReg.SerialKey = node3.Attributes["value"].Value;

            XmlNode node4 = appnodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "email")
                .FirstOrDefault();
            GblVal.IxdeRoReg.Email= node4.Attributes["value"].Value;

            XmlNode node5 = appnodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "phone")
                .FirstOrDefault();
            GblVal.IxdeRoReg.Phone = node5.Attributes["value"].Value;

            XmlNode node6 = appnodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "address")
                .FirstOrDefault();
            GblVal.IxdeRoReg.Address = node6.Attributes["value"].Value;

            XmlNode node7 = appnodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "cadprogram")
                .FirstOrDefault();
            GblVal.IxdeRoReg.CADProgram = node7.Attributes["value"].Value;

            XmlNode node8 = appnodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "companyname")
                .FirstOrDefault();
            GblVal.IxdeRoReg.CompanyName = node8.Attributes["value"].Value;

            XmlNode node9 = appnodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "install")
                .FirstOrDefault();
            if (GblVal.IxdeRoReg.Install == null) GblVal.IxdeRoReg.Install = node9.Attributes["value"].Value;

            XmlNode node10 = appnodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "use")
                .FirstOrDefault();
            if (GblVal.IxdeRoReg.Use == null) GblVal.IxdeRoReg.Use = node10.Attributes["value"].Value;

            XmlNode node11 = appnodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "expired")
                .FirstOrDefault();
            if (GblVal.IxdeRoReg.Expired == null) GblVal.IxdeRoReg.Expired = node11.Attributes["value"].Value;

            XmlNode node12 = appnodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "registereddate")
                .FirstOrDefault();
            // RegisteredDate must be set before CheckLicense10Days runs below, because the
            // dayDifPutPresent call inside it counts from this field.
            GblVal.IxdeRoReg.RegisteredDate = node12.Attributes["value"].Value;

            XmlNode node13 = appnodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "totaldays")
                .FirstOrDefault();
            // oldTotalDays keeps the .sys value from before LT.config overwrote it, for use by the
            // offline branch below.
            var oldTotalDays = GblVal.IxdeRoReg.TotalDays;
            GblVal.IxdeRoReg.TotalDays = node13.Attributes["value"].Value;

            RegistryKey regKey = Registry.CurrentUser.CreateSubKey(abc);

            // Only registered copies refresh the licence length; other copies go straight to the
            // registry writes.
            if (GblVal.IxdeRoReg.Registered.ToLower() == "true")
            {
                GetLicenseBL getml = new GetLicenseBL();
                string newTotalDays ="30";

                // Online, when a day has passed, the address check decides whether gettotaldays is
                // queried for the serial key. After a query the sync date is stored as yyyy-MM-dd,
                // the DLL is regenerated, subscriptions are updated, and a changed length is
                // announced together with the new expiry. Offline, or when no day has passed, the
                // current TotalDays is kept.
                if (getml.IsNetworkAvailable())
                {
                    if (CheckLicense10Days())
                    {
                        if (!getml.IsAddressAvailable())
                        {
                            //show message that adress is not exported
                            frmIsAddress frmaddress = new frmIsAddress();
                            frmaddress.ShowDialog();
                            // When the address check fails, the dialog is shown and the stored
                            // TotalDays is kept, so nothing is regenerated.
                            newTotalDays = GblVal.IxdeRoReg.TotalDays;
                        }
                        else
                        {
                            AppendLog("CheckLicense10Days true");
                            newTotalDays = getml.gettotaldays(GblVal.IxdeRoReg.SerialKey);
                            string existingtotaldays = GblVal.IxdeRoReg.TotalDays;
                            bool expirydatechanged = false;
                            regKey.SetValue("LastDatesyncwithDatabase", DateTime.Now.ToString("yyyy-MM-dd"));
                            if (existingtotaldays != newTotalDays)
                            {
                                expirydatechanged = true;
                            }
                            // The DLL is regenerated after every query, whether or not the length
                            // changed.
                            GenerateTotalDays(newTotalDays);
                            GblVal.updateSubscriptions(GblVal.IxdeRoReg.SerialKey);
                            if (expirydatechanged)
                            {
                                string str6 = GblVal.IxdeRoReg.RegisteredDate;
                                GblVal.ExpiryDate = System.DateTime.ParseExact(GblVal.Dycrypt(str6), "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture).AddDays(Convert.ToDouble(newTotalDays)).ToString("yyyy-MM-dd");
                                // Passing a fresh TopMost form as the owner keeps the message box
                                // above other windows.
                                MessageBox.Show(new Form { TopMost = true }, "Licensens giltighetstid har uppdaterats.\nNytt Exp. Datum : " + GblVal.ExpiryDate, GblVal.productcaption + " Förläng licenstid", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                    }
                    else
                    {
                        AppendLog("CheckLicense10Days false");
                        newTotalDays = GblVal.IxdeRoReg.TotalDays;
                    }
                }
                else
                {
                    newTotalDays = GblVal.IxdeRoReg.TotalDays;
                    // When LT.config supplied no TotalDays but the .sys object had one, the old
                    // length is compiled back into the DLL and kept.
                    if (newTotalDays == null && oldTotalDays !=null && oldTotalDays != string.Empty)
                    {
                        GenerateTotalDays(oldTotalDays);
                        newTotalDays = oldTotalDays;
                    }
                }
                // A changed length is written to the totaldays node of RegConfiguration and saved
                // to LT.config, which is why ValidateLicense reloads its own copy of that file
                // afterwards.
                if (newTotalDays != GblVal.IxdeRoReg.TotalDays)
                {
                    GblVal.IxdeRoReg.TotalDays = newTotalDays;
                    node13.Attributes["value"].Value = GblVal.IxdeRoReg.TotalDays;
                    GblVal.RegConfiguration.Save(iutility.GblVal.AppPath + "\\" + GblVal.eldirektfilename + "LT.config");
                }
            }
            // RegistryKey.SetValue throws on a null value, which is why Black and DaysLeft are
            // written only under their conditions. Black is never cleared here; it is only written
            // when it is "true".
            regKey.SetValue("Address", GblVal.IxdeRoReg.Address);
            GblVal.AppendLog("added Address");
            if (GblVal.IxdeRoReg.Black == "true") regKey.SetValue("Black", GblVal.IxdeRoReg.Black);
            GblVal.AppendLog("added Black");
            regKey.SetValue("CADProgram", GblVal.IxdeRoReg.CADProgram);
            GblVal.AppendLog("added CADProgram");
            regKey.SetValue("CompanyName", GblVal.IxdeRoReg.CompanyName);
            GblVal.AppendLog("added CompanyName");
            if (GblVal.IxdeRoReg.DaysLeft != null) regKey.SetValue("DaysLeft", GblVal.IxdeRoReg.DaysLeft);
            GblVal.AppendLog("added DaysLeft");
            regKey.SetValue("Email", GblVal.IxdeRoReg.Email);
            GblVal.AppendLog("added Email");
            regKey.SetValue("Install", GblVal.IxdeRoReg.Install);
            GblVal.AppendLog("added Install");
            regKey.SetValue("Password", GblVal.IxdeRoReg.Password);
            GblVal.AppendLog("added Password");
            regKey.SetValue("Phone", GblVal.IxdeRoReg.Phone);
            GblVal.AppendLog("added Phone");
            regKey.SetValue("Registered", GblVal.IxdeRoReg.Registered);
            GblVal.AppendLog("added Registered");
            regKey.SetValue("SerialKey", GblVal.IxdeRoReg.SerialKey);
            GblVal.AppendLog("added SerialKey");
            regKey.SetValue("Use", GblVal.IxdeRoReg.Use);
            GblVal.AppendLog("added Use");
            regKey.SetValue("UserName", GblVal.IxdeRoReg.UserName);
            GblVal.AppendLog("added UserName");
            regKey.SetValue("RegisteredDate", GblVal.IxdeRoReg.RegisteredDate);
            GblVal.AppendLog("added RegisteredDate");
            // The registry's RegisteredDate and TotalDays are what dayDifPutPresent falls back to
            // when the .sys object lacks them.
            regKey.SetValue("TotalDays", GblVal.IxdeRoReg.TotalDays);
            regKey.SetValue("Expired", GblVal.IxdeRoReg.Expired);
        }

        
        /// <summary>
        /// Loads the same appSettings into GblVal and iutility.GblVal as the other entry points, so
        /// they are in place before SetDefaultSettingsBL.SetEnviroments runs.
        /// </summary>
        public static void SetDefaultSettings()
        {
            FileInfo localfileinfo = new FileInfo(Assembly.GetExecutingAssembly().Location);
            GblVal.LocalConfiguration = ConfigurationManager.OpenExeConfiguration(localfileinfo.FullName);
            GblVal.ParentModuleName = GblVal.LocalConfiguration.AppSettings.Settings["ParentModuleName"].Value;
            iutility.GblVal.AppPath = GblVal.LocalConfiguration.AppSettings.Settings["configPath"].Value;
            GblVal.SlowSpeedCutOff = GblVal.LocalConfiguration.AppSettings.Settings["SlowSpeedCutOff"].Value;
            GblVal.acadexe = GblVal.LocalConfiguration.AppSettings.Settings["acadexe"].Value;
            iutility.GblVal.acadexe = GblVal.acadexe;
            iutility.GblVal.ParentModuleName = GblVal.ParentModuleName;
            SetDefaultSettingsBL.SetEnviroments();
        }

        /// <summary>
        /// Stores the tab index, brand and klass in GblVal, then runs the parameterless RunUI.
        /// </summary>
        public static void RunUI(int maintindex,string brand,string klass)
        {
            GblVal.MainTabIndex = maintindex;
            GblVal.brand = brand;
            GblVal.klass = klass;
            RunUI();
        }
        /// <summary>
        /// Shows the main form when the licence is valid. It attaches message-box handlers for
        /// unhandled UI-thread and domain exceptions and detaches them in finally, so they cover
        /// only this call. It exits the process if the .in file, LT.config or UI.exe.config is
        /// missing, then calls ValidateLicense. On 0, frmMain is shown modally at a position chosen
        /// by EFROMPOPUP. Otherwise GblVal.SliderCompleted is set and GblVal.sliderThread is
        /// aborted.
        /// </summary>
        public static void RunUI()
        {
            // Null brand or klass become empty strings, so neither is null after this call.
            if(GblVal.brand == null) GblVal.brand = string.Empty;
            if (GblVal.klass == null) GblVal.klass = string.Empty;
            try
            {
                FileInfo mytest = new FileInfo(Assembly.GetExecutingAssembly().Location);

                // Add the event handler for handling UI thread exceptions to the event.
                try
                {
                    // SetUnhandledExceptionMode and SetCompatibleTextRenderingDefault throw
                    // InvalidOperationException once a window exists in the process. The empty
                    // catch lets RunUI continue with the settings already in force.
                    System.Windows.Forms.Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                    SetProcessDPIAware();
                    System.Windows.Forms.Application.EnableVisualStyles();
                    System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
                }
                catch { }

                // The handlers are attached here with new delegate instances and removed in
                // finally with equal ones. Delegate removal matches by target and method, so the
                // same handlers are detached.
                System.Windows.Forms.Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(ThreadExceptionHandler);

                // Add the event handler for handling non-UI thread exceptions to the event. 
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(DomainExceptionHandler);


                GblVal.LocalConfiguration = ConfigurationManager.OpenExeConfiguration(mytest.FullName);
                GblVal.ParentModuleName = GblVal.LocalConfiguration.AppSettings.Settings["ParentModuleName"].Value;
                iutility.GblVal.AppPath = GblVal.LocalConfiguration.AppSettings.Settings["configPath"].Value;
                GblVal.SlowSpeedCutOff = GblVal.LocalConfiguration.AppSettings.Settings["SlowSpeedCutOff"].Value;
                GblVal.acadexe = GblVal.LocalConfiguration.AppSettings.Settings["acadexe"].Value;
                iutility.GblVal.acadexe = GblVal.acadexe;
                iutility.GblVal.ParentModuleName = GblVal.ParentModuleName;
                FileInfo p1fileinfo = new FileInfo(iutility.GblVal.AppPath + "\\" + GblVal.eldirektfilename + ".in");
                if (!p1fileinfo.Exists)
                {
                    frmAlertWPF frmwpfalert = new frmAlertWPF();
                    frmwpfalert.frmAlert(p1fileinfo.FullName + " fil är raderad.");
                    frmwpfalert.ShowDialog();
                    // SliderCompleted is set before the process exits, as in the other two file
                    // checks below.
                    GblVal.SliderCompleted = true;
                    System.Environment.Exit(0);
                }
                p1fileinfo = new FileInfo(iutility.GblVal.AppPath + "\\" + GblVal.eldirektfilename + "LT.config");
                if (!p1fileinfo.Exists)
                {
                    frmAlertWPF frmwpfalert = new frmAlertWPF();
                    frmwpfalert.frmAlert(p1fileinfo.FullName + " fil är raderad.");
                    frmwpfalert.ShowDialog();
                    GblVal.SliderCompleted = true;
                    System.Environment.Exit(0);
                }
                string conffilePath = iutility.GblVal.AppPath + "\\" + GblVal.eldirektfilename + "UI.exe.config";
                if (!File.Exists(conffilePath))
                {
                    frmAlertWPF frmwpfalert = new frmAlertWPF();
                    frmwpfalert.frmAlert(new FileInfo(conffilePath).FullName + " fil är raderad.");
                    frmwpfalert.ShowDialog();
                    GblVal.SliderCompleted = true;
                    System.Environment.Exit(0);
                }

                GblVal.acadltregkey = GblVal.GetRegisterKey();
                StringBuilder frompopup = new StringBuilder(); 
                    // EFROMPOPUP is read through iutility.DLLWraper.InvokeacedGetEnv before
                    // validation. "0" centres the form, "1" places it at mainformx/mainformy from
                    // UI.exe.config, and any other value centres it.
                    iutility.DLLWraper.InvokeacedGetEnv("EFROMPOPUP", frompopup);

                if (ValidateLicense() == 0)
                {
                    using (frmMain frmmain = new frmMain())
                    {
                        if (frompopup.ToString() == "0")
                        {
                            frmmain.StartPosition = FormStartPosition.CenterScreen;
                        }
                        else if (frompopup.ToString() == "1")
                        {
                            conffilePath = iutility.GblVal.AppPath + "\\" + GblVal.eldirektfilename + "UI.exe.config";

                            XmlDocument doc = new XmlDocument();
                            doc.XmlResolver = null;
                            doc.Load(conffilePath);
                            XmlNodeList appnodes = doc.GetElementsByTagName("add");
                            XmlNode node3 = appnodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "mainformy")
                                .FirstOrDefault();


                            // A missing mainformy or mainformx key leaves the node null and
                            // throws. Coordinates that are not integers make Convert.ToInt32 throw
                            // FormatException, which the catch below reports with a time-stamped
                            // message.
                            string mainFormY = node3.Attributes["value"].Value;

                            XmlNode node4 = appnodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "mainformx")
                                .FirstOrDefault();
                            string mainFormX = node4.Attributes["value"].Value;

                            frmmain.StartPosition = FormStartPosition.Manual;
                            frmmain.Location = new System.Drawing.Point(Convert.ToInt32(mainFormX), Convert.ToInt32(mainFormY));
                        }
                        else
                        {
                            frmmain.StartPosition = FormStartPosition.CenterScreen;

                        }
                        // ShowDialog blocks until the main form closes, and the using block
                        // disposes the form afterwards.
                        frmmain.ShowDialog();
                    }
                }
                else
                {
                    // SliderCompleted is set before the slider thread is stopped, and only when
                    // validation fails.
                    GblVal.SliderCompleted = true;
                    try
                    {
                        GblVal.sliderThread?.Abort();
                    }
                    catch (ThreadAbortException)
                    {
                    }
                }

            }
            catch (FormatException ex)
            {
                string errorMsg = DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss") + " >> "
                        + ex.Message + System.Environment.NewLine + ex.StackTrace +
                        System.Environment.NewLine;
                MessageBox.Show(errorMsg, GblVal.productname);
            }
            catch (Exception ex)
            {
                string errorMsg = DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss") + " >> "
                        + ex.Message + System.Environment.NewLine + ex.StackTrace +
                        System.Environment.NewLine;
                MessageBox.Show(errorMsg, GblVal.productname);
            }
            finally
            {
                System.Windows.Forms.Application.ThreadException -= new System.Threading.ThreadExceptionEventHandler(ThreadExceptionHandler);

                AppDomain.CurrentDomain.UnhandledException -= new UnhandledExceptionEventHandler(DomainExceptionHandler);
            }

        }
        /// <summary>
        /// Attached only while RunUI runs. Under CatchException mode, UI-thread exceptions arrive
        /// here; the handler shows them with a time stamp and stack trace, and the message loop
        /// continues.
        /// </summary>
        public static void ThreadExceptionHandler(object sender, ThreadExceptionEventArgs e)
        {
            string errorMsg = DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss") + " >> "
                    + e.Exception.Message + System.Environment.NewLine + e.Exception.StackTrace +
                    System.Environment.NewLine;
            MessageBox.Show(errorMsg, GblVal.productname);
        }

        /// <summary>
        /// A domain-level unhandled exception cannot be absorbed; this message box appears before
        /// the runtime ends the process.
        /// </summary>
        public static void DomainExceptionHandler(object sender, UnhandledExceptionEventArgs e)
        {
            Exception ex = (Exception)e.ExceptionObject;
            string errorMsg = DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss") + " >> "
                    + ex.Message + System.Environment.NewLine + ex.StackTrace +
                    System.Environment.NewLine;
            MessageBox.Show(errorMsg, GblVal.productname);
        }
        /// <summary>
        /// Registry sub-path holding all licence values. It is used under HKEY_CURRENT_USER and, in
        /// CopyValueFromRegistry, under HKEY_USERS\&lt;SID&gt;. Several methods take a parameter of
        /// the same name that shadows this field.
        /// </summary>
        private static string abc = GblVal.HKEY_CURRENT_USER_SETTINGS;

        /// <summary>
        /// Every name here must exist directly in AppPath for ValidateLicense to pass, matched
        /// case-insensitively and by name only. The properties files are listed too, so a missing
        /// one ends validation in the file loop before the corrupted block runs.
        /// </summary>
        private static string[] files2check = new string[] {
    "BSAB96-EL LT.config",
    "BH90-EL.config",
    "POINT40-EL.config",
    "ELLTCustomSettings.config",
    "cproperties.config",
    "properties.config",
    "IxdeRoELLT.dll",
    "IxdeRoELLT.fas",
    "IxdeRoELLTLoad.fas",
    "WPFControlsEL.dll",
    "IxdeRoEL_symbols.lsp",
    "BH90-ELLT-SBF1021-2.config",
    "IxdeRoELLT.cuix",
    "EllaNix.exe.config",
    "IxdeRoELLTLine.config",
    "EllaNix.exe",
    "IxdeRoELLT.exe",
    "IXDERO_LICENSAVTAL_AVSEENDE_PROGRAMVARA.pdf",
    "IxdeRo_EL_manual.pdf",
    "IxdeRo_SB20-2.dwt",
    "IxdeRo.dwt",
    "IxdeRoEL.lin",
    "KNXSLB.slb",
    "ELSLB.slb",
    "ELLTToolbar.scr",
    "A0.dwg",
    "A1L.dwg",
    "A1LL.dwg",
    "A2L.dwg",
    "A2LL.dwg",
    "A3L.dwg",
    "A3LL.dwg",
    "A3S.dwg",
    "A3XL.dwg",
    "A4L.dwg",
    "A4S.dwg",
    "ANDRTXT.dwg",
    "CD150.dwg",
    "CD1100.dwg",
    "CD1200.dwg",
    "CD1400.dwg",
    "CDN1.dwg",
    "CDN2.dwg",
    "CDN3.dwg",
    "CDN4.dwg",
    "CDN5.dwg",
    "CDN6.dwg",
    "CDRHA11.dwg",
    "CDRHA12.dwg",
    "CDRHA13.dwg",
    "CDRHA3.dwg",
    "CDRHA4.dwg",
    "ED-600-001.dwg",
    "ED-600-002.dwg",
    "ED-600-003.dwg",
    "ED-600-004.dwg",
    "ED-600-005.dwg",
    "ED-600-006.dwg",
    "ED-600-007.dwg",
    "ED-600-010.dwg",
    "ED-600-011.dwg",
    "ED-600-0111.dwg",
    "ED-600-012.dwg",
    "ED-600-0121.dwg",
    "ED-600-013.dwg",
    "ED-600-014.dwg",
    "ED-600-015.dwg",
    "ED-600-016.dwg",
    "ED-600-017.dwg",
    "ED-600-018.dwg",
    "ED-600-019.dwg",
    "ED-600-020.dwg",
    "ED-600-C01.dwg",
    "ED-600-C01t.DWG",
    "ED-600-C02.dwg",
    "ED-600-C03.dwg",
    "ED-600-C04.dwg",
    "ED-600-C05.dwg",
    "ED-600-C06.dwg",
    "ED-600-C061.dwg",
    "ED-600-C062.dwg",
    "ED-600-C063.dwg",
    "ED-600-C07.dwg",
    "ED-600-C08.dwg",
    "ED-600-C09.dwg",
    "ED-600-C10.dwg",
    "ED-600-C11.dwg",
    "ED-600-C12.dwg",
    "ED-600-C13.dwg",
    "ED-600-C14.dwg",
    "ED-600-C15.dwg",
    "ED-600-C16.dwg",
    "ED-600-C17.dwg",
    "ED-600-C18.dwg",
    "ED-600-C19.dwg",
    "ED-600-C20.dwg",
    "ED-600-C21.dwg",
    "ED-600-C22.dwg",
    "ED-600-C23.dwg",
    "ED-600-C24.dwg",
    "ED-600-C25.dwg",
    "ED-600-C26.dwg",
    "ED-600-C27.dwg",
    "ED-600-C273.dwg",
    "ED-600-C274.dwg",
    "ED-600-C28.dwg",
    "ED-600T-001.dwg",
    "ED-600T-002.dwg",
    "ED-600T-002R.dwg",
    "ED-600T-003.dwg",
    "ED-600T-003R.dwg",
    "ED-600T-006.dwg",
    "ED-610-001.dwg",
    "ED-610-002.dwg",
    "ED-610-003.dwg",
    "ED-610-004.dwg",
    "ED-610-005.dwg",
    "ED-610-006.dwg",
    "ED-620-001.dwg",
    "ED-620-002.dwg",
    "ED-620-003.dwg",
    "ED-620-004.dwg",
    "ED-620-005.dwg",
    "ED-620-006.dwg",
    "ED-620-007.dwg",
    "ED-620-008.dwg",
    "ED-620-009.dwg",
    "ED-620-010.dwg",
    "ED-620-011.dwg",
    "ED-620-012.dwg",
    "ED-620-013.dwg",
    "ED-620-014.dwg",
    "ED-620-015.dwg",
    "ED-620-016.dwg",
    "ED-620-017.dwg",
    "ED-620-018.dwg",
    "ED-620-019.dwg",
    "ED-620-020.dwg",
    "ED-620-021.dwg",
    "ED-620-022.dwg",
    "ED-620-023.dwg",
    "ED-620-024.dwg",
    "ED-620-025.dwg",
    "ED-620-026.dwg",
    "ED-620-027.dwg",
    "ED-620-028.dwg",
    "ED-620-029.dwg",
    "ED-620-030.dwg",
    "ED-620-031.dwg",
    "ED-620-032.dwg",
    "ED-620-033.dwg",
    "ED-620-034.dwg",
    "ED-620-035.dwg",
    "ED-620-036.dwg",
    "ED-620-037.dwg",
    "ED-620-038.dwg",
    "ED-620-039.dwg",
    "ED-620-040.dwg",
    "ED-620-041.dwg",
    "ED-620-0411.dwg",
    "ED-620-0412.dwg",
    "ED-620-042.dwg",
    "ED-620-043.dwg",
    "ED-620-044.dwg",
    "ED-620-045.dwg",
    "ED-620-046.dwg",
    "ED-620-047.dwg",
    "ED-620-048.dwg",
    "ED-620-049.dwg",
    "ED-620-050.dwg",
    "ED-631-001I.dwg",
    "ED-631-002I.dwg",
    "ED-631-003I.dwg",
    "ED-631-050.dwg",
    "ED-631-051.dwg",
    "ED-631-001.dwg",
    "ED-631-002.dwg",
    "ED-631-003.dwg",
    "ED-631-004.dwg",
    "ED-631-005.dwg",
    "ED-631-006.dwg",
    "ED-631-007.dwg",
    "ED-631-008.dwg",
    "ED-631-009.dwg",
    "ED-631-010.dwg",
    "ED-631-011.dwg",
    "ED-631-012.dwg",
    "ED-631-013.dwg",
    "ED-631-014.dwg",
    "ED-631-015.dwg",
    "ED-631-016.dwg",
    "ED-631-017.dwg",
    "ED-631-018.dwg",
    "ED-631-019.dwg",
    "ED-631-020.dwg",
    "ED-631-021.dwg",
    "ED-631-022.dwg",
    "ED-631-023.dwg",
    "ED-631-024.dwg",
    "ED-631-025.dwg",
    "ED-631-026.dwg",
    "ED-631-027.dwg",
    "ED-631-028.dwg",
    "ED-631-029.dwg",
    "ED-631-030.dwg",
    "ED-631-031.dwg",
    "ED-631-032.dwg",
    "ED-631-033.dwg",
    "ED-631-034.dwg",
    "ED-631-035.dwg",
    "ED-631-036.dwg",
    "ED-631-037.dwg",
    "ED-631-038.dwg",
    "ED-631-039.dwg",
    "ED-631-040.dwg",
    "ED-631-041.dwg",
    "ED-631-042.dwg",
    "ED-631-043.dwg",
    "ED-631-044.dwg",
    "ED-631-045.dwg",
    "ED-631-046.dwg",
    "ED-632-001.dwg",
    "ED-632-002.dwg",
    "ED-632-003.dwg",
    "ED-632-004.dwg",
    "ED-632-005.dwg",
    "ED-632-006.dwg",
    "ED-632-007.dwg",
    "ED-632-008.dwg",
    "ED-632-009.dwg",
    "ED-633-001.dwg",
    "ED-633-002.dwg",
    "ED-633-003.dwg",
    "ED-633-004.dwg",
    "ED-633-005.dwg",
    "ED-633-006.dwg",
    "ED-633-007.dwg",
    "ED-633-008.dwg",
    "ED-633-009.dwg",
    "ED-633-010.dwg",
    "ED-633-011.dwg",
    "ED-633-012.dwg",
    "ED-634-001.dwg",
    "ED-634-002.dwg",
    "ED-634-003.dwg",
    "ED-634-004.dwg",
    "ED-634-005.dwg",
    "ED-634-006.dwg",
    "ED-634-007.dwg",
    "ED-634-008.dwg",
    "ED-634-009.dwg",
    "ED-641-001.dwg",
    "ED-641-002.dwg",
    "ED-641-003.dwg",
    "ED-641-004.dwg",
    "ED-641-005.dwg",
    "ED-641-006.dwg",
    "ED-641-007.dwg",
    "ED-641-008.dwg",
    "ED-641-009.dwg",
    "ED-641-010.dwg",
    "ED-641-011.dwg",
    "ED-641-012.dwg",
    "ED-641-013.dwg",
    "ED-641-014.dwg",
    "ED-641-015.dwg",
    "ED-641-016.dwg",
    "ED-641-017.dwg",
    "ED-641-018.dwg",
    "ED-641-019.dwg",
    "ED-641-020.dwg",
    "ED-641-021.dwg",
    "ED-641-022.dwg",
    "ED-641-023.dwg",
    "ED-641-024.dwg",
    "ED-641-025.dwg",
    "ED-641-026.dwg",
    "ED-641-027.dwg",
    "ED-641-028.dwg",
    "ED-641-029.dwg",
    "ED-641-030.dwg",
    "ED-641-031.dwg",
    "ED-641-032.dwg",
    "ED-641-033.dwg",
    "ED-641-034.dwg",
    "ED-641-035.dwg",
    "ED-641-036.dwg",
    "ED-641-037.dwg",
    "ED-641-038.dwg",
    "ED-641-039.dwg",
    "ED-641-040.dwg",
    "ED-641-041.dwg",
    "ED-641-042.dwg",
    "ED-641-043.dwg",
    "ED-641-044.dwg",
    "ED-641-045.dwg",
    "ED-641-046.dwg",
    "ED-643-001.dwg",
    "ED-643-002.dwg",
    "ED-643-003.dwg",
    "ED-643-004.dwg",
    "ED-643-005.dwg",
    "ED-643-006.dwg",
    "ED-643-007.dwg",
    "ED-643-008.dwg",
    "ED-643-009.dwg",
    "ED-643-010.dwg",
    "ED-643-011.dwg",
    "ED-643-012.dwg",
    "ED-643-082.dwg",
    "ED-643-083.dwg",
    "ED-643-084.dwg",
    "ED-643-085.dwg",
    "ED-643-086.dwg",
    "ED-643-087.dwg",
    "ED-643-088.dwg",
    "ED-643-089.dwg",
    "ED-643-090.dwg",
    "ED-643-091.dwg",
    "ED-643-092.dwg",
    "ED-643-093.dwg",
    "ED-644-001.dwg",
    "ED-644-002.dwg",
    "ED-644-003.dwg",
    "ED-644-004.dwg",
    "ED-644-005.dwg",
    "ED-644-006.dwg",
    "ED-644-007.dwg",
    "ED-644-008.dwg",
    "ED-644-009.dwg",
    "ED-644-010.dwg",
    "ED-644-011.dwg",
    "ED-644-012.dwg",
    "ED-644-013.dwg",
    "ED-644-014.dwg",
    "ED-644-015.dwg",
    "ED-644-016.dwg",
    "ED-644-017.dwg",
    "ED-644-018.dwg",
    "ED-644-019.dwg",
    "ED-644-020.dwg",
    "ED-644-021.dwg",
    "ED-644-022.dwg",
    "ED-644-023.dwg",
    "ED-646-001.dwg",
    "ED-646-002.dwg",
    "ED-646-003.dwg",
    "ED-646-004.dwg",
    "ED-646-005.dwg",
    "ED-646-006.dwg",
    "ED-646-007.dwg",
    "ED-646-008.dwg",
    "ED-646-009.dwg",
    "ED-646-010.dwg",
    "ED-646-011.dwg",
    "ED-646-012.dwg",
    "ED-646-013.dwg",
    "ED-646-014.dwg",
    "ED-646-015.dwg",
    "ED-646-016.dwg",
    "ED-646-017.dwg",
    "ED-646-018.dwg",
    "ED-646-019.dwg",
    "ED-646-020.dwg",
    "ED-646-021.dwg",
    "ED-646-022.dwg",
    "ED-646-023.dwg",
    "ED-646-024.dwg",
    "ED-646-025.dwg",
    "ED-646-026.dwg",
    "ED-646-027.dwg",
    "ED-646-100.dwg",
    "ED-646-101.dwg",
    "ED-682-001.dwg",
    "ED-682-002.dwg",
    "ED-682-003.dwg",
    "ED-682-004.dwg",
    "ED-682-005.dwg",
    "ED-682-006.dwg",
    "ED-682-007.dwg",
    "ED-682-008.dwg",
    "ED-682-009.dwg",
    "ED-682-010.dwg",
    "ED-682-011.dwg",
    "ED-682-012.dwg",
    "ED-682-013.dwg",
    "ED-682-014.dwg",
    "ED-682-015.dwg",
    "ED-682-016.dwg",
    "ED-682-017.dwg",
    "ED-682-018.dwg",
    "ED-682-019.dwg",
    "ED-682-020.dwg",
    "ED-682-021.dwg",
    "ED-682-022.dwg",
    "ED-682-023.dwg",
    "ED-682C-001.dwg",
    "ED-682C-002.dwg",
    "ED-682C-003.dwg",
    "ED-682C-004.dwg",
    "ED-682C-005.dwg",
    "ED-682C-006.dwg",
    "ED-682C-007.dwg",
    "ED-682C-008.dwg",
    "ED-682C-009.dwg",
    "ED-682C-010.dwg",
    "ED-682C-011.dwg",
    "ED-682C-012.dwg",
    "ED-682C-013.dwg",
    "ED-682C-014.dwg",
    "ED-682C-015.dwg",
    "ED-682C-016.dwg",
    "ED-682C-017.dwg",
    "ED-682C-018.dwg",
    "ED-682C-019.dwg",
    "ED-682C-020.dwg",
    "ED-682C-021.dwg",
    "ED-KNX-0001.dwg",
    "ED-KNX-0002.dwg",
    "ED-KNX-0003.dwg",
    "ED-KNX-0004.dwg",
    "ED-KNX-0005.dwg",
    "ED-KNX-0006.dwg",
    "ED-KNX-0007.dwg",
    "ED-KNX-0008.dwg",
    "ED-KNX-0009.dwg",
    "ED-KNX-0010.dwg",
    "ED-KNX-0011.dwg",
    "ED-KNX-0012.dwg",
    "ED-KNX-0013.dwg",
    "ED-KNX-0014.dwg",
    "ED-KNX-0015.dwg",
    "ED-KNX-0016.dwg",
    "ED-KNX-0017.dwg",
    "ED-KNX-0018.dwg",
    "ED-KNX-0019.dwg",
    "ED-KNX-0020.dwg",
    "ED-KNX-0021.dwg",
    "ED-KNX-0022.dwg",
    "ED-KNX-0023.dwg",
    "ED-KNX-0024.dwg",
    "ED-KNX-0025.dwg",
    "ED-KNX-0026.dwg",
    "ED-KNX-0027.dwg",
    "ED-KNX-0028.dwg",
    "ED-KNX-0029.dwg",
    "ED-KNX-0030.dwg",
    "ED-KNX-0031.dwg",
    "ED-KNX-0032.dwg",
    "ED-KNX-0033.dwg",
    "ED-KNX-0034.dwg",
    "ED-KNX-0035.dwg",
    "ED-KNX-0036.dwg",
    "ED-KNX-0037.dwg",
    "ED-KNX-0038.dwg",
    "ED-KNX-0039.dwg",
    "ED-KNX-0040.dwg",
    "ED-KNX-0041.dwg",
    "ED-KNX-0042.dwg",
    "ED-KNX-0043.dwg",
    "ED-KNX-0044.dwg",
    "ED-KNX-0045.dwg",
    "ED-KNX-0046.dwg",
    "ED-KNX-0047.dwg",
    "ED-KNX-0048.dwg",
    "ED-KNX-0049.dwg",
    "ED-KNX-0050.dwg",
    "ED-KNX-0051.dwg",
    "ED-KNX-0052.dwg",
    "ED-KNX-0053.dwg",
    "ED-KNX-0054.dwg",
    "ED-KNX-0055.dwg",
    "ED-KNX-0056.dwg",
    "ED-KNX-0057.dwg",
    "ED-KNX-0058.dwg",
    "ED-KNX-0059.dwg",
    "ED-KNX-0060.dwg",
    "ED-KNX-0061.dwg",
    "ED-KNX-0062.dwg",
    "ED-KNX-0063.dwg",
    "ED-KNX-0064.dwg",
    "ED-KNX-0065.dwg",
    "ED-KNX-0066.dwg",
    "ED-KNX-0067.dwg",
    "ED-KNX-0068.dwg",
    "ED-KNX-0069.dwg",
    "ED-KNX-00691.dwg",
    "ED-KNX-00692.dwg",
    "ED-KNX-00693.dwg",
    "ED-KNX-00694.dwg",
    "ED-KNX-0070.dwg",
    "ED-KNX-0071.dwg",
    "ED-KNX-0072.dwg",
    "ED-KNX-0073.dwg",
    "ED-KNX-0074.dwg",
    "ED-KNX-0075.dwg",
    "ED-KNX-0076.dwg",
    "ED-KNX-0077.dwg",
    "ED-KNX-M001.dwg",
    "ED-KNX-M002.dwg",
    "ED-KNX-M003.dwg",
    "ED-KNX-M004.dwg",
    "ED-KNX-M005.dwg",
    "ED-KNX-M006.dwg",
    "ED-KNX-M007.dwg",
    "ED-SOR-001.dwg",
    "ED-SOR-002.dwg",
    "ED-SOR-003.dwg",
    "ED-SOR-004.dwg",
    "ED-SOR-005.dwg",
    "ED-SOR-006.dwg",
    "ED-SOR-007.dwg",
    "ED-SOR-008.dwg",
    "ED-SOR-009.dwg",
    "ED-SOR-010.dwg",
    "ED-SOR-100.dwg",
    "ED-SOR-101.dwg",
    "ED-VVS-001.dwg",
    "ED-VVS-002.dwg",
    "ED-VVS-003.dwg",
    "ED-VVS-004.dwg",
    "ED-VVS-005.dwg",
    "ED-VVS-006.dwg",
    "ED-VVS-007.dwg",
    "ED-VVS-008.dwg",
    "ED-VVS-009.dwg",
    "ED-VVS-101.dwg",
    "ED-VVS-102.dwg",
    "ED-VVS-103.dwg",
    "ED-VVS-104.dwg",
    "ED-VVS-105.dwg",
    "ED-VVS-106.dwg",
    "ED-VVS-107.dwg",
    "ED-VVS-108.dwg",
    "EDLine.dwg",
    "EDLT-600T-006.dwg",
    "REF1.dwg",
    "REF2.dwg",
    "REF3.dwg",
    "REF4.dwg",
    "REF5.dwg",
    "REF6.dwg",
    "REF7.dwg",
    "revpil.dwg",
    "TD320M.dwg",
    "ED-620-080.dwg",
    "ED-620-081.dwg",
    "ED-620-082.dwg",
    "ED-634-003g.dwg",
    "ED-634-004g.dwg",
    "ED-634-005g.dwg",
    "ED-634-006g.dwg",
    "ED-634-007g.dwg",
    "ED-634-008g.dwg",
    "ED641-0501.dwg",
    "ED641-0502.dwg",
    "ED641-0503.dwg",
    "ED641-0504.dwg",
    "ED641-0505.dwg",
    "ED641-0506.dwg",
    "ED641-0507.dwg",
    "ED641-0508.dwg",
    "ED641-0509.dwg",
    "ED641-0601.dwg",
    "ED641-0602.dwg",
    "ED641-0603.dwg",
    "ED641-0604.dwg",
    "ED641-0605.dwg",
    "ED641-0606.dwg",
    "ED641-0607.dwg",
    "ED641-0608.dwg",
    "ED641-0609.dwg",
    "ED641-0610.dwg",
    "ED641-0611.dwg",
    "ED641-0701.dwg",
    "ED641-0702.dwg",
    "ED641-0703.dwg",
    "ED641-0704.dwg",
    "ED641-0705.dwg",
    "ED641-0706.dwg",
    "ED641-0707.dwg",
    "ED641-0708.dwg",
    "ED641-0709.dwg",
    "ED641-0710.dwg",
    "ED641-0711.dwg",
    "ED641-0712.dwg",
    "ED641-0713.dwg",
    "ED641-0714.dwg",
    "ED641-0715.dwg",
    "ED641-0716.dwg",
    "ED641-0717.dwg",
    "ED641-0718.dwg",
    "ED641-0719.dwg",
    "ED641-0720.dwg",
    "ED641-1601.dwg",
    "ED641-1602.dwg",
    "ED641-1603.dwg",
    "ED641-1604.dwg",
    "ED641-1605.dwg",
    "ED641-1606.dwg",
    "ED641-1607.dwg",
    "ED641-1801.dwg",
    "ED641-1802.dwg",
    "ED641-1803.dwg",
    "ED641-1804.dwg",
    "ED641-1805.dwg",
    "ED641-1806.dwg",
    "ED641-1807.dwg",
    "ED641-1808.dwg",
    "ED641-1809.dwg",
    "ED641-1810.dwg",
    "ED641-1811.dwg",
    "ED641-1812.dwg",
    "ED641-1813.dwg",
    "ED641-1814.dwg",
    "ED643-0401.dwg",
    "ED643-0402.dwg",
    "ED643-0403.dwg",
    "ED643-0404.dwg",
    "ED643-0405.dwg",
    "ED643-0406.dwg",
    "ED643-0407.dwg",
    "ED643-0408.dwg",
    "ED643-0409.dwg",
    "ED643-0410.dwg",
    "ED643-0411.dwg",
    "ED643-0412.dwg",
    "ED643-0413.dwg",
    "ED644-0801.dwg",
    "ED644-0802.dwg",
    "ED644-0803.dwg",
    "ED644-0804.dwg",
    "ED644-0805.dwg",
    "ED644-0806.dwg",
    "ED644-0807.dwg",
    "ED644-0808.dwg",
    "ED644-0809.dwg",
    "ED644-0810.dwg",
    "ED644-0811.dwg",
    "ED644-0812.dwg",
    "ED644-0813.dwg",
    "ED644-0814.dwg",
    "ED644-0815.dwg",
    "ED644-0820.dwg",
    "ED644-0821.dwg",
    "ED644-0822.dwg",
    "ED644-0823.dwg",
    "ED644-0824.dwg",
    "ED644-0825.dwg",
    "ED644-0826.dwg",
    "ED644-0827.dwg",
    "ED644-0828.dwg",
    "ED644-0829.dwg",
    "ED644-0830.dwg",
    "ED644-0831.dwg",
    "ED644-0832.dwg",
    "ED644-0833.dwg",
    "ED644-0834.dwg",
    "ED644-0835.dwg",
    "ED644-1001.dwg",
    "ED644-1002.dwg",
    "ED644-1003.dwg",
    "ED644-1004.dwg",
    "ED644-1005.dwg",
    "ED644-1006.dwg",
    "ED644-1007.dwg",
    "ED644-1008.dwg",
    "ED644-1009.dwg",
    "ED644-1010.dwg",
    "ED644-1011.dwg",
    "ED644-1012.dwg",
    "ED644-1013.dwg",
    "ED644-1014.dwg",
    "ED644-1015.dwg",
    "ED644-1016.dwg",
    "ED644-1017.dwg",
    "ED644-1018.dwg",
    "ED644-1019.dwg",
    "ED644-1020.dwg",
    "ED644-1021.dwg",
    "ED644-1022.dwg",
    "ED644-1023.dwg",
    "ED644-1024.dwg",
    "ED644-1025.dwg",
    "ED644-1026.dwg",
    "ED644-1027.dwg",
    "ED644-1028.dwg",
    "ED644-1029.dwg",
    "ED644-1030.dwg",
    "ED644-1040.dwg",
    "ED644-1041.dwg",
    "ED644-1042.dwg",
    "ED644-1043.dwg",
    "ED644-1044.dwg",
    "ED644-1045.dwg",
    "ED644-1046.dwg",
    "ED644-1047.dwg",
    "ED644-1048.dwg",
    "ED644-1049.dwg",
    "ED644-1050.dwg",
    "ED644-1051.dwg",
    "ED644-1052.dwg",
    "ED644-1053.dwg",
    "ED644-1054.dwg",
    "ED644-1055.dwg",
    "ED644-1056.dwg",
    "ED644-1057.dwg",
    "ED644-1058.dwg",
    "ED644-1059.dwg",
    "ED644-1070.dwg",
    "ED644-1071.dwg",
    "ED644-1072.dwg",
    "ED644-1073.dwg",
    "ED644-1074.dwg",
    "ED644-1075.dwg",
    "ED644-1076.dwg",
    "ED644-1077.dwg",
    "ED644-1078.dwg",
    "ED644-1079.dwg",
    "ED644-1080.dwg",
    "ED644-1081.dwg",
    "ED644-1082.dwg",
    "ED644-1083.dwg",
    "ED644-1084.dwg",
    "ED644-1085.dwg",
    "ED644-1086.dwg",
    "ED644-1087.dwg",
    "ED644-1088.dwg",
    "ED644-1089.dwg",
    "ED644-1090.dwg",
    "ED644-1091.dwg",
    "ED644-1092.dwg",
    "ED644-1093.dwg",
    "ED644-1101.dwg",
    "ED644-1102.dwg",
    "ED644-1103.dwg",
    "ED644-1104.dwg",
    "ED644-1105.dwg",
    "ED644-1106.dwg",
    "ED644-1107.dwg",
    "ED644-1108.dwg",
    "ED644-1109.dwg",
    "ED644-1110.dwg",
    "ED644-1111.dwg",
    "ED644-1112.dwg",
    "ED644-1113.dwg",
    "ED644-1114.dwg",
    "ED644-1115.dwg",
    "ED644-1116.dwg",
    "ED644-1117.dwg",
    "ED644-1118.dwg",
    "ED644-1119.dwg",
    "ED644-1130.dwg",
    "ED644-1131.dwg",
    "ED644-1132.dwg",
    "ED644-1133.dwg",
    "ED644-1134.dwg",
    "ED644-1135.dwg",
    "ED644-1136.dwg",
    "ED644-1137.dwg",
    "ED644-1201.dwg",
    "ED644-1202.dwg",
    "ED644-1203.dwg",
    "ED644-1205.dwg",
    "ED644-1206.dwg",
    "ED644-1207.dwg",
    "ED644-1221.dwg",
    "ED644-1222.dwg",
    "ED644-1223.dwg",
    "ED644-1224.dwg",
    "ED644-1225.dwg",
    "ED644-1226.dwg",
    "ED644-1227.dwg",
    "ED644-1228.dwg",
    "ED644-1229.dwg",
    "ED644-1230.dwg",
    "ED644-1231.dwg",
    "ED644-1232.dwg",
    "ED644-1301.dwg",
    "ED644-1302.dwg",
    "ED644-1303.dwg",
    "ED644-1304.dwg",
    "ED644-1305.dwg",
    "ED644-1306.dwg",
    "ED644-1307.dwg",
    "ED644-1308.dwg",
    "ED644-1309.dwg",
    "ED644-1310.dwg",
    "ED644-1311.dwg",
    "ED644-1312.dwg",
    "ED644-1313.dwg",
    "ED644-1314.dwg",
    "ED644-1314G.dwg",
    "ED644-1315.dwg",
    "ED644-1318.dwg",
    "ED644-1321.dwg",
    "ED644-1322.dwg",
    "ED644-1323.dwg",
    "ED644-1324.dwg",
    "ED644-1325.dwg",
    "ED644-1326.dwg",
    "ED644-1327.dwg",
    "ED644-1328.dwg",
    "ED644-1329.dwg",
    "ED644-1330.dwg",
    "ED644-1331.dwg",
    "ED644-1332.dwg",
    "ED644-1333.dwg",
    "ED644-1401.dwg",
    "ED644-1402.dwg",
    "ED644-1403.dwg",
    "ED644-1404.dwg",
    "ED644-1405.dwg",
    "ED644-1406.dwg",
    "ED644-1407.dwg",
    "ED644-1408.dwg",
    "ED644-1409.dwg",
    "ED644-1410.dwg",
    "ED644-1411.dwg",
    "ED644-1412.dwg",
    "ED644-1413.dwg",
    "ED644-1414.dwg",
    "ED644-1415.dwg",
    "ED644-1416.dwg",
    "ED644-1417.dwg",
    "ED644-1418.dwg",
    "ED644-1419.dwg",
    "ED644-1420.dwg",
    "ED644-1421.dwg",
    "ED644-1430.dwg",
    "ED644-1431.dwg",
    "ED644-1432.dwg",
    "ED644-1433.dwg",
    "ED644-1434.dwg",
    "ED644-1435.dwg",
    "ED644-1436.dwg",
    "ED644-1437.dwg",
    "ED644-1438.dwg",
    "ED644-1439.dwg",
    "ED644-1501.dwg",
    "ED644-1502.dwg",
    "ED644-1503.dwg",
    "ED644-1504.dwg",
    "ED644-1505.dwg",
    "ED644-1506.dwg",
    "ED644-1507.dwg",
    "ED644-1508.dwg",
    "ED644-1509.dwg",
    "ED644-1510.dwg",
    "ED644-1511.dwg",
    "ED646-0901.dwg",
    "ED646-0902.dwg",
    "ED646-0903.dwg",
    "ED646-0904.dwg",
    "ED646-0905.dwg",
    "ED646-0906.dwg",
    "ED646-0907.dwg",
    "ED646-0908.dwg",
    "ED646-0909.dwg",
    "ED646-0910.dwg",
    "ED646-0911.dwg",
    "ED646-0912.dwg",
    "ED646-0913.dwg",
    "ED646-0914.dwg",
    "ED646-0915.dwg",
    "ED646-0916.dwg",
    "ED646-0917.dwg",
    "ED646-0918.dwg",
    "ED646-0919.dwg",
    "ED646-0920.dwg",
    "ED646-0920G.dwg",
    "ED646-0921.dwg",
    "ED646-0922.dwg",
    "ED646-0923.dwg",
    "ED646-0924.dwg",
    "ED646-0924D.dwg",
    "ED646-0924H.dwg",
    "ED646-0925.dwg",
    "ED646-0926.dwg",
    "ED646-0927.dwg",
    "ED646-0928.dwg",
    "ED646-0929.dwg",
    "ED646-0930.dwg",
    "ED646-0940.dwg",
    "ED646-0941.dwg",
    "ED646-0942.dwg",
    "ED646-0943.dwg",
    "ED646-0944.dwg",
    "ED646-0945.dwg",
    "ED646-0946.dwg",
    "ED646-0947.dwg",
    "ED646-0948.dwg",
    "ED646-0949.dwg",
    "ED646-0950.dwg",
    "ED646-0951.dwg",
    "ED646-0952.dwg",
    "ED646-0953.dwg",
    "ED646-0954.dwg",
    "ED646-0955.dwg",
    "ED646-0956.dwg",
    "ED646-0957.dwg",
    "ED646-0958.dwg",
    "ED646-0959.dwg",
    "ED646-0960.dwg",
    "ED646-0970.dwg",
    "ED646-0971.dwg",
    "ED646-0972.dwg",
    "ED646-0973.dwg",
    "ED646-0974.dwg",
    "ED646-0975.dwg",
    "ED646-0976.dwg",
    "ED646-0977.dwg",
    "ED646-0978.dwg",
    "ED646-0979.dwg",
    "ED646-0980.dwg",
    "ED646-0981.dwg",
    "ED646-0982.dwg",
    "ED646-0983.dwg",
    "ED646-0984.dwg",
    "ED646-0985.dwg",
    "ED646-0986.dwg",
    "ED646-0987.dwg",
    "ED646-0988.dwg",
    "ED646-0989.dwg",
    "ED646-0990.dwg",
    "ED-631-052.dwg",
    "ED-620-011.dwg",
    "ED-620-011A.dwg",
    "ED-620-013.dwg",
    "ED-620-013A.dwg",
    "ED-620-014.dwg",
    "ED-620-014A.dwg",
    "ED-620-022.dwg",
    "ED-620-022A.dwg",
    "ED-620-024.dwg",
    "ED-620-024A.dwg",
    "ED-620-025.dwg",
    "ED-620-025A.dwg",
    "ED-620-030.dwg",
    "ED-620-030A.dwg",
    "ED-620-048.dwg",
    "ED-620-048A.dwg",
    "ED-660-004.dwg",
    "ED-660-005.dwg",
    "ED-660-006.dwg",
    "ED-660-007.dwg",
    "ED-660-A001.dwg",
    "ED-660-A002.dwg",
    "ED-660-A003.dwg",
    "ED-660-P001.dwg",
    "ED-660-P002.dwg",
    "ED-660-P003.dwg",
    "ED-660-P004.dwg",
    "ED-660-P005.dwg",
    "ED-660-P006.dwg",
    "ED-660-P007.dwg",
    "ED-660-P010.dwg",
    "ED-660-P011.dwg",
    "ED-660-P012.dwg",
    "ED643-0405.dwg",
    "ED641-0721.dwg",
    "ED644-1009F.dwg",
    "ED644-1009i.dwg",
    "ED644-1009IF.dwg",
    "ED644-1094.dwg",
    "ED644-1095.dwg",
    "ED644-1311i.dwg",
    "ED644-1334.dwg",
    "ED644-1335.dwg",
    "ED644-1336.dwg",
    "ED644-1337.dwg",
    "ED641-0722.dwg",
    "ED644-1096.dwg",
    "ED644-1338.dwg",
    "ED644-1339.dwg",
    "ED644-1340.dwg",
    "ED646-0991.dwg"
};
    }
}
