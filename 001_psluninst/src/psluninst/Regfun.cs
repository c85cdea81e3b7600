/*
 * Removes the entries that contain Vars.eldirektcaption from the semicolon-separated path values
 * of per-profile settings. This is done first in the current user's hive and then in every local
 * account's hive, each loaded temporarily under HKEY_USERS. doAutoCAD gathers candidate install
 * keys from HKLM into Vars.acadList. doUnInstall then passes one key path down through
 * doAllprofiles. Loading other users' hives needs the restore and backup privileges, so those are
 * enabled on the process token before any RegLoadKey call. Each loaded hive is unloaded again
 * after its profiles are edited.
 */
using System;
using System.IO;
using System.Collections;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Forms;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Management;


namespace psluninst
{
    // ---------------------------------------------------------
    // ==== Imports and consts for AdjustTokenPrivileges
    // ---------------------------------------------------------

    public class Regfun
    {

        /// <summary>
        /// The token handle is passed and returned as an int here.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "OpenProcessToken", CharSet = CharSet.Auto)]
        public static extern int OpenProcessToken(int ProcessHandle, int DesiredAccess, ref int tokenhandle);

        [DllImport("kernel32.dll", EntryPoint = "GetCurrentProcess", CharSet = CharSet.Auto)]
        public static extern int GetCurrentProcess();

        [DllImport("advapi32.dll", EntryPoint = "LookupPrivilegeValue", CharSet = CharSet.Auto)]
        public static extern int LookupPrivilegeValue(string lpsystemname, string lpname, [MarshalAs(UnmanagedType.Struct)]ref LUID lpLuid);

        [DllImport("advapi32.dll", EntryPoint = "AdjustTokenPrivileges", CharSet = CharSet.Auto)]
        public static extern int AdjustTokenPrivileges(int tokenhandle,
                                                      int disableprivs,
                                                      [MarshalAs(UnmanagedType.Struct)]ref TOKEN_PRIVILEGES Newstate,
                                                      int bufferlength,
                                                      int PreivousState,
                                                      int Returnlength);

        public const int TOKEN_ADJUST_PRIVILEGES = 0x00000020;

        public const int TOKEN_QUERY = 0x00000008;

        public const int SE_PRIVILEGE_ENABLED = 0x00000002;

        public const string SE_RESTORE_NAME = "SeRestorePrivilege";

        public const string SE_BACKUP_NAME = "SeBackupPrivilege";

        /// <summary>
        /// Matches the native LUID layout: two 32-bit halves.
        /// </summary>
        public struct LUID
        {
            public int LowPart;
            public int HighPart;
        }
        /// <summary>
        /// Flattened form of the native structure, holding exactly one LUID-and-attributes entry,
        /// so PrivilegeCount must stay 1.
        /// </summary>
        public struct TOKEN_PRIVILEGES
        {
            public int PrivilegeCount;
            public LUID Luid;
            public int Attributes;
        }

        //---------------------------------------------------------
        // ==== Imports and consts for Load unload Registry
        //---------------------------------------------------------

        public const uint HKEY_USERS = 0x80000003;

        /// <summary>
        /// Mounts a hive file as a subkey of the given root. It returns 0 on success and a Win32
        /// error code otherwise.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "RegLoadKey", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int RegLoadKey(
                         uint hKey,           // handle of open key 
                         string lpSubKey, // address of name of subkey to load 
                         string lpFile    // address of filename for registry information 
                         );

