/*
 * Checks the installer's access rights and runs write tests before an install. The permission
 * helpers demand a RegistryPermission or read a folder's ACL, turning a denial into false.
 * WriteDummyKeysToRegistry writes and reads back marker values under HKLM uninstall keys and the
 * HKCU settings key, deletes two of them, and logs and returns false at the first mismatch or
 * exception. WriteDummyKeysToCADAppRegistry runs Regfun's doInstall and then a forced doUnInstall
 * for the chosen CAD entry while shared Vars are temporarily changed. It then restores those Vars
 * and extracts an icon resource into Vars.IxdeRopath through readResDest.
 */
using System;
using System.Security;
using System.Security.Permissions;
using System.Diagnostics;
using System.Security.AccessControl;
using System.IO;
using System.Reflection;
using System.Windows;
using Microsoft.Win32;
using System.ServiceProcess;
using System.Management;

namespace TelvaRix.Class
{
    static public class RegistryExt
    {
        #region "Authentication"

        /// <summary>
        /// Demand checks the code-access permission granted to the calling code, not the key's
        /// access control list. It throws SecurityException when that permission is missing, which
        /// maps to false.
        /// </summary>
        public static bool HavePermissionsOnKey(RegistryPermissionAccess accessLevel, string key)
        {

            try
            {
                RegistryPermission rp = new RegistryPermission(accessLevel, key);
                rp.Demand();
                return true;
            }
            catch (SecurityException)
            {
                return false;
            }
        }

        /// <summary>
        /// Performs the same Demand check as HavePermissionsOnKey with Write access fixed.
        /// </summary>
        public static bool CanWriteKey(string key)
        {
            try
            {
                RegistryPermission rp = new RegistryPermission(RegistryPermissionAccess.Write, key);
                rp.Demand();
                return true;
            }
            catch (SecurityException)
            {
                return false;
            }
        }

        /// <summary>
        /// Performs the same Demand check with Read access fixed.
        /// </summary>
        public static bool CanReadKey(string key)
        {
            try
            {
                RegistryPermission rp = new RegistryPermission(RegistryPermissionAccess.Read, key);
                rp.Demand();
                return true;
            }
            catch (SecurityException)
            {
                return false;
            }
        }

