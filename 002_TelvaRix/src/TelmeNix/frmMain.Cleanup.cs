/*
 * Runs an automatic cleanup for one product version. button1_Click reports progress and picks a
 * per-version registry path under HKEY_CURRENT_USER. If that install is registered but not yet
 * exported, it first calls DoExport, which needs the network, sends the stored serial key to a
 * license service and marks the license values in HKEY_CURRENT_USER and in each loaded user hive.
 * When the GblVal flags say the CAD application and its files are closed, and the install folder
 * is writable, DoWork removes registry keys, uninstall entries, install files and folders, CAD
 * menu and toolbar entries, and product files in CAD paths. State is shared through GblVal
 * (filename, selectedVersion, Guids, Menugroupname) and the ixderodir field, which button1_Click
 * sets before DoWork reads it.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Management;
using System.Threading;
using System.Diagnostics;
using System.Windows.Threading;
using DordeZa;
namespace TelmeNix
{
    public partial class frmMain
    {
        /// <summary>
        /// Runs the automatic cleanup for the version passed in "input". It returns the
        /// installation folder path, or null when no install folder is found or the CAD
        /// application or its files are not marked closed. It returns an empty string when the
        /// version is empty.
        /// </summary>
        public string button1_Click(System.Windows.Controls.ProgressBar uiprogress,string input)
        {
            appendlog("Automatic Cleanup");
             Thread thsleep;
           
            // Each progress update runs on its own new thread that calls SetProgressBarValue. The
            // threads are started and never joined, so the order in which 10, 30, 50, 80 and 100
            // reach the bar depends on scheduling.
            thsleep = new Thread(delegate() { SetProgressBarValue(uiprogress, 10); });
            thsleep.Start();
            // selectedVersion is cleared before any check, so an early return leaves it empty
            // instead of holding the version from an earlier run.
            GblVal.selectedVersion = string.Empty;
            // filename is the Vars value with "LT" appended. The GblVal tables used later
            // (Productcaption, Guids, Registryvariable, Menugroupname) are all indexed by this
            // string.
            GblVal.filename = TelvaRix.Vars.vvsfilename + "LT";
            if (GblVal.filename == string.Empty)
            {
                MessageBox.Show("Application name cannot be empty", GblVal.caption);
                this.appendlog("Application name cannot be empty");
                return string.Empty;
            }
            GblVal.selectedVersion = input;
            // An empty version returns an empty string. This differs from the null returned when
            // the closed flags are not set or no folder is found.
            if (GblVal.selectedVersion == string.Empty)
            {
                MessageBox.Show("Product version cannot be empty", GblVal.caption);
                this.appendlog("Product version cannot be empty");
                return string.Empty;
            }
            string appname = GblVal.filename;
            this.appendlog("before GetInstallationPath");
            // The default is Software\<appname>\Settings. Each Contains check below can overwrite
            // it, and the checks are independent ifs, so the last match wins. For example, input
            // "4.24.03" ends with Software\<appname>\Settings\4.24.03. Input matching none of the
            // strings keeps the plain Settings key. This chain has no "1.00.00" check, while the
            // one in DoExport does.
            string regpath = @"Software\" + appname + "\\Settings";
            if (GblVal.selectedVersion.Contains("2.18.01"))
            {
                regpath = @"Software\" + appname + "\\Settings\\2.18.01";
            }
            if (GblVal.selectedVersion.Contains("2.18.02"))
            {
                regpath = @"Software\" + appname + "\\Settings\\2.18.02";
            }
            if (GblVal.selectedVersion.Contains("2.18.05"))
            {
                regpath = @"Software\" + appname + "\\Settings\\2.18.05";
            }
            if (GblVal.selectedVersion.Contains("2.19.01"))
            {
                regpath = @"Software\" + appname + "\\Settings\\2.19.01";
            }
            if (GblVal.selectedVersion.Contains("2.19.02"))
            {
                regpath = @"Software\" + appname + "\\Settings\\2.19.02";
            }
            if (GblVal.selectedVersion.Contains("2.19.03"))
            {
                regpath = @"Software\" + appname + "\\Settings\\2.19.03";
            }
            if (GblVal.selectedVersion.Contains("2.20.01"))
            {
                regpath = @"Software\" + appname + "\\Settings\\2.20.01";
            }
            if (GblVal.selectedVersion.Contains("2.20.02"))
            {
                regpath = @"Software\" + appname + "\\Settings\\2.20.02";
            }
            if (GblVal.selectedVersion.Contains("2.20.03"))
            {
                regpath = @"Software\" + appname + "\\Settings\\2.20.03";
            }
            if (GblVal.selectedVersion.Contains("2.21.01"))
            {
                regpath = @"Software\" + appname + "\\Settings\\2.21.01";
            }
            if (GblVal.selectedVersion.Contains("2.21.02"))
            {
                regpath = @"Software\" + appname + "\\Settings\\2.21.02";
            }
            if (GblVal.selectedVersion.Contains("3.22.01"))
            {
                regpath = @"Software\" + appname + "\\Settings\\3.22.01";
            }
            if (GblVal.selectedVersion.Contains("3.22.02"))
            {
                regpath = @"Software\" + appname + "\\Settings\\3.22.02";
            }
            if (GblVal.selectedVersion.Contains("3.22.12"))
            {
                regpath = @"Software\" + appname + "\\Settings\\3.22.12";
            }
            if (GblVal.selectedVersion.Contains("4.23.01"))
            {
                regpath = @"Software\" + appname + "\\Settings\\4.23.01";
            }
            if (GblVal.selectedVersion.Contains("4.23.02"))
            {
                regpath = @"Software\" + appname + "\\Settings\\4.23.02";
            }
            if (GblVal.selectedVersion.Contains("4.24.03"))
            {
                regpath = @"Software\" + appname + "\\Settings\\4.24.03";
            }
            // Both values come from HKEY_CURRENT_USER as strings. A null or empty Registered value
            // skips the export block entirely.
            string regvalue = RFunct.ReadValue(Registry.CurrentUser, regpath, "Registered");
            string exportedvalue = RFunct.ReadValue(Registry.CurrentUser, regpath, "Exported");
            DordeZa.GblVal.LicenseExported = false;
            // An export is attempted only when Registered equals "true" in any letter case and
            // Exported is missing or empty. Once DoExport writes Exported=True, later runs skip
            // this block.
            if (regvalue != null && regvalue != string.Empty)
            {
                if (regvalue.ToLower() == "true")
                {
                    if (exportedvalue == null || exportedvalue == string.Empty)
                    {
                        if (!DoExport())
                        {
                           // A failed export ends the whole process with exit code 0. No progress
                           // update, folder lookup or cleanup runs after it.
                           System.Environment.Exit(0);
                        }
                        else
                        {
                            // LicenseExported was reset to false above and becomes true only on a
                            // successful export in this run.
                            DordeZa.GblVal.LicenseExported = true;
                        }
                    }
                }
            }
            thsleep = new Thread(delegate() { SetProgressBarValue(uiprogress, 30); });
            thsleep.Start();

             // ixderodir is the shared field that DoWork uses for every file and folder step.
             ixderodir = null;
            try
            {
                // If GetInstallationPath throws, the error is logged with its stack trace and
                // ixderodir stays null.
                ixderodir = GetInstallationPath();
            }
            catch (Exception e)
            {
                appendlog("Ln 380 " + e.Message + " " + e.StackTrace);
            }
            bool b = true;


            thsleep = new Thread(delegate() { SetProgressBarValue(uiprogress, 50); });
            thsleep.Start();

            // IsCADClosed and IsFilesClosed are only read here, not set. If either is false the
            // method returns null without touching files and without the 80 and 100 progress
            // steps.
            if (GblVal.IsCADClosed == true && GblVal.IsFilesClosed == true)
            {
                try
                {
                    // The folder is looked up again inside the closed branch. If this call throws,
                    // the assignment does not happen and ixderodir keeps the value from the first
                    // lookup.
                    this.ixderodir = GetInstallationPath();
                }
                catch (Exception eadd)
                {
                    appendlog("remove files " + eadd.Message + "  " + eadd.StackTrace);
                }
                if (b == true && ixderodir != null && GblVal.IsFilesClosed == true && GblVal.IsCADClosed == true)
                {
                    // The write probe must succeed before DoWork runs. If it fails, the user is
                    // told and nothing is deleted, but the folder path is still returned below.
                    if (IsDirectoryWritable(ixderodir.FullName))
                    {
                        DoWork();
                    }
                    else
                    {
                        MessageBox.Show("You need permission to delete this folder", GblVal.caption);
                    }
                }
                thsleep = new Thread(delegate() { SetProgressBarValue(uiprogress, 80); });
                thsleep.Start();
                // Blocks the calling thread for one second between the 80 and 100 progress
                // updates.
                Thread.Sleep(1000);
                  thsleep = new Thread(delegate() { SetProgressBarValue(uiprogress, 100); });
                thsleep.Start();
              
                // The null-conditional returns null when no folder was found. Otherwise it returns
                // the full path, whether or not DoWork ran.
                return this.ixderodir?.FullName;
            }
            else
            {
                return null;
            }
        }
        public void FillProductList()
        {
           // Sets the same LT-suffixed filename as button1_Click, so the Productcaption lookup
           // below uses the same key.
           GblVal.filename = TelvaRix.Vars.vvsfilename + "LT";
            // Each call creates a new CheckedListBox and replaces the field, so items from an
            // earlier call are not kept.
            uninstallprograms = new CheckedListBox();

              RegistryKey parent = Registry.LocalMachine;
              // Opens the keyName field under HKEY_LOCAL_MACHINE read-only. If that key is
              // missing, OpenSubKey yields null and GetSubKeyNames then throws.
              RegistryKey key = parent.OpenSubKey(keyName);

            string[] subkeyNames;
            subkeyNames = key.GetSubKeyNames();

            uninstallprograms.Items.Clear();
            foreach (string s in subkeyNames)
            {
                // Keeps a subkey name only when it starts with the product caption for filename,
                // lowercased and with "1.0.0" removed. For example, a caption "Abc 1.0.0" becomes
                // the prefix "abc ".
                if (s.ToLower().StartsWith(GblVal.Productcaption[GblVal.filename].ToString().ToLower().Replace("1.0.0", string.Empty)))
                {
                    // Because filename always contains "LT" here, the first branch takes names
                    // containing "LT" and the else-if takes names without it. Together they add
                    // every name that passed the prefix test. Both tests are case-sensitive.
                    if (GblVal.filename.Contains("LT") && s.Contains("LT"))
                    {
                        uninstallprograms.Items.Add(s);
                    }
                    else if (!s.Contains("LT"))
                    {
                        uninstallprograms.Items.Add(s);
                    }
                }
            }
            // Every collected entry starts checked.
            for (int i = 0; i < uninstallprograms.Items.Count; i++)
            {
                uninstallprograms.SetItemChecked(i, true);
            }
        }
        public bool IsNetworkAvailable()
        {
            try
            {
                // Resolves a fixed public host name through DNS. Any exception, such as no
                // resolver or no connection, returns false. This tests name resolution only, not
                // whether the license service answers.
                System.Net.IPHostEntry asd = System.Net.Dns.GetHostByName("www.google.com");
                 
                return true;
            }
            catch
            {
                return false;
            }
        }
        private bool DoExport()
        {
            // b starts false and becomes true only when the license service returns a nonzero
            // number. button1_Click exits the process on false.
            bool b = false;
             string regpath = string.Empty;
             // Picks the versioned Settings subkey with the same independent last-match-wins
             // checks as button1_Click, plus a "1.00.00" case.
             regpath = @"Software\" + GblVal.filename + "\\Settings";
             if (GblVal.selectedVersion.Contains("2.18.01"))
             {
                 regpath = @"Software\" + GblVal.filename + "\\Settings\\2.18.01";
             }
             if (GblVal.selectedVersion.Contains("2.18.02"))
             {
                 regpath = @"Software\" + GblVal.filename + "\\Settings\\2.18.02";
             }
             if (GblVal.selectedVersion.Contains("2.18.05"))
             {
                 regpath = @"Software\" + GblVal.filename + "\\Settings\\2.18.05";
             }
             if (GblVal.selectedVersion.Contains("2.19.01"))
             {
                 regpath = @"Software\" + GblVal.filename + "\\Settings\\2.19.01";
             }
             if (GblVal.selectedVersion.Contains("2.19.02"))
             {
                 regpath = @"Software\" + GblVal.filename + "\\Settings\\2.19.02";
             }
             if (GblVal.selectedVersion.Contains("2.19.03"))
             {
                 regpath = @"Software\" + GblVal.filename + "\\Settings\\2.19.03";
             }
             if (GblVal.selectedVersion.Contains("2.20.01"))
             {
                 regpath = @"Software\" + GblVal.filename + "\\Settings\\2.20.01";
             }
             if (GblVal.selectedVersion.Contains("2.20.02"))
             {
                 regpath = @"Software\" + GblVal.filename + "\\Settings\\2.20.02";
             }
             if (GblVal.selectedVersion.Contains("2.20.03"))
             {
                 regpath = @"Software\" + GblVal.filename + "\\Settings\\2.20.03";
             }
             if (GblVal.selectedVersion.Contains("2.21.01"))
             {
                 regpath = @"Software\" + GblVal.filename + "\\Settings\\2.21.01";
             }
             if (GblVal.selectedVersion.Contains("2.21.02"))
             {
                 regpath = @"Software\" + GblVal.filename + "\\Settings\\2.21.02";
             }
             if (GblVal.selectedVersion.Contains("3.22.01"))
             {
                 regpath = @"Software\" + GblVal.filename + "\\Settings\\3.22.01";
             }
             if (GblVal.selectedVersion.Contains("3.22.02"))
             {
                 regpath = @"Software\" + GblVal.filename + "\\Settings\\3.22.02";
             }
             if (GblVal.selectedVersion.Contains("3.22.12"))
             {
                 regpath = @"Software\" + GblVal.filename + "\\Settings\\3.22.12";
             }
             if (GblVal.selectedVersion.Contains("4.23.01"))
             {
                 regpath = @"Software\" + GblVal.filename + "\\Settings\\4.23.01";
             }
             if (GblVal.selectedVersion.Contains("4.23.02"))
             {
                 regpath = @"Software\" + GblVal.filename + "\\Settings\\4.23.02";
             }
             if (GblVal.selectedVersion.Contains("4.24.03"))
             {
                 regpath = @"Software\" + GblVal.filename + "\\Settings\\4.24.03";
             }
             if (GblVal.selectedVersion.Contains("1.00.00"))
             {
                 regpath = @"Software\" + GblVal.filename + "\\Settings\\1.00.00";
             }
             bool donextaction = false;
            // While offline, shows the alert dialog and asks again. The loop repeats only while
            // the network is still unavailable and the user answered Yes. Any other answer ends
            // it. The single & evaluates both operands on every test.
            if (!IsNetworkAvailable())
            {
                 bool dlgcontinue = false;
                do
                {
                    // dispatcher.Invoke runs the dialog on the dispatcher thread and waits for it
                    // to close, so dlgcontinue is set before the while condition reads it.
                    dispatcher.Invoke((Delegate)(Action)(() =>
                    {
                        DordeZa.frmAlertWPF showalert = new DordeZa.frmAlertWPF();
                        showalert.ShowDialog();
                        if (showalert.Result == BDialogResult.Yes)
                        {
                            dlgcontinue = true;
                        }
                        else
                        {
                            dlgcontinue = false;
                        }
                    }));
                } while (!IsNetworkAvailable() & dlgcontinue == true);
            }
            // The network is tested again. If it is still unavailable, the else branch leaves b
            // false, which makes button1_Click exit the process.
            if (IsNetworkAvailable())
            {
                GetLicenseBL objlicense = new GetLicenseBL();
                // If IsAddressAvailable returns false, a dialog is shown and the process exits
                // after it closes, so no registry value is changed.
                bool asdf = objlicense.IsAddressAvailable();
                if (asdf == false)
                {
                    frmIsAddress frm = new frmIsAddress();
                    frm.ShowDialog();
                    Environment.Exit(0);
                }
                 try
                        {
                            {
                                RegistryKey exportkey = Registry.CurrentUser;
                                // CreateSubKey opens the versioned key for writing, creating it if
                                // absent. A missing SerialKey value leaves sName empty, and that
                                // empty string is sent to export.
                                exportkey = exportkey.CreateSubKey(regpath);
                                string sName = string.Empty;
                                if (exportkey.GetValue("SerialKey") != null)
                                {
                                    sName = (string)exportkey.GetValue("SerialKey");

                                }

                                DordeZa.GetLicenseBL objlicensedetails = new GetLicenseBL();

                                string returnvalue = objlicensedetails.export(sName);


                                // The reply is parsed as a 32-bit integer. A non-numeric reply
                                // throws and is swallowed by the empty catch below, leaving b
                                // false. A reply of 0 also leaves b false, while any other number,
                                // such as 1, marks the license.
                                int value = Convert.ToInt32(returnvalue);
                                if (value != 0)
                                {
                                    // Marks the license in this user's versioned key. The Exported
                                    // value written here is what makes later runs of button1_Click
                                    // skip the export.
                                    exportkey.SetValue("Registered", "false");
                                    exportkey.SetValue("Password", string.Empty);
                                    exportkey.SetValue("Black", "True");
                                    exportkey.SetValue("Exported", "True");
                                    donextaction = true;
                                    b = true;
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                        finally
                        { 
                        }
            }
            else
            {
                b = false;
            }
            // donextaction is true only when the service returned nonzero. The same four values
            // are written again in HKEY_CURRENT_USER and then in every hive under HKEY_USERS.
            if (donextaction)
            {
                RegistryKey exportkey = Registry.CurrentUser;

                exportkey = exportkey.CreateSubKey(regpath);

                exportkey.SetValue("Registered", "false");
                exportkey.SetValue("Password", string.Empty);
                exportkey.SetValue("Black", "True");
                exportkey.SetValue("Exported", "True");

                RegistryKey USER_list = Registry.Users;
                string[] USER_names = USER_list.GetSubKeyNames();
                foreach (string user in USER_names)
                {
                    RegistryKey keyaccess = null;
                    try
                    {
                        // Opens <hive>\<regpath> for writing. Hives without that path, or that
                        // refuse access, give null or throw, and both cases are skipped without
                        // logging.
                        keyaccess = USER_list.OpenSubKey(user + "\\" + regpath, true);
                    }
                    catch (Exception e)
                    {
                    }
                    if (keyaccess != null)
                    {
                        try
                        {
                            keyaccess.SetValue("Registered", "false");
                            keyaccess.SetValue("Password", string.Empty);
                            keyaccess.SetValue("Black", "True");
                            keyaccess.SetValue("Exported", "True");
                        }
                        catch (Exception e)
                        {
                        }
                    }
                }
            }
            // true only when the service answered nonzero. Every offline or failed path returns
            // false.
            return b;
        }
        private void appendlog(string msg)
        {
            try
            {
                // Opens Log.txt beside the executable in append mode and lets other readers share
                // it, so each message adds to the file.
                using (FileStream fs = new FileStream(Application.StartupPath + "\\\\" + "Log.txt", FileMode.Append, FileAccess.Write, FileShare.Read))
                {
                    using (StreamWriter writer = new StreamWriter(fs, Encoding.UTF8))
                    {
                        // Each entry starts with a newline before WriteLine, which leaves a blank
                        // line between entries. The timestamp uses a 12-hour clock with an AM/PM
                        // marker.
                        writer.WriteLine("\n" + DateTime.Now.ToString("dd-MMM-yyyy hh:mm:ss tt") + " " + msg);
                    }
                }
            }
            catch (Exception ee)
            {
                // A logging failure is shown to the user instead of being thrown, so callers never
                // fail because of the log.
                MessageBox.Show("ERROR Append Log " + ee.Message + " " + ee.StackTrace);
            }
        }
        public bool IsDirectoryWritable(string dirPath, bool throwIfFails = false)
        {
            try
            {
                // Creates a randomly named file with a one-byte buffer and DeleteOnClose, so the
                // probe file is removed when the using block disposes it. Any exception means the
                // folder is not writable.
                using (File.Create(Path.Combine(dirPath, Path.GetRandomFileName()), 1, FileOptions.DeleteOnClose))
                { }
                return true;
            }
            catch
            {
                // With throwIfFails set, the original exception is rethrown instead of returning
                // false.
                if (throwIfFails)
                    throw;
                else
                    return false;
            }
        }
        private void DoWork()
        {
            // Fills the Guids table for the version family. The order matters because of Contains:
            // "2.18" to "2.21" are tested first, then "3.22", then "4.23." and "4.24.03". The 4.x
            // branch updates only the IxdeRoELLT entry and leaves the other three as they were.
            // Any other version, such as "1.00.00", gets the last set.
            if (GblVal.selectedVersion.Contains("2.18") || GblVal.selectedVersion.Contains("2.19") || GblVal.selectedVersion.Contains("2.20") || GblVal.selectedVersion.Contains("2.21"))
            {
                GblVal.Guids["IxdeRoBRANDLT"] = "{EC1A5192-2CCD-4D48-B474-23E4EACC61D6}";
                GblVal.Guids["IxdeRoEL"] = "{18BFAAFC-28A0-4885-BD06-9DE48AACEB3C}";
                GblVal.Guids["IxdeRoBRAND"] = "{6FE34333-4AFA-4432-9501-C125C2F2BBBE}";
                GblVal.Guids["IxdeRoELLT"] = "{13862D39-4E62-4FEF-8B6A-CA0F5A15161B}";
            }
            else if (GblVal.selectedVersion.Contains("3.22"))
            {
                GblVal.Guids["IxdeRoBRANDLT"] = "{EC1A5192-2CCD-4D48-B474-23E4EACC61D6}";
                GblVal.Guids["IxdeRoEL"] = "{18BFAAFC-28A0-4885-BD06-9DE48AACEB3C}";
                GblVal.Guids["IxdeRoBRAND"] = "{6FE34333-4AFA-4432-9501-C125C2F2BBBE}";
                GblVal.Guids["IxdeRoELLT"] = "{423F4D90-106A-4659-8023-894E6B7C69B8}";
            }
            else if (GblVal.selectedVersion.Contains("4.23.") || GblVal.selectedVersion.Contains("4.24.03"))
            {
                GblVal.Guids["IxdeRoELLT"] = "{E668335F-7CF8-4F4A-8C0E-AB8F387F81DB}";
            }
            else
            {
                GblVal.Guids["IxdeRoBRANDLT"] = "{B2B52D2A-871D-465B-95C2-246DE8B39272}";
                GblVal.Guids["IxdeRoEL"] = "{5EB86C04-4F3E-4D2C-B7BB-693BBF510075}";
                GblVal.Guids["IxdeRoBRAND"] = "{57406ABE-89B7-4DC9-A508-A57DE68F245D}";
                GblVal.Guids["IxdeRoELLT"] = "{BE97B0EB-C301-4563-BAF6-F1974BB95E32}";
            }
          
            try
            {
                RegistryKey softwarekey = Registry.CurrentUser;
                if (GblVal.IsPatrik == false)
                {
                    // Unless IsPatrik is set, the whole Software\IxdeRoSkalaFormat tree under
                    // HKEY_CURRENT_USER is removed.
                    DeleteSubKeyTree(softwarekey, "Software", "IxdeRoSkalaFormat");
                }
                // This is an else-if chain, so the first matching version wins. Each branch
                // deletes that version's Settings subkey in HKEY_CURRENT_USER and, through
                // DeleteSubKeyTreeUsers, in the user hives.
                if (GblVal.selectedVersion.Contains("2.18.01"))
                {
                    DeleteSubKeyTree(softwarekey, "Software\\" + GblVal.filename + "\\Settings", "2.18.01");
                    DeleteSubKeyTreeUsers("Software\\" + GblVal.filename + "\\Settings", "2.18.01");
                }
                else if (GblVal.selectedVersion.Contains("2.18.02"))
                {
                    DeleteSubKeyTree(softwarekey, "Software\\" + GblVal.filename + "\\Settings", "2.18.02");
                    DeleteSubKeyTreeUsers("Software\\" + GblVal.filename + "\\Settings", "2.18.02");
                }
                else if (GblVal.selectedVersion.Contains("2.18.05"))
                {
                    DeleteSubKeyTree(softwarekey, "Software\\" + GblVal.filename + "\\Settings", "2.18.05");
                    DeleteSubKeyTreeUsers("Software\\" + GblVal.filename + "\\Settings", "2.18.05");
                }
                else if (GblVal.selectedVersion.Contains("2.19.01"))
                {
                    DeleteSubKeyTree(softwarekey, "Software\\" + GblVal.filename + "\\Settings", "2.19.01");
                    DeleteSubKeyTreeUsers("Software\\" + GblVal.filename + "\\Settings", "2.19.01");
                }
                else if (GblVal.selectedVersion.Contains("2.19.02"))
                {
                    DeleteSubKeyTree(softwarekey, "Software\\" + GblVal.filename + "\\Settings", "2.19.02");
                    DeleteSubKeyTreeUsers("Software\\" + GblVal.filename + "\\Settings", "2.19.02");
                }
                else if (GblVal.selectedVersion.Contains("2.19.03"))
                {
                    DeleteSubKeyTree(softwarekey, "Software\\" + GblVal.filename + "\\Settings", "2.19.03");
                    DeleteSubKeyTreeUsers("Software\\" + GblVal.filename + "\\Settings", "2.19.03");
                }
                else if (GblVal.selectedVersion.Contains("2.20.01"))
                {
                    DeleteSubKeyTree(softwarekey, "Software\\" + GblVal.filename + "\\Settings", "2.20.01");
                    DeleteSubKeyTreeUsers("Software\\" + GblVal.filename + "\\Settings", "2.20.01");
                }
                else if (GblVal.selectedVersion.Contains("2.20.02"))
                {
                    DeleteSubKeyTree(softwarekey, "Software\\" + GblVal.filename + "\\Settings", "2.20.02");
                    DeleteSubKeyTreeUsers("Software\\" + GblVal.filename + "\\Settings", "2.20.02");
                }
                else if (GblVal.selectedVersion.Contains("2.20.03"))
                {
                    DeleteSubKeyTree(softwarekey, "Software\\" + GblVal.filename + "\\Settings", "2.20.03");
                    DeleteSubKeyTreeUsers("Software\\" + GblVal.filename + "\\Settings", "2.20.03");
                }
                else if (GblVal.selectedVersion.Contains("2.21.01"))
                {
                    DeleteSubKeyTree(softwarekey, "Software\\" + GblVal.filename + "\\Settings", "2.21.01");
                    DeleteSubKeyTreeUsers("Software\\" + GblVal.filename + "\\Settings", "2.21.01");
                }
                else if (GblVal.selectedVersion.Contains("2.21.02"))
                {
                    DeleteSubKeyTree(softwarekey, "Software\\" + GblVal.filename + "\\Settings", "2.21.02");
                    DeleteSubKeyTreeUsers("Software\\" + GblVal.filename + "\\Settings", "2.21.02");
                }
                else if (GblVal.selectedVersion.Contains("3.22.01"))
                {
                    DeleteSubKeyTree(softwarekey, "Software\\" + GblVal.filename + "\\Settings", "3.22.01");
                    DeleteSubKeyTreeUsers("Software\\" + GblVal.filename + "\\Settings", "3.22.01");
                }
                else if (GblVal.selectedVersion.Contains("3.22.02"))
                {
                    DeleteSubKeyTree(softwarekey, "Software\\" + GblVal.filename + "\\Settings", "3.22.02");
                    DeleteSubKeyTreeUsers("Software\\" + GblVal.filename + "\\Settings", "3.22.02");
                }
                else if (GblVal.selectedVersion.Contains("3.22.12"))
                {
                    DeleteSubKeyTree(softwarekey, "Software\\" + GblVal.filename + "\\Settings", "3.22.12");
                    DeleteSubKeyTreeUsers("Software\\" + GblVal.filename + "\\Settings", "3.22.12");
                }
                else if (GblVal.selectedVersion.Contains("4.23.01"))
                {
                    DeleteSubKeyTree(softwarekey, "Software\\" + GblVal.filename + "\\Settings", "4.23.01");
                    DeleteSubKeyTreeUsers("Software\\" + GblVal.filename + "\\Settings", "4.23.01");
                }
                else if (GblVal.selectedVersion.Contains("4.23.02"))
                {
                    DeleteSubKeyTree(softwarekey, "Software\\" + GblVal.filename + "\\Settings", "4.23.02");
                    DeleteSubKeyTreeUsers("Software\\" + GblVal.filename + "\\Settings", "4.23.02");
                }
                else if (GblVal.selectedVersion.Contains("4.24.03"))
                {
                    DeleteSubKeyTree(softwarekey, "Software\\" + GblVal.filename + "\\Settings", "4.24.03");
                    DeleteSubKeyTreeUsers("Software\\" + GblVal.filename + "\\Settings", "4.24.03");
                }
                else if (GblVal.selectedVersion.Contains("1.00.00"))
                {
                    DeleteSubKeyTree(softwarekey, "Software\\" + GblVal.filename + "\\Settings", "1.00.00");
                    DeleteSubKeyTreeUsers("Software\\" + GblVal.filename + "\\Settings", "1.00.00");
                }
                else
                {
                    // For a version with no branch, there is no versioned subkey to drop. Instead,
                    // each value under the plain Settings key is deleted. If that key is missing,
                    // OpenSubKey yields null and the exception goes to the catch below, which also
                    // skips the uninstall-entry and RemoveHKUserSoftware steps.
                    RegistryKey keysoft = Registry.CurrentUser;
                    RegistryKey softappkey = keysoft.OpenSubKey("Software\\" + GblVal.filename + "\\Settings");
                    string[] valueNames1 = softappkey.GetValueNames();
                    for (int c = 0; c < valueNames1.Length; c++)
                    {
                        string value = valueNames1[c];
                        RFunct.DeleteValue(Registry.CurrentUser, "Software\\" + GblVal.filename + "\\Settings", value);
                    }
                    RegistryKey userskey = Registry.Users;
                    // The value names come from HKEY_CURRENT_USER only and are deleted under the
                    // same path in every HKEY_USERS subkey. Values present only in other hives are
                    // left alone.
                    string[] subkeyNamesfromUser = userskey.GetSubKeyNames();
                    foreach (string subkeyuser in subkeyNamesfromUser)
                    {
                        for (int c = 0; c < valueNames1.Length; c++)
                        {
                            string value = valueNames1[c];
                            RFunct.DeleteValue(Registry.Users, subkeyuser + "\\" + "Software\\" + GblVal.filename + "\\Settings", value);
                        }
                    }
                }
                RegistryKey connect = Registry.LocalMachine;
                    // Removes the 32-bit uninstall entry named by the Guids value for filename. A
                    // missing Guids entry throws into the catch below, which logs it.
                    DeleteSubKeyTree(connect, "Software\\wow6432node\\microsoft\\windows\\currentversion\\uninstall\\", GblVal.Guids[GblVal.filename].ToString());
                // Runs only if every earlier step in this try succeeded, because any exception
                // jumps straight to the logging catch.
                this.RemoveHKUserSoftware();
            }
            catch (Exception e)
            {
                appendlog("remove license details " + e.Message + " " + e.StackTrace);
            }
            try
            {
                if (ixderodir != null)
                {
                    string a = string.Empty;
                    // The .sys file name depends on which product string filename contains. Any
                    // other product uses <filename>.sys in the install folder.
                    if (GblVal.filename.ToLower().Contains("ixderoellt"))
                    {
                        a = ixderodir.FullName + @"\CADdirektEL.sys";
                    }
                    else if (GblVal.filename.ToLower().Contains("ixderovvslt"))
                    {
                        a = ixderodir.FullName + @"\CADdirektVVS.sys";
                    }
                    else if (GblVal.filename.ToLower().Contains("ixderobrandlt"))
                    {
                        a = ixderodir.FullName + @"\CADdirektBRAND.sys";
                    }
                    else
                    {
                        a = ixderodir.FullName + @"\" + GblVal.filename + ".sys";
                    }
                    if (File.Exists(a))
                    {
                        System.IO.File.Delete(a);
                    }
                    System.IO.FileInfo[] files;
                    // Only top-level files are listed here. A file that cannot be deleted throws,
                    // which skips the remaining folder steps and is logged below.
                    files = ixderodir.GetFiles("*.*");
                    for (int i = 0; i < files.Length; i++)
                    {
                        // ixderoelui.dll and telvarix.exe are kept in the install folder. Every
                        // other top-level file is deleted.
                        if (files[i].Name.ToLower() != "ixderoelui.dll" && files[i].Name.ToLower() != "telvarix.exe")
                        {
                            files[i].Delete();
                        }
                    }
                    // The PDF writer folders are emptied level by level and then removed innermost
                    // first (X64, Driver, then the writer folder). Delete() without the recursive
                    // flag only succeeds on an empty folder.
                    System.IO.DirectoryInfo wdirl = new DirectoryInfo(ixderodir.FullName + @"\CADdirektPDFWriter");
                    if (wdirl.Exists == true)
                    {
                        files = wdirl.GetFiles("*.*");
                        for (int i = 0; i < files.Length; i++)
                        {
                            files[i].Delete();
                        }
                    }
                    System.IO.DirectoryInfo wdirl2 = new DirectoryInfo(ixderodir.FullName + @"\CADdirektPDFWriter\Driver");
                    if (wdirl2.Exists == true)
                    {
                        files = wdirl2.GetFiles("*.*");
                        for (int i = 0; i < files.Length; i++)
                        {
                            files[i].Delete();
                        }
                    }
                    System.IO.DirectoryInfo wdirl3 = new DirectoryInfo(ixderodir.FullName + @"\CADdirektPDFWriter\Driver\X64");
                    if (wdirl3.Exists == true)
                    {
                        files = wdirl3.GetFiles("*.*");
                        for (int i = 0; i < files.Length; i++)
                        {
                            files[i].Delete();
                        }
                        wdirl3.Delete();
                    }
                    if (wdirl2.Exists == true)
                        wdirl2.Delete();
                    if (wdirl.Exists == true)
                        wdirl.Delete();
                    // Removes the remaining subfolders depth first, then the install folder
                    // itself, unless a folder's own name is one of the two names RecursiveDelete
                    // keeps.
                    RecursiveDelete(ixderodir);
                }
            }
            catch (Exception e)
            {
                appendlog("Ln 592 " + e.Message + " " + e.StackTrace);
            }
            string path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
            try
            {
                // Deletes the HKEY_LOCAL_MACHINE uninstall key named exactly by the version
                // string, which is separate from the GUID-named entry removed earlier.
                RFunct.DeleteSubKeyTree(Registry.LocalMachine, path, GblVal.selectedVersion);
            }
            catch (Exception e)
            {
                appendlog("remove from control panel " + e.Message + " " + e.StackTrace);
            }
            try
            {
                // Registryvariable gives the value name to remove for this product.
                // GblVal.RegistryKey is appended to keylist on each call, so repeated DoWork calls
                // add it again.
                string value = GblVal.Registryvariable[GblVal.filename].ToString();
                keylist.Add(GblVal.RegistryKey);
                foreach (var key in keylist)
                {
                    if (key != null)
                    {
                        RegistryKey registry = Registry.CurrentUser;
                        // Opens <key>\FixedProfile\General for writing. If it is missing, subkey
                        // is null, and that exception is swallowed just as a missing value is.
                        RegistryKey subkey = registry.OpenSubKey(key + @"\FixedProfile\General", true);
                        try
                        {
                            subkey.DeleteValue(value);
                        }
                        catch (Exception e)
                        { }
                    }
                }
            }
            catch (Exception e)
            {
                appendlog("Ln 659 " + e.Message + " " + e.StackTrace);
            }
            try
            {
                // Shortcut removal is isolated in its own try, so a failure here does not stop the
                // CAD profile steps below.
                RemoveShortcuts();
            }
            catch (Exception e)
            {
                appendlog("remove shortcuts " + e.Message + " " + e.StackTrace);
            }
            // For each non-null key, and only when the install folder is known, the two Regfun
            // calls run with that key. doUnInstall also receives the folder path.
            Regfun regfun = new Regfun();
            try
            {
                foreach (var key in keylist)
                {
                    if (key != null)
                    {
                        if (ixderodir != null)
                        {
                            regfun.doAutoCAD(key);
                            
                            regfun.doUnInstall(ixderodir.FullName, key);
                        }

                    }
                    // Menus and toolbars are removed only when selecteditems holds this exact
                    // text, and only for keys whose lowercased name contains the fixed string
                    // tested below.
                    if (selecteditems.Contains("Unload Menus from CAD application [Path must be selected]"))
                    {
                        if (key.ToLower().Contains("progecad"))
                        {
                            string menukeypath = key + "\\Profiles\\Default\\Menu";
                            using (RegistryKey menukey = Registry.CurrentUser.OpenSubKey(menukeypath, true))
                            {
                                if (menukey != null)
                                {
                                    foreach (string menukeyName in menukey.GetSubKeyNames())
                                    {

                                        // Picks the menu group names by version. "2.18.01", the
                                        // 2.19 versions, "2.20" and "2.21" get the names ending in
                                        // "2". Other versions, including "2.18.02" and "2.18.05",
                                        // get the plain names. The same values are written on
                                        // every loop pass.
                                        if (GblVal.selectedVersion.Contains("2.18.01") || GblVal.selectedVersion.Contains("2.19.01") || GblVal.selectedVersion.Contains("2.19.02")
                                            || GblVal.selectedVersion.Contains("2.19.03") || GblVal.selectedVersion.Contains("2.20") || GblVal.selectedVersion.Contains("2.21"))
                                        {
                                            GblVal.Menugroupname["IxdeRoELLT"] = "ELDLT";
                                            GblVal.Menugroupname["IxdeRoBRANDLT"] = "BRANDLT2";
                                            GblVal.Menugroupname["IxdeRoEL"] = "ELD2";
                                        }
                                        else
                                        {
                                            GblVal.Menugroupname["IxdeRoELLT"] = "ELDLT";
                                            GblVal.Menugroupname["IxdeRoBRANDLT"] = "BRANDLT";
                                            GblVal.Menugroupname["IxdeRoEL"] = "ELD";
                                        }
                                            if (menukey.OpenSubKey(menukeyName).GetValue("FileName") != null)
                                            {
                                                // A menu entry is removed only when its FileName
                                                // equals the group name for filename, ignoring case.
                                                // GetSubKeyNames returned an array up front, so
                                                // deleting subkeys inside the loop does not disturb
                                                // the iteration.
                                                if (menukey.OpenSubKey(menukeyName).GetValue("FileName").ToString().ToLower() == GblVal.Menugroupname[GblVal.filename].ToString().ToLower())
                                                {
                                                    menukey.DeleteSubKeyTree(menukeyName);
                                                }
                                            }
                                    }
                                }
                            }
                            menukeypath = key + "\\Profiles\\Default\\ToolBars";
                            using (RegistryKey menukey = Registry.CurrentUser.OpenSubKey(menukeypath, true))
                            {
                                if (menukey != null)
                                {
                                    foreach (string menukeyName in menukey.GetSubKeyNames())
                                    {
                                            if (menukey.OpenSubKey(menukeyName).GetValue("FileName") != null)
                                            {
                                                // Toolbars are matched more loosely than menus: any
                                                // FileName containing the product caption, ignoring
                                                // case, is removed.
                                                if (menukey.OpenSubKey(menukeyName).GetValue("FileName").ToString().ToLower().Contains(GblVal.Productcaption[GblVal.filename].ToString().ToLower()))
                                                {
                                                    menukey.DeleteSubKeyTree(menukeyName);
                                                }
                                            }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            { }
            try
            {
                // Picks the product-specific removal of files from CAD paths by lowercased
                // filename. There is no default case, so a name not listed removes nothing here.
                switch (GblVal.filename.ToLower())
                {
                    case "ixderobom":
                        RemoveFilesFromCADproductPath_BOM();
                        break;
                    case "ixderobrand":
                        RemoveFilesFromCADproductPath_BRAND();
                        break;
                    case "ixderoel":
                        RemoveFilesFromCADproductPath_EL();
                        break;
                    case "ixderoellt":
                        RemoveFilesFromCADproductPath_EL_LT();
                        break;
                    case "ixderovvslt":
                        RemoveFilesFromCADproductPath_VVS_LT();
                        break;
                    case "ixderobrandlt":
                        RemoveFilesFromCADproductPath_BRAND_LT();
                        break;
                    case "ixderovvs":
                        RemoveFilesFromCADproductPath_VVS();
                        break;
                    case "ixderotele":
                        RemoveFilesFromCADproductPath_TELE();
                        break;
                }
            }
            catch (Exception e)
            {
                appendlog("removed files from CAD app " + e.Message + " " + e.StackTrace);
            }
           

            // Waits two seconds before returning to button1_Click, which then sets progress to 80.
            Thread.Sleep(2000);
        }
        /// <summary>
        /// Deletes subfolders depth first. Folders named "ixdero el lt ver4" or "ixdero el lt"
        /// (in any case) are not deleted by their own call, and a missing folder is ignored.
        /// </summary>
        public static void RecursiveDelete(DirectoryInfo baseDir)
        {
            // A folder that no longer exists is ignored, so the call is harmless on an already
            // deleted path.
            if (!baseDir.Exists)
                return;

            // Children are handled before the parent, so each folder's subfolders are removed
            // before the folder itself.
            foreach (var dir in baseDir.GetDirectories())
                RecursiveDelete(dir);
            // Delete(true) removes the whole tree, so a kept child does not survive a deletable
            // parent. For example, if X holds "ixdero el lt", the child's own call keeps it, but
            // X.Delete(true) then removes it along with X.
            if (baseDir.Name.ToLower() != "ixdero el lt ver4" && baseDir.Name.ToLower() != "ixdero el lt")
            {
                baseDir.Delete(true);
            }
        }
    }
}