        [DllImport("advapi32.dll", EntryPoint = "RegUnLoadKey", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int RegUnLoadKey(
                        uint hKey,           // handle of open key 
                        string lpSubKey  // address of name of subkey to unload 
                        );


        //---------------------------------------------------------
        // ==== Uninstall for IxdeRo EL Ver 1.0.0
        //---------------------------------------------------------
        public void DoReg()
        {
            //uninstall initial values;
            string[] acadKeys = { @"SOFTWARE\Autodesk\AutoCAD\R18.2",
                                  @"SOFTWARE\Autodesk\AutoCAD\R19.0",
                                  @"SOFTWARE\Wow6432Node\Autodesk\AutoCAD\R18.2",
                                  @"SOFTWARE\Wow6432Node\Autodesk\AutoCAD\R19.0",
                                  @"SOFTWARE\ProgeCAD\progeCAD\R11"
                                };
        }

        //---------------------------------------------------------
        // ==== Checks Autocad version
        //---------------------------------------------------------
        public void doAutoCAD(string curKey)
        {
            // Drops the last path segment to reach the parent key. For example, "SOFTWARE\A\R18.2"
            // gives "SOFTWARE\A", whose subkeys are then enumerated.
            curKey = curKey.Replace(@"\" + curKey.Split('\\').LastOrDefault(), string.Empty);
            string[] keys = RFunct.ReadSubKeys(Registry.LocalMachine, curKey);
            if (keys == null) return;
            foreach (string key in keys)
            {
                string[] acadArr = new string[4];
                string keyNameNew = curKey + "\\" + key;
                string keyname;
                string instkeyName;
                // The two key families store their data differently. The branch whose path
                // contains "progecad" (case-insensitive) uses CurDir for both the name and the
                // location.
                if (!keyNameNew.ToLower().Contains("progecad"))
                {
                    keyname = RFunct.ReadValue(Registry.LocalMachine, keyNameNew, "ProductName");
                    instkeyName = RFunct.ReadValue(Registry.LocalMachine, keyNameNew, "Location");
                }
                else
                {
                    keyname = RFunct.ReadValue(Registry.LocalMachine, keyNameNew, "CurDir");
                    // Uses the last folder name of CurDir as the display name. For example,
                    // "C:\Apps\Tool" gives "Tool".
                    if (keyname != null) keyname = new DirectoryInfo(keyname).Name;
                    instkeyName = RFunct.ReadValue(Registry.LocalMachine, keyNameNew, "CurDir");
                }

                // A subkey is recorded only when both values were read. Keys lacking either one
                // are skipped silently.
                if (keyNameNew != null && keyname != null && instkeyName != null)
                {
                    // Array layout: [0] display name, [1] trimmed location, [2] full registry key
                    // path; [3] stays null.
                    acadArr[0] = keyname;
                    if (keyNameNew.Contains("Wow6432Node"))
                    {
                        acadArr[1] = instkeyName.Trim();
                    }
                    else
                    {
                        acadArr[1] = instkeyName.Trim();
                    }
                    acadArr[2] = keyNameNew;
                    Vars.acadList.Add(acadArr);
                }
            }
        }

        /// <summary>
        /// Delegates all profile cleanup for keyName to doAllprofiles.
        /// </summary>
        public void doUnInstall(string location, string keyName)
        {
            string lang;
            lang = RFunct.ReadValue(Registry.CurrentUser, keyName, "RoamableRootFolder");
            doAllprofiles(keyName);
        }

        /// <summary>
        /// Works through the current user first, then each local account's hive.
        /// </summary>
        private static void doAllprofiles(string keyName)
        {
            if (keyName.Contains("Wow6432Node"))
            {
                // A Wow6432Node key path is also processed in its form without that segment,
                // because the per-user settings can sit under either path.
                doAllprofilesAdmin(keyName.Replace("Wow6432Node\\", ""));
            }

            doAllprofilesAdmin(keyName);

            ArrayList strUsers;
            strUsers = GetUsers();
            // With no accounts found, for example when the WMI query failed, only the current user
            // is processed.
            if (strUsers.Count <= 0) return;
            // RegLoadKey and RegUnLoadKey need the restore and backup privileges enabled.
            int token = 0;
            // A single structure is reused: each pass swaps in the next privilege's LUID and
            // enables it.
            TOKEN_PRIVILEGES privileges = new TOKEN_PRIVILEGES();
            privileges.PrivilegeCount = 1;
            privileges.Attributes = SE_PRIVILEGE_ENABLED;
            OpenProcessToken(GetCurrentProcess(), TOKEN_ADJUST_PRIVILEGES | TOKEN_QUERY, ref token);
            foreach (string privilege in new string[] { SE_RESTORE_NAME, SE_BACKUP_NAME })
            {
                LookupPrivilegeValue(null, privilege, ref privileges.Luid);
                AdjustTokenPrivileges(token, 0, ref privileges, 0, 0, 0);
            }
            foreach (string strUser in strUsers)
            {
                try
                {
                    if (RegLoadKey(HKEY_USERS, strUser, Environment.GetFolderPath(
                                          Environment.SpecialFolder.Desktop)
                                         .Replace(Environment.UserName, strUser)
                                         .Replace("Desktop", "") +
                                         "ntuser.dat") != 0) continue;
                }
                catch (Exception ex)
                {
                    // After an exception, the loaded key is unloaded, yet processing still goes on
                    // to read under the account name below.
                    MessageBox.Show(ex.Message, Vars.ELdirektVersion);
                    RegUnLoadKey(HKEY_USERS, strUser);
                }
                // The account's settings are reached through HKEY_USERS\<account>, the mount point
                // chosen in RegLoadKey.
                string[] keysNew = RFunct.ReadSubKeys(Registry.Users, strUser + "\\" + keyName + "\\Profiles");
                if (keysNew != null) doAllprofilesLocalUsers(keysNew, strUser, keyName);
                if (keyName.Contains("Wow6432Node"))
                {
                    string[] keysNewWow = RFunct.ReadSubKeys(Registry.Users, strUser + "\\" + keyName.Replace("Wow6432Node\\", "") + "\\Profiles");
                    if (keysNewWow != null)
                    {
                        doAllprofilesLocalUsers(keysNewWow, strUser, keyName.Replace("Wow6432Node\\", ""));
                    }
                }
                // Unloads the hive so the account's ntuser.dat file is released before the next
                // account is loaded.
                RegUnLoadKey(HKEY_USERS, strUser);
            }
        }

        /// <summary>
        /// Same filtering as doAllprofilesAdmin, but against a loaded hive under HKEY_USERS. In the
        /// ACAD branch, paths containing "appdata" or "application data" get the current account
        /// name replaced by the target account's.
        /// </summary>
        private static void doAllprofilesLocalUsers(string[] list, string strUser, string keyName)
        {
            string Value, subKey, val;
            string[] arr;
            string temp;

            foreach (string key in list)
            {
                string[] check;
                subKey = strUser + @"\" + keyName + @"\Profiles\" + key + @"\General";
                if (keyName.ToLower().Contains("progecad"))
                {
                    // This branch edits five values under Config instead of the ACAD value under
                    // General.
                    subKey = strUser + @"\" + keyName + @"\Profiles\" + key + @"\Config";
                    check = new string[] { "Blocks", "Menu", "SRCHPATH", "BLOCKSPATH", "MENUPATH" };
                    foreach (string name in check)
                    {
                        temp = name;
                        try
                        {
                            Value = RFunct.ReadValue(Registry.Users, subKey, temp);
                            // A missing value comes back null, so Split throws, and the empty
                            // catch skips only that value name.
                            arr = Value.Split(new Char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                            string str = "";
                            foreach (string s in arr)
                            {
                                if (!s.ToUpper().Contains(Vars.eldirektcaption.ToUpper()))
                                {
                                    str = str + ";" + s;
                                }
                            }
                            // Each kept entry was prefixed with ';', so only the first separator
                            // is removed. For example, kept entries A and B build ";A;B", which is
                            // stored as "A;B". If every entry is filtered out, an empty string is
                            // written.
                            if (str.StartsWith(";")) str = str.Substring(1);
                            RFunct.WriteValue(Registry.Users, subKey, temp, str);
                        }
                        catch { }
                    }
                }
                else
                {
                    temp = "ACAD";
                    try
                    {
                        Value = RFunct.ReadValue(Registry.Users, subKey, temp);
                        // A profile without an ACAD value is skipped. Unlike doAllprofilesAdmin,
                        // this avoids the exception path.
                        if (Value == null) continue;
                        arr = Value.Split(new Char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        string str = "";
                        string path = "";
                        foreach (string s in arr)
                        {
                            path = s;
                            if (path.ToLower().Contains("appdata"))
                            {
                                path = path.Replace(Environment.UserName, strUser);
                            }
                            else if (path.ToLower().Contains("application data"))
                            {
                                path = path.Replace(Environment.UserName, strUser);
                            }
                            if (!path.ToUpper().Contains(Vars.eldirektcaption.ToUpper()))
                            {
                                str = str + ";" + path;
                            }
                        }
                        if (str.StartsWith(";")) str = str.Substring(1);
                        RFunct.WriteValue(Registry.Users, subKey, temp, str);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, Vars.ELdirektVersion);
                    }
                }
            }
        }


        /// <summary>
        /// Lists account names from WMI Win32_UserAccount for the current user's domain. The result
        /// is never null: on failure it shows the exception and returns whatever was collected,
        /// possibly nothing.
        /// </summary>
        private static ArrayList GetUsers()
        {
            ArrayList localUsers = new ArrayList();
            try
            {
            // Backslashes and single quotes in the domain name are escaped so the WQL string
            // literal stays well formed.
            SelectQuery Sq =
              new SelectQuery

                 ("Win32_UserAccount", "Domain='" +
               Environment.UserDomainName.ToString().Replace("\\", "\\\\").Replace("'", "\\'") + "'");
                using (ManagementObjectSearcher objOSDetails = new
                   ManagementObjectSearcher(Sq))
                using (ManagementObjectCollection objResults = objOSDetails.Get())
                {
                    foreach (ManagementObject objUsers in objResults)
                    {
                        localUsers.Add(objUsers["Name"].ToString());
                    }
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.ToString()); ;
            }
            return localUsers;
        }

        /// <summary>
        /// Filters the same values under HKEY_CURRENT_USER, which needs no hive loading or extra
        /// privileges. No path rewriting is needed, since the paths already belong to this user.
        /// </summary>
        private static void doAllprofilesAdmin(string keyName)
        {
            string[] keys = RFunct.ReadSubKeys(Registry.CurrentUser, keyName + @"\Profiles");
            if (keys == null) return;
            string Value, subKey, val, temp;
            string[] arr;

            foreach (string key in keys)
            {
                subKey = keyName + @"\Profiles\" + key + @"\General";
                temp = keyName + @"\Profiles\" + key + @"\Menus";
                if (keyName.ToLower().Contains("progecad"))
                {
                    subKey = keyName + @"\Profiles\" + key + @"\Config";
                    string[] check = new string[] { "Blocks", "Menu", "SRCHPATH", "BLOCKSPATH", "MENUPATH" };
                    foreach (string name in check)
                    {
                        // The fixed value names are read from and written back to the same Config
                        // key of each profile.
                        temp = name;
                        try
                        {
                            Value = RFunct.ReadValue(Registry.CurrentUser, subKey, temp);
                            arr = Value.Split(new Char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                            string str = "";
                            foreach (string s in arr)
                            {
                                if (!s.ToUpper().Contains(Vars.eldirektcaption.ToUpper()))
                                {
                                    str = str + ";" + s;
                                }
                            }
                            if (str.StartsWith(";")) str = str.Substring(1);
                            RFunct.WriteValue(Registry.CurrentUser, subKey, temp, str);
                        }
                        catch { }
                    }
                }
                else
                {
                    temp = "ACAD";
                    try
                    {
                        // A missing ACAD value makes Split throw, and the empty catch skips that
                        // profile.
                        Value = RFunct.ReadValue(Registry.CurrentUser, subKey, temp);
                        arr = Value.Split(new Char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        string str = "";
                        foreach (string s in arr)
                        {
                            if (!s.ToUpper().Contains(Vars.eldirektcaption.ToUpper()))
                            {
                                str = str + ";" + s;
                            }
                        }
                        if (str.StartsWith(";")) str = str.Substring(1);
                        RFunct.WriteValue(Registry.CurrentUser, subKey, temp, str);
                    }
                    catch { }
                }
            }
        }
    }

    /// <summary>
    /// Process-wide state and constant strings shared by the dialog and the registry cleanup.
    /// Nothing here is synchronized.
    /// </summary>
    public static class Vars
    {
        public static string syspath;
        public static string pslpath = "";
        /// <summary>
        /// Filled by doAutoCAD with string[4] entries, one per matching install key.
        /// </summary>
        public static System.Collections.ArrayList acadList = new System.Collections.ArrayList();
        public static System.Collections.ArrayList thirdPartyList = new System.Collections.ArrayList();
        public static System.Collections.ArrayList thirdPartyCheck = new System.Collections.ArrayList();
        public static System.Collections.ArrayList checkedIndex = new System.Collections.ArrayList();
        /// <summary>
        /// Set by frmYesNo's load handler from the last line of the ".in" file.
        /// </summary>
        public static string InstalledProductName { get; set; }
   
        /// <summary>
        /// Used both as the name of the uninstall registry subkey and as the caption of message
        /// boxes.
        /// </summary>
        public static string ELdirektVersion = "IxdeRo EL Ver 1.0.0";
        /// <summary>
        /// Any path entry containing this text, compared case-insensitively, is removed from the
        /// profile settings.
        /// </summary>
        public static string eldirektcaption = "IxdeRo EL";
        /// <summary>
        /// Base name of the ".in" file expected beside the installation log.
        /// </summary>
        public static string eldirektfilename = "IxdeRoEL";

        //uninstall display values:
        public static string ctrlpnlproductnamedisplay = "IxdeRo – EL";
        public static string ctrlpnlcompanydisplay = "WelvaDex/IxdeRo";
        


    }
}