        /// <summary>
        /// Only reads the folder's security descriptor and writes nothing, so true means the ACL
        /// could be read. Exceptions other than UnauthorizedAccessException, such as a missing
        /// folder, propagate.
        /// </summary>
        public static bool hasWriteAccessToFolder(string folderPath)
        {
            try
            {
                // Attempt to get a list of security permissions from the folder. 
                // This will raise an exception if the path is read only or do not have access to view the permissions. 
                System.Security.AccessControl.DirectorySecurity ds = Directory.GetAccessControl(folderPath);
                return true;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>
        /// Takes the Caption of the first Win32_OperatingSystem result and lowercases it before
        /// matching. A caption containing "Windows 10 Pro" gives true. No result leaves OSName
        /// empty, which gives false.
        /// </summary>
        public static bool GetOSFriendlyName()
        {
            string OSName = string.Empty;

            //gets the operative system name to see if it is win7 or win 8
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT Caption FROM Win32_OperatingSystem");
            foreach (ManagementObject mgnObj in searcher.Get())
            {
                OSName = mgnObj["Caption"].ToString();
                break;
            }

            if (OSName.ToLower().Contains("windows 7") || OSName.ToLower().Contains("windows 8") || OSName.ToLower().Contains("windows 10") || OSName.ToLower().Contains("windows 11"))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Runs three read-back tests in order: an HKLM uninstall subkey named by
        /// Vars.vvsdirektVersion, a fixed wow6432node uninstall key, and the HKCU settings key.
        /// Each test logs an error with a distinct number and returns false on the first failure,
        /// so later tests run only after earlier ones pass.
        /// </summary>
        internal static bool WriteDummyKeysToRegistry()
        {
            #region "Check displayName key"
            string KeyValueStr = "DisplaynameRegCheck";
            string keyPath = "Software\\microsoft\\windows\\currentversion\\uninstall\\";

            try
            {
                //First time write - Read test
                RFunct.WriteValue(Registry.LocalMachine, keyPath + "\\" + Vars.vvsdirektVersion, KeyValueStr, KeyValueStr);
                // Reading back what was just written proves that the HKLM write took effect rather
                // than being silently redirected or refused.
                string displayNameValue = RFunct.ReadValue(Registry.LocalMachine, keyPath + "\\" + Vars.vvsdirektVersion, "DisplaynameRegCheck");

                //default vvs name already installed thats not control by us
                if (displayNameValue != KeyValueStr)
                {
                    LogBL.WriteLog("Error in Read/Write Registry 176 " + Registry.LocalMachine.ToString() + "\\" + keyPath + "\\" + Vars.vvsdirektVersion);
                    return false;
                }

                // delete keys
                try
                {
                    // Removes the whole test subkey. The read that follows must then return null,
                    // otherwise the delete is treated as having failed.
                    RFunct.DeleteSubKeyTree(Registry.LocalMachine, keyPath, Vars.vvsdirektVersion);
                    string displayNameDelMyCAD = RFunct.ReadValue(Registry.LocalMachine, keyPath + Vars.vvsdirektVersion, "DisplaynameRegCheck");
                    if (displayNameDelMyCAD != null)
                    {
                        LogBL.WriteLog("Error in Delete Registry 189 " + Registry.LocalMachine.ToString() + "\\" + keyPath + Vars.vvsdirektVersion);
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    LogBL.WriteLog("Error in Delete Registry 196 " + Registry.LocalMachine.ToString() + "\\" + keyPath + Vars.vvsdirektVersion + " " + ex.Message + " " + ex.StackTrace);
                    return false;
                }
            }
            catch (Exception ex)
            {
                LogBL.WriteLog("Error in Read/Write Registry 204 " + Registry.LocalMachine.ToString() + "\\" + keyPath + Vars.vvsdirektVersion + " " + ex.Message + " " + ex.StackTrace);
                return false;
            }

            #endregion

            #region "Check Install in wow6432node"
            // This value is written and checked but, unlike the other two tests, it is not removed
            // afterwards.
            string wow64PathSubStr = "Software\\wow6432node\\microsoft\\windows\\currentversion\\uninstall\\{343A3136-2F17-4026-8051-E88C5D277960}";  ///WOW6432NODE
            string wow64KeyValueDate = "10-05-2014";

            try
            {
                //First time write - Read test
                RFunct.WriteValue(Registry.LocalMachine, wow64PathSubStr, "Install", Vars.Encrypt(wow64KeyValueDate));
                string instalStrWow = RFunct.ReadValue(Registry.LocalMachine, wow64PathSubStr, "Install");
                // The check depends on Vars.Encrypt giving the same output for the same input on
                // both calls.
                if (instalStrWow != Vars.Encrypt(wow64KeyValueDate))
                {
                    LogBL.WriteLog("Error in Read/Write Registry 221 " + Registry.LocalMachine.ToString() + "\\" + "Install");
                    return false;
                }
            }
            catch (Exception ex)
            {
                LogBL.WriteLog("Error in Read/Write Registry 228 " + Registry.LocalMachine.ToString() + "\\" + "Install");
                return false;
            }

            #endregion

            #region "Check InstallCheck key"
            //check InstallCheck in current user
            try
            {
                // The same encrypted string is used as the marker for the current-user test.
                RFunct.WriteValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "InstallCheck", Vars.Encrypt(wow64KeyValueDate));
                string instalStrUser = RFunct.ReadValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "InstallCheck");
                if (instalStrUser != Vars.Encrypt(wow64KeyValueDate))
                {
                    LogBL.WriteLog("Error in Read/Write Registry 241 " + Registry.CurrentUser.ToString() + Vars.HKEY_CURRENT_USER_SETTINGS + "\\" + "InstallCheck");
                    return false;
                }


                // delete keys
                try
                {
                    // Only the InstallCheck value is deleted; the HKCU settings key itself
                    // remains.
                    RFunct.DeleteValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "InstallCheck");
                    instalStrUser = RFunct.ReadValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "InstallCheck");
                    if (instalStrUser != null)
                    {
                        LogBL.WriteLog("Error in Delete Registry 254 " + Registry.CurrentUser.ToString() + Vars.HKEY_CURRENT_USER_SETTINGS);
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    LogBL.WriteLog("Error in Delete Registry 261 " + Registry.CurrentUser.ToString() + Vars.HKEY_CURRENT_USER_SETTINGS + " " + ex.Message + " " + ex.StackTrace);
                    return false;
                }

            }
            catch (Exception ex)
            {
                LogBL.WriteLog("Error in Read/Write Registry 268 " + Registry.CurrentUser.ToString() + Vars.HKEY_CURRENT_USER_SETTINGS + "\\" + "InstallCheck");
                return false;
            }
            #endregion

            return true;
        }

        /// <summary>
        /// Returns false, after logging or showing a message, on any failure. Most exceptions are
        /// logged by the outer catch.
        /// </summary>
        internal static bool WriteDummyKeysToCADAppRegistry()
        {
            try
            {
                #region "write Lisp install"

                //get the CAD path from Vars.acadList
                string[] arrayList = (string[])Vars.acadList[Convert.ToInt32(Vars.checkedIndex[0])];

                // The acadList entry comes from the first checked index. Its elements at positions
                // 1 and 2 are passed to both doInstall and doUnInstall.
                Regfun regFun = new Regfun();

                // do the install and reset the variables
                regFun.doInstall(arrayList[1], arrayList[2]);

                // save the old value
                string ixdeRoPath = Vars.IxdeRopath;
                // The current values are saved because the forced uninstall below overwrites them,
                // and the icon path built further down needs IxdeRopath back. If doUnInstall
                // throws, the outer catch returns false before these values are restored.
                InstallMode isRepairOld = Vars.IsRepairMode;

                //force the unIstall of IxdeRopath
                Vars.IsRepairMode = InstallMode.UnInstall;
                Vars.IxdeRopath = "";

                //unInstall returns on False, because variables are reset
                //and does not proceed any further 
                regFun.doUnInstall(arrayList[1], arrayList[2]);

                //reset to the saved vars
                Vars.IsRepairMode = isRepairOld;
                // Restored before extraction, because the icon path and directory check below read
                // Vars.IxdeRopath.
                Vars.IxdeRopath = ixdeRoPath;

                #endregion

                #region " Extract File "

                Assembly curAssembly = Assembly.GetExecutingAssembly();
                string logoPrefix = "LT.ico";

                // The path joins IxdeRopath, a backslash, vvsfilename and "LT.ico". With
                // IxdeRopath P and vvsfilename N, this gives P\NLT.ico.
                FileInfo logoFile = new FileInfo(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + logoPrefix);

                if (!Directory.Exists(Vars.IxdeRopath))
                {
                    try
                    {
                        Directory.CreateDirectory(Vars.IxdeRopath);
                    }
                    catch (Exception excptn)
                    {
                        System.Windows.MessageBox.Show("User might not have sufficient previleges. " + excptn.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Information);
                        return false;
                    }
                }

                // The resource name is Vars.setupname + ".BranddirektLT." + vvsfilename +
                // "LT.ico", so setupname must match the root namespace the icon was embedded
                // under.
                if (!readResDest(Vars.vvsfilename + logoPrefix, logoFile.FullName, curAssembly))
                {
                    LogBL.WriteLog("Error 295: File " + Vars.vvsfilename + " extract to " + Vars.IxdeRopath.ToString());
                    return false;

                }

                #endregion
            }
            catch (Exception ex)
            {
                LogBL.WriteLog("Error 313: WriteDummyKeysToCADAppRegistry " + ex.Message +" "+ ex.StackTrace);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reports every failure by message box and returns false instead of throwing. An existing
        /// file that cannot be deleted because of an IOException gets a repair-specific message
        /// when in Repair mode.
        /// </summary>
        private static bool readResDest(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {
            FileInfo chkFile = new FileInfo(desPath);

            if (chkFile.Exists)
            {
                try
                {
                    chkFile.Delete();
                }
                catch (IOException iooex)
                {
                    if(Vars.IsRepairMode == InstallMode.Repair)
                    {
                        MessageBox.Show("Rpair Failed " + iooex.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Error);
                        return false;
                    }
                    MessageBox.Show("User might not have sufficient previleges. " + iooex.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Information);
                    return false;
                }
                catch (Exception exc)
                {
                    MessageBox.Show("User might not have sufficient previleges. " + exc.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Information);
                    return false;
                }

            }

            try
            {
                // The using blocks dispose both streams even if the copy throws partway through.
                using (FileStream curFile = chkFile.OpenWrite())
                using (Stream curStream = curAssembly.GetManifestResourceStream(Vars.setupname + ".BranddirektLT." + fileName))
                {
                byte[] curByte = new byte[0x1000];
                int readSize;

                while ((readSize = curStream.Read(curByte, 0, 0x1000)) > 0)
                {
                    curFile.Write(curByte, 0, readSize);
                }

                curFile.Close();
                curStream.Close();
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show("User might not have sufficient previleges. " + exc.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Information);
                return false;
            }

            return true;
        }



        #endregion

    }
}
