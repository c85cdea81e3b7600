/*
 * Finds CAD products registered under HKEY_LOCAL_MACHINE and rewrites the search-path settings
 * kept in each of their user profiles. doUnInstall passes a product key to doAllprofiles. That
 * method first cleans the current user's profiles through doAllprofilesAdmin, then mounts each
 * profile hive under HKEY_USERS and cleans it through doAllprofilesLocalUsers. Both cleaners split
 * a semicolon list, drop each entry that contains the product caption GblVal holds for
 * GblVal.filename, put GblVal.pslpath in front and write the result back, setting
 * GblVal.SearchPathFound when an entry is dropped. The discovery methods read a product name and
 * folder from each subkey of a product key. All registry work goes through RFunct, so a missing
 * key or value arrives here as null, not as an exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Windows.Forms;
using Microsoft.Win32;
using TelvaRix;
using View = System.Windows.FrameworkElement;


namespace TelmeNix
{
    public class Regfun
    {

        #region Structs

        /// <summary>
        /// Mirrors the Win32 LUID: a 64-bit locally unique identifier split into two 32-bit halves,
        /// filled in by LookupPrivilegeValue.
        /// </summary>
        public struct LUID {
            public int LowPart;
            public int HighPart;
        }

        /// <summary>
        /// Matches the Win32 TOKEN_PRIVILEGES layout with room for exactly one LUID and attribute
        /// pair. This is why PrivilegeCount is set to 1 and privileges are enabled one call at a
        /// time.
        /// </summary>
        public struct TOKEN_PRIVILEGES {
            public int PrivilegeCount;
            public LUID Luid;
            public int Attributes;
        }

        #endregion

        #region Constants

        /// <summary>
        /// These are the access rights requested on the process token: adjust, to change
        /// privileges, and query alongside it.
        /// </summary>
        public  const int TOKEN_ADJUST_PRIVILEGES = 0X00000020;
        public const int TOKEN_QUERY = 0X00000008;
        public const int SE_PRIVILEGE_ENABLED = 0X00000002;
        /// <summary>
        /// These privilege names are passed to LookupPrivilegeValue, which returns each one's LUID.
        /// </summary>
        public const string SE_RESTORE_NAME = "SeRestorePrivilege";
        public const string SE_BACKUP_NAME = "SeBackupPrivilege";
        /// <summary>
        /// This is the predefined HKEY_USERS handle value. RegLoadKey mounts each hive as a subkey
        /// of it, named after the SID.
        /// </summary>
        public const uint HKEY_USERS = 0x80000003;



        #endregion

        #region Win API

        [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
        public static extern int OpenProcessToken(int ProcessHandle, int DesiredAccess, ref int tokenhandle);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern int GetCurrentProcess();

        [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
        public static extern int LookupPrivilegeValue(string lpsystemname, string lpname,[MarshalAs(UnmanagedType.Struct)] ref LUID lpLuid);

        /// <summary>
        /// With disableprivs 0 and no buffer for the previous state, the call only applies the
        /// privileges in Newstate.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
        public static extern int AdjustTokenPrivileges(int tokenhandle, int disableprivs, [MarshalAs(UnmanagedType.Struct)] ref TOKEN_PRIVILEGES Newstate, int bufferlength, int PreivousState, int Returnlength);

        /// <summary>
        /// Mounts a hive file as lpSubKey under hKey. It returns 0 on success and an error code
        /// otherwise, and does not throw.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern int RegLoadKey(uint hKey, string lpSubKey, string lpFile);

        /// <summary>
        /// Detaches a hive mounted by RegLoadKey under the same name. Like RegLoadKey, it reports
        /// failure through its return code.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern int RegUnLoadKey( uint hKey, string lpSubKey);

        #endregion

        #region Public Methods

        /// <summary>
        /// Entry point for the cleanup. keyName is a registry path relative to HKEY_CURRENT_USER,
        /// and the same path is used inside each mounted user hive.
        /// </summary>
        public void doUnInstall(string location, string keyName)
        {
            string installFolderpath = RFunct.ReadValue(Registry.CurrentUser,
                                           keyName,
                                           "RoamableRootFolder");
    
            doAllprofiles(keyName);
                       
        }    
                

       
        /// <summary>
        /// Adds one string[4] to acadList for each product found: [0] the display name, [1] the
        /// trimmed install folder and [2] the full registry key, with [3] left null. A subkey that
        /// lacks either value is skipped, and an unreadable curKey adds nothing.
        /// </summary>
        public void doAutoCADReturn(string curKey, ref ArrayList acadList)
        {
            if (!curKey.ToLower().Contains("zwcad"))
            {
                // In UnInstall and Repair mode, the last key segment is cut to reach its parent,
                // e.g. "SOFTWARE\Vendor\App\R1\Prod-1" becomes "SOFTWARE\Vendor\App\R1". Replace
                // removes every occurrence of that segment, not only the trailing one.
                if (Vars.IsRepairMode == InstallMode.UnInstall || Vars.IsRepairMode == InstallMode.Repair)
                    curKey = curKey.Replace("\\" + curKey.Split('\\').LastOrDefault(), string.Empty);
            } 

            string[] regSubKeys = RFunct.ReadSubKeys(Registry.LocalMachine, curKey);
            if (regSubKeys == null)
                return;

            // A zwcad key gives at most one entry, built from its own values, not from its
            // subkeys. Its subkey list still has to be readable for the method to get this far.
            if (curKey.ToLower().Contains("zwcad"))
            {
                string VersionStr;
                string LocationStr;
                string KeyStr;
                string[] regSubKeysArray = new string[4];

                KeyStr = curKey;

                // The version label is the last folder name of the Location value, e.g.
                // "C:\Programs\Suite 2020" gives "Suite 2020". The same value, trimmed, becomes
                // the folder.
                VersionStr = RFunct.ReadValue(Registry.LocalMachine,
                                          KeyStr,
                                          "Location");

                if (VersionStr != null)
                    VersionStr = new DirectoryInfo(VersionStr).Name;

                LocationStr = RFunct.ReadValue(Registry.LocalMachine,
                                           KeyStr,
                                           "Location");
                if ((KeyStr != null) && (VersionStr != null) && (LocationStr != null))
                {
                    regSubKeysArray[0] = VersionStr;

                    // Both branches store the same trimmed folder, so 32-bit and 64-bit
                    // registrations give identical entries.
                    if (KeyStr.Contains("Wow6432Node"))
                    {
                        regSubKeysArray[1] = LocationStr.Trim();
                    }
                    else
                    {
                        regSubKeysArray[1] = LocationStr.Trim();
                    }

                    regSubKeysArray[2] = KeyStr;
                    acadList.Add(regSubKeysArray);
                }
            }
            else
            {
                foreach (string regSubKey in regSubKeys)
                {
                    string VersionStr;
                    string LocationStr;
                    string KeyStr;
                    string[] regSubKeysArray = new string[4];

                    KeyStr = curKey + @"\" + regSubKey;
                    
                    // Most products keep a display name in ProductName and the folder in Location.
                    // A key whose path contains progecad, in any case, is read from CurDir only,
                    // and the last folder name of CurDir serves as the version label.
                    if (!KeyStr.ToLower().Contains("progecad"))
                    {
                        VersionStr = RFunct.ReadValue(Registry.LocalMachine,
                                                      KeyStr,
                                                      "ProductName");
                        LocationStr = RFunct.ReadValue(Registry.LocalMachine,
                                                       KeyStr,
                                                       "Location");   
                    }
                    else
                    {
                        VersionStr = RFunct.ReadValue(Registry.LocalMachine,
                                                      KeyStr,
                                                      "CurDir");

                        if(VersionStr != null)
                            VersionStr = new DirectoryInfo(VersionStr).Name;

                        LocationStr = RFunct.ReadValue(Registry.LocalMachine,
                                                      KeyStr,
                                                      "CurDir");                        
                    }


                    // An entry is added only when both values were read. ReadValue returns null
                    // for a missing or unreadable value.
                    if ((KeyStr != null) && (VersionStr != null) && (LocationStr != null))
                    {
                        regSubKeysArray[0] = VersionStr;

                        if (KeyStr.Contains("Wow6432Node"))
                        {
                            regSubKeysArray[1] = LocationStr.Trim();
                        }
                        else
                        {
                            regSubKeysArray[1] = LocationStr.Trim();
                        }

                        regSubKeysArray[2] = KeyStr;
                        acadList.Add(regSubKeysArray);
                    }
                }
            }
        }

        /// <summary>
        /// Walks product subkeys the way doAutoCADReturn does, filling a local array for each
        /// product found. The difference is that a zwcad key is enumerated like any other, through
        /// its subkeys.
        /// </summary>
        public void doAutoCAD(string curKey)
        {
            if (!curKey.ToLower().Contains("zwcad"))
            {
                // Unlike in doAutoCADReturn, this trim does not depend on Vars.IsRepairMode and
                // happens in every mode.
                curKey = curKey.Replace("\\" + curKey.Split('\\').LastOrDefault(), string.Empty);
            } 

            string[] regSubKeys = RFunct.ReadSubKeys(Registry.LocalMachine, curKey);
            if (regSubKeys == null)
                return;

            foreach (string regSubKey in regSubKeys)
            { 
                string VersionStr;
                string LocationStr;
                string KeyStr;
                string[] regSubKeysArray = new string[4];

                KeyStr = curKey + @"\" + regSubKey;
                
                if (!KeyStr.ToLower().Contains("progecad"))
                {
                    VersionStr = RFunct.ReadValue(Registry.LocalMachine,
                                                  KeyStr,
                                                  "ProductName");
                    LocationStr = RFunct.ReadValue(Registry.LocalMachine,
                                                   KeyStr,
                                                   "Location");   
                }
                else
                {
                    VersionStr = RFunct.ReadValue(Registry.LocalMachine,
                                                  KeyStr,
                                                   "CurDir");

                    if (VersionStr != null)
                        VersionStr = new DirectoryInfo(VersionStr).Name;
                    
                    LocationStr = RFunct.ReadValue(Registry.LocalMachine,
                                                   KeyStr,
                                                   "CurDir");                        
                }


                if ((KeyStr != null) && (VersionStr != null) && (LocationStr != null))
                {
                    regSubKeysArray[0] = VersionStr;

                    if (KeyStr.Contains("Wow6432Node"))
                    {
                        regSubKeysArray[1] = LocationStr.Trim();
                    }
                    else
                    {
                        regSubKeysArray[1] = LocationStr.Trim();
                    }

                    regSubKeysArray[2] = KeyStr;
                }
            }
        }

        /// <summary>
        /// Returns the full key path of each subkey of curKey that has both a name and a folder
        /// value, read as in doAutoCADReturn. curKey is used as given, with no trimming, and an
        /// unreadable curKey gives an empty array rather than null.
        /// </summary>
        public string[] GetRegKeydoCAD(string curKey)
        {
            List<string> regKeyList = new List<string>(); 

            string[] regSubKeys = RFunct.ReadSubKeys(Registry.LocalMachine, curKey);
            if (regSubKeys == null)
                return new string[0];

            foreach (string regSubKey in regSubKeys)
            {
                string VersionStr;
                string LocationStr;
                string KeyStr;
                string[] regSubKeysArray = new string[4];

                KeyStr = curKey + @"\" + regSubKey;

                if (!KeyStr.ToLower().Contains("progecad"))
                {
                    VersionStr = RFunct.ReadValue(Registry.LocalMachine,
                                                  KeyStr,
                                                  "ProductName");
                    LocationStr = RFunct.ReadValue(Registry.LocalMachine,
                                                   KeyStr,
                                                   "Location");
                }
                else
                {
                    VersionStr = RFunct.ReadValue(Registry.LocalMachine,
                                                  KeyStr,
                                                  "CurDir");

                    if (VersionStr != null)
                        VersionStr = new DirectoryInfo(VersionStr).Name;

                    LocationStr = RFunct.ReadValue(Registry.LocalMachine,
                                                  KeyStr,
                                                  "CurDir");
                }


                if ((KeyStr != null) && (VersionStr != null) && (LocationStr != null))
                {
                    regSubKeysArray[0] = VersionStr;

                    if (KeyStr.Contains("Wow6432Node"))
                    {
                        regSubKeysArray[1] = LocationStr.Trim();
                    }
                    else
                    {
                        regSubKeysArray[1] = LocationStr.Trim();
                    }

                    regSubKeysArray[2] = KeyStr;                    
                    // Only the key path is kept. The name and folder just decide whether the
                    // subkey counts.
                    regKeyList.Add(KeyStr);
                }
            }

            return regKeyList.ToArray();
        }     

        #endregion
        /// <summary>
        /// Reads a Module path and a Name from subKey under HKEY_LOCAL_MACHINE. When both exist, it
        /// builds a label, a folder and the key from them.
        /// </summary>
        private void doThirdParty(string subKey)
        {

            string path = RFunct.ReadValue(Registry.LocalMachine,
                                                   subKey,
                                                   "Module");
            string name = RFunct.ReadValue(Registry.LocalMachine,
                                                   subKey,
                                                   "Name");

            if (path != null)
            {
                if (name != null)
                {

                    string strName;
                    string strSilent;

                    string[] regSubKeysArray = new string[3];


                    // Appends the five characters right after "Release", e.g. "X\Release12345\Y"
                    // gives "Name 12345". IndexOf returns -1 when "Release" is absent, so the
                    // slice then starts at index 6. Substring throws when fewer than five
                    // characters remain.
                    strName = name + @" " + subKey.Substring(subKey.IndexOf("Release") + 7, 5);
                    // Drops the file name from the module path, e.g. "C:\P\m.dll" becomes "C:\P".
                    // A path with no backslash makes Remove(-1) throw.
                    strSilent = path.Remove(path.LastIndexOf('\\') );

                    
                    if ((subKey != null) && (strName != null) && (strSilent != null))
                    {
                        regSubKeysArray[0] = strName;
                        regSubKeysArray[1] = strSilent;
                        regSubKeysArray[2] = subKey;
                    }
                }
            }
        }

        /// <summary>
        /// Copies sourceFilename over destFilename. If that file is missing, it copies the first
        /// existing variant in which "Support" is replaced by "en-us\Support", then by the en-uk,
        /// en-au and en-nz forms. Nothing is copied when no variant exists, and any copy error is
        /// swallowed.
        /// </summary>
        private void fileCopy(string sourceFilename,string destFilename)
        {
            try
            {
                if (File.Exists(sourceFilename))
                {
                    File.Copy(sourceFilename, destFilename, true);
                }
                else if (File.Exists(sourceFilename.Replace("Support","en-us\\Support")))
                {
                    File.Copy(sourceFilename.Replace("Support", "en-us\\Support"), destFilename, true);
                }
                else if (File.Exists(sourceFilename.Replace("Support", "en-uk\\Support")))
                {
                    File.Copy(sourceFilename.Replace("Support", "en-uk\\Support"), destFilename, true);
                }
                else if (File.Exists(sourceFilename.Replace("Support", "en-au\\Support")))
                {
                    File.Copy(sourceFilename.Replace("Support", "en-au\\Support"), destFilename, true);
                }
                else if (File.Exists(sourceFilename.Replace("Support", "en-nz\\Support")))
                {
                    File.Copy(sourceFilename.Replace("Support", "en-nz\\Support"), destFilename, true);
                }
            }
            catch
            {               
              
            }
        }
  
        private void makelog()
        {
        }
        /// <summary>
        /// Cleans the current user first, always under the native (non-Wow6432Node) key. After that
        /// it loads and cleans the hive of each profile in the machine's ProfileList.
        /// </summary>
        private static void doAllprofiles(string keyName)
        {
            // For example, "SOFTWARE\Wow6432Node\X\R1" becomes "SOFTWARE\X\R1". The pattern
            // includes the trailing backslash, so the segment is stripped only when a backslash
            // follows it.
            if (keyName.Contains("Wow6432Node"))
            { doAllprofilesAdmin(keyName.Replace("Wow6432Node\\", "")); }
            else
            { doAllprofilesAdmin(keyName); }

            // Each profile's SID names its hive under HKEY_USERS, where a signed-in user's hive is
            // loaded already.
            string profileList = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\ProfileList";
            // A null list means ProfileList could not be read, and an empty one means there is no
            // profile to visit. Either way nothing beyond the current user is cleaned.
            string[] usersKeyNames = RFunct.ReadSubKeys(Registry.LocalMachine, profileList);

            if (usersKeyNames == null || usersKeyNames.Length == 0)
                return;

            // RegLoadKey and RegUnLoadKey need the restore and backup privileges enabled.
            int token = 0;
            TOKEN_PRIVILEGES privileges = new TOKEN_PRIVILEGES();
            // The struct holds a single LUID. The loop below therefore rewrites Luid and calls
            // AdjustTokenPrivileges once for restore and once for backup.
            privileges.PrivilegeCount = 1;
            privileges.Attributes = SE_PRIVILEGE_ENABLED;
            // token receives the current process's token handle, with rights to both query and
            // adjust it.
            OpenProcessToken(GetCurrentProcess(), TOKEN_ADJUST_PRIVILEGES | TOKEN_QUERY, ref token);
            foreach (string privilege in new string[] { SE_RESTORE_NAME, SE_BACKUP_NAME })
            {
                LookupPrivilegeValue(null, privilege, ref privileges.Luid);
                AdjustTokenPrivileges(token, 0, ref privileges, 0, 0, 0);
            }

            foreach (string strUser in usersKeyNames)
            {
                // loaded records whether this pass mounted the hive. It decides whether the hive
                // is unloaded at the end.
                bool loaded = false;
                try
                {
                    // The hive file is ntuser.dat in the folder the ProfileList gives the SID. A
                    // hive that is loaded already does not load again.
                    loaded = RegLoadKey(HKEY_USERS,
                        strUser,
                        Environment.ExpandEnvironmentVariables(RFunct.ReadValue(Registry.LocalMachine, profileList + @"\" + strUser, "ProfileImagePath")) + @"\ntuser.dat") == 0;
                }
                catch (Exception userExp)
                {
                    // A missing ProfileImagePath makes ExpandEnvironmentVariables throw on null
                    // before RegLoadKey runs. The catch then calls RegUnLoadKey for that SID,
                    // while loaded stays false.
                    RegUnLoadKey(HKEY_USERS, strUser);
                }


                // For a native key, the profiles sit under SID\keyName\Profiles. A null list, from
                // a missing key or a hive that is not mounted, skips this user.
                string[] regSubK = RFunct.ReadSubKeys(Registry.Users, strUser + @"\" + keyName + @"\Profiles");
                if (!keyName.ToLower().Contains("wow6432node"))
                {
                    if (regSubK != null)
                        doAllprofilesLocalUsers(regSubK, strUser, keyName); 
                }
                    

                // For a Wow6432Node key, the user hive is read under the native path instead. That
                // stripped path is also what doAllprofilesLocalUsers receives.
                if (keyName.Contains("Wow6432Node"))
                {
                    string[] regSubK1 = RFunct.ReadSubKeys(Registry.Users, strUser + @"\" + keyName.Replace("Wow6432Node\\", "") + @"\Profiles");
                    if (regSubK1 != null)
                    {
                        doAllprofilesLocalUsers(regSubK1, strUser, keyName.Replace("Wow6432Node\\", ""));
                    }
                }

                // Unloads only a hive this method loaded, so it is not left mounted.
                if (loaded)
                    RegUnLoadKey(HKEY_USERS, strUser);
            }
                   

        }
        /// <summary>
        /// For each profile name in list, rewrites that profile's path settings inside the hive
        /// mounted as strUser under HKEY_USERS. keyName picks the product: progecad and bricscad
        /// have several values under Config cleaned, while other products have one value cleaned,
        /// plus TRUSTEDPATHS for r19.1 keys.
        /// </summary>
        private static void doAllprofilesLocalUsers(string[] list,string strUser, string keyName)
        {
            string CurrentConfigName;
            string fixconfigname;
            string config;
            string templateName = string.Empty;
            string printcfgdir = string.Empty;

            foreach (string SubKey in list)
            {
                // General is the default settings key. The progecad, bricscad and zwcad branches
                // replace it with Config.
                CurrentConfigName = strUser + @"\" + keyName + @"\Profiles\" + SubKey + @"\General";
                if (keyName.ToLower().Contains("progecad"))
                {
                    CurrentConfigName = strUser + @"\" + keyName + @"\Profiles\" + SubKey + @"\Config";

                    templateName = RFunct.ReadValue(Registry.Users,
                                       CurrentConfigName,
                                       "TEMPLATESPATH");
                    // Each of these values is cleaned on its own. A missing one is skipped by the
                    // null check, and any failure skips only that value.
                    string[] progLst = { "Blocks", "Menu", "SRCHPATH", "BLOCKSPATH", "MENUPATH" };
                    foreach (string prog in progLst)
                    {
                        fixconfigname = prog;
                        try
                        {
                            config = RFunct.ReadValue(Registry.Users,
                                                     CurrentConfigName,
                                                     fixconfigname);

                            if (config==null)
                            {
                                continue;
                            }                           
                            // RemoveEmptyEntries drops blanks left by doubled or trailing
                            // separators, e.g. "C:\A;;C:\B;" splits into two entries. The rebuilt
                            // list therefore has no empty slots.
                            string[] array_Settings = config.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                            string configS = "";
                            foreach (string array_Str in array_Settings)
                            {
                                // An entry is dropped when it contains the caption
                                // GblVal.Productcaption holds for GblVal.filename. Both sides are
                                // uppercased, so the match ignores case.
                                if (!array_Str.ToUpper().Contains(GblVal.Productcaption[GblVal.filename].ToString().ToUpper()))

                                {
                                    configS = configS + ";" + array_Str;
                                }
                                else
                                {
                                    GblVal.SearchPathFound = true;
                                }

                            }
                            // Each kept entry carries a leading ';', so pslpath joins them
                            // directly. With pslpath "C:\New" and kept entries C:\A and C:\B, the
                            // result is "C:\New;C:\A;C:\B". With an empty pslpath it would be
                            // ";C:\A;C:\B", which the next step trims to "C:\A;C:\B".
                            configS = GblVal.pslpath + configS;
                            if (configS.StartsWith(";"))
                                configS = configS.Substring(1);

                            // SetValue with no kind stores the rebuilt list as a plain string
                            // value, whatever kind the value had before.
                            RFunct.WriteValue(Registry.Users,
                                                         CurrentConfigName,
                                                         fixconfigname,
                                                         configS);
                        }
                        catch { };
                    }
                    
                }
                else if (keyName.ToLower().Contains("bricscad"))
                {
                    CurrentConfigName = strUser + @"\" + keyName + @"\Profiles\" + SubKey + @"\Config";

                    templateName = RFunct.ReadValue(Registry.Users,
                                        CurrentConfigName,
                                        "TemplatePath");
                    // Only these two values, the search path and the blocks path, are cleaned for
                    // this product.
                    string[] progLst = { "SRCHPATH", "BlocksPath" };

                    foreach (string prog in progLst)
                    {
                        fixconfigname = prog;
                        try
                        {
                            config = RFunct.ReadValue(Registry.Users,
                                                     CurrentConfigName,
                                                     fixconfigname);

                            if(config==null)
                            {
                                continue;
                            }
                            

                            string[] array_Settings = config.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                            string configS = "";
                            foreach (string array_Str in array_Settings)
                            {
                                if (!array_Str.ToUpper().Contains(GblVal.Productcaption[GblVal.filename].ToString().ToUpper()))

                                {
                                    configS = configS + ";" + array_Str;
                                }
                                else
                                {
                                    GblVal.SearchPathFound = true;
                                }

                            }
                            configS = GblVal.pslpath + configS;
                            if (configS.StartsWith(";"))
                                configS = configS.Substring(1);

                            RFunct.WriteValue(Registry.Users,
                                        CurrentConfigName,
                                        fixconfigname,
                                        configS);
                        }
                        catch { };
                    }
                }
                else
                {
                    templateName = RFunct.ReadValue(Registry.Users,
                                                   CurrentConfigName,
                                                   "TemplatePath");

                    printcfgdir = RFunct.ReadValue(Registry.Users,
                                               CurrentConfigName,
                                               "PrinterConfigDir");

                    // The Pop6 menu entry is written only for LT keys when GblVal.filename
                    // contains brand or skala, in any case. fixconfigname Support then names the
                    // value cleaned below, still under General.
                    if (keyName.Contains("LT") && (GblVal.filename.ToLower().Contains("brand") || GblVal.filename.ToLower().Contains("skala")))
                    {
                        fixconfigname = "Support";
                        // Menus sits beside General in the same profile, so this write leaves
                        // CurrentConfigName unchanged.
                        string CurrentConfigName1 = strUser + @"\" + keyName + @"\Profiles\" + SubKey + @"\Menus";
                        string keyacad = "Pop6";
                        RFunct.WriteValue(Registry.Users,
                                               CurrentConfigName1,
                                               keyacad,
                                               "ACADLT pop6");
                    }
                    else if (keyName.ToLower().Contains("zwcad"))
                    {
                        // Here the list lives in a value named ZWCAD under Config, so both the key
                        // and the value name change.
                        CurrentConfigName = strUser + @"\" + keyName + @"\Profiles\" + SubKey + @"\Config";
                        fixconfigname = "ZWCAD";

                        templateName = RFunct.ReadValue(Registry.Users,
                                       CurrentConfigName,
                                       "Template");

                        printcfgdir = RFunct.ReadValue(Registry.Users,
                                                   CurrentConfigName,
                                                   "PLCFGDIR");

                    }
                    else
                    {
                        // The remaining products keep their list in the ACAD value under General.
                        fixconfigname = "ACAD";
                        templateName = RFunct.ReadValue(Registry.Users,
                                        CurrentConfigName,
                                        "TemplatePath");
                    }
                    try
                    {

                        config = RFunct.ReadValue(Registry.Users,
                                                 CurrentConfigName,
                                                 fixconfigname);
                        // There is no null check here. A missing value makes Split throw, and the
                        // catch then leaves the profile's list unwritten.
                        string[] array_Settings = config.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        string configS = "";
                        string configST = "";
                        foreach (string array_Str in array_Settings)
                        {
                            configST = array_Str;
                            // The match ignores case. A per-user path is
                            // rewritten relative to the profile, e.g.
                            // "C:\Users\x\appdata\roaming\y" becomes
                            // "%USERPROFILE%\appdata\roaming\y".
                            if (configST.ToLower().Contains("\\appdata\\"))
                            {
                                configST = "%USERPROFILE%" + configST.Substring(configST.ToLower().IndexOf("\\appdata\\"));
                            }

                            // Matching runs on the rewritten entry, so a kept entry is stored in
                            // its %USERPROFILE% form.
                            if (!configST.ToUpper().Contains(GblVal.Productcaption[GblVal.filename].ToString().ToUpper()))
                            {
                                configS = configS + ";" + configST;
                            }
                            else
                            {
                                GblVal.SearchPathFound = true;
                            }
                        }
                        configS = GblVal.pslpath + configS;
                        if (configS.StartsWith(";"))
                            configS = configS.Substring(1);
                        RFunct.WriteValue(Registry.Users,
                                        CurrentConfigName,
                                        fixconfigname,
                                        configS);


                    }
                    catch (Exception userExp)
                    {
                    }

                    // Keys whose name contains r19.1 also get the package folder into TRUSTEDPATHS
                    // under Variables.
                    if (keyName.ToLower().Contains("r19.1"))
                    {
                        CurrentConfigName = strUser + @"\" + keyName + @"\Profiles\" + SubKey + @"\Variables";
                        try
                        {

                            config = RFunct.ReadValue(Registry.Users,
                                                     CurrentConfigName,
                                                     "TRUSTEDPATHS");
                            // When TRUSTEDPATHS does not exist yet, it is created holding only
                            // pslpath.
                            if (config == null)
                            {
                                RFunct.WriteValue(Registry.Users,
                                                                            CurrentConfigName,
                                                                            "TRUSTEDPATHS",
                                                                            GblVal.pslpath);
                            }
                            else
                            {

                                // Otherwise the existing list goes through the same rewrite and
                                // filtering as the path list above.
                                string[] array_Settings = config.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                                string configS = "";
                                string configST = "";
                                foreach (string array_Str in array_Settings)
                                {
                                    configST = array_Str;
                                    if (configST.ToLower().Contains("\\appdata\\"))
                                    {
                                        configST = "%USERPROFILE%" + configST.Substring(configST.ToLower().IndexOf("\\appdata\\"));
                                    }

                                    if (!configST.ToUpper().Contains(GblVal.Productcaption[GblVal.filename].ToString().ToUpper()))
                                    {
                                        configS = configS + ";" + configST;
                                    }
                                    else
                                    {
                                        GblVal.SearchPathFound = true;
                                    }
                                }
                                configS = GblVal.pslpath + configS;
                                if (configS.StartsWith(";"))
                                    configS = configS.Substring(1);
                                RFunct.WriteValue(Registry.Users,
                                                                            CurrentConfigName,
                                                                            "TRUSTEDPATHS",
                                                                            configS);
                            }
                        }
                        catch (Exception userExp)
                        {
                            // Errors here are shown to the user, titled with
                            // GblVal.selectedVersion, while the other catches in this method stay
                            // silent.
                            MessageBox.Show(userExp.Message, GblVal.selectedVersion);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Lists the SID strings of the accounts WMI reports for the current user's domain. On any
        /// error, a message box shows the exception and the SIDs collected so far are returned.
        /// </summary>
        private static ArrayList GetUsers()
        {
            ArrayList users = new ArrayList();
            // Escapes backslashes and quotes for the WQL string literal, e.g. a domain A'B becomes
            // A\'B inside Domain='...'.
            string domainName = Environment.UserDomainName.ToString().Replace("\\", "\\\\").Replace("'", "\\'");
            SelectQuery query = new SelectQuery("Win32_UserAccount", "Domain='" + domainName + "'");
            try
            {
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(query);
                foreach (ManagementObject envVar in searcher.Get())
                {
                    // NTAccount gets only the account name, so Translate resolves it as a name
                    // without a domain.
                    NTAccount f = new NTAccount(envVar["Name"].ToString());
                    SecurityIdentifier s = (SecurityIdentifier)f.Translate(typeof(SecurityIdentifier));
                    string sidString = s.ToString();
                    users.Add(sidString);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
            }

            return users;
        }

        /// <summary>
        /// Applies the same rewrite as doAllprofilesLocalUsers to HKEY_CURRENT_USER, with key paths
        /// relative to that root instead of prefixed by a SID. It returns at once when keyName has
        /// no readable Profiles subkey.
        /// </summary>
        private static void doAllprofilesAdmin(string keyName)
        {
            string[] regSubK = RFunct.ReadSubKeys(Registry.CurrentUser, keyName + @"\Profiles");
            if (regSubK == null)
                return;

            string CurrentConfigName;
            string fixconfigname;
            string config;
            string templateName = string.Empty;
            string printcfgdir = string.Empty;

            foreach (string SubKey in regSubK)
            {
                CurrentConfigName = keyName + @"\Profiles\" + SubKey + @"\General";
                if (keyName.ToLower().Contains("progecad"))
                {
                    CurrentConfigName = keyName + @"\Profiles\" + SubKey + @"\Config";

                    templateName = RFunct.ReadValue(Registry.CurrentUser,
                                       CurrentConfigName,
                                       "TEMPLATESPATH");
                    string[] progLst = { "Blocks", "Menu", "SRCHPATH", "BLOCKSPATH", "MENUPATH" };
                    foreach (string prog in progLst)
                    {
                        fixconfigname = prog;
                        try
                        {
                            config = RFunct.ReadValue(Registry.CurrentUser,
                                                     CurrentConfigName,
                                                     fixconfigname);
                            // Unlike the per-user pass, this branch has no null check. A missing
                            // value makes Split throw, the empty catch absorbs it, and the next
                            // value name is tried.
                            string[] array_Settings = config.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                            string configS = "";
                            foreach (string array_Str in array_Settings)
                            {
                                if (!array_Str.ToUpper().Contains(GblVal.Productcaption[GblVal.filename].ToString().ToUpper()))

                                {
                                    configS = configS + ";" + array_Str;
                                }
                                else
                                {
                                    GblVal.SearchPathFound = true;
                                }

                            }
                            configS = GblVal.pslpath + configS;
                            if (configS.StartsWith(";"))
                                configS = configS.Substring(1);
                            RFunct.WriteValue(Registry.CurrentUser,
                                                         CurrentConfigName,
                                                         fixconfigname,
                                                         configS);
                        }
                        catch { };
                    }
                    
                }
                else if (keyName.ToLower().Contains("bricscad"))
                {
                    CurrentConfigName = keyName + @"\Profiles\" + SubKey + @"\Config";

                    templateName = RFunct.ReadValue(Registry.CurrentUser,
                                        CurrentConfigName,
                                        "TemplatePath");
                    string[] progLst = { "SRCHPATH", "BlocksPath" };

                    foreach (string prog in progLst)
                    {
                        fixconfigname = prog;
                        try
                        {
                            config = RFunct.ReadValue(Registry.CurrentUser,
                                                     CurrentConfigName,
                                                     fixconfigname);

                            if (config == null)
                            {
                                continue;
                            }

                            string[] array_Settings = config.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                            string configS = "";
                            foreach (string array_Str in array_Settings)
                            {
                                if (!array_Str.ToUpper().Contains(GblVal.Productcaption[GblVal.filename].ToString().ToUpper()))

                                {
                                    configS = configS + ";" + array_Str;
                                }
                                else
                                {
                                    GblVal.SearchPathFound = true;
                                }

                            }
                            configS = GblVal.pslpath + configS;
                            if (configS.StartsWith(";"))
                                configS = configS.Substring(1);

                            RFunct.WriteValue(Registry.CurrentUser,
                                        CurrentConfigName,
                                        fixconfigname,
                                        configS);
                        }
                        catch { };
                    }
                }
                else
                {
                    templateName = RFunct.ReadValue(Registry.CurrentUser,
                                                   CurrentConfigName,
                                                   "TemplatePath");

                    printcfgdir = RFunct.ReadValue(Registry.CurrentUser,
                                               CurrentConfigName,
                                               "PrinterConfigDir");

                    // Any key containing LT, case-sensitively, gets the Pop6 menu here, with no
                    // test of GblVal.filename.
                    if (keyName.Contains("LT"))
                    {
                        fixconfigname = "Support";
                        string CurrentConfigName1 = keyName + @"\Profiles\" + SubKey + @"\Menus";
                        string keyacad = "Pop6";
                        RFunct.WriteValue(Registry.CurrentUser,
                                               CurrentConfigName1,
                                               keyacad,
                                               "ACADLT pop6");
                    }
                    else if (keyName.ToLower().Contains("zwcad"))
                    {
                        // Same zwcad layout as in the per-user pass: the ZWCAD value under Config.
                        CurrentConfigName =keyName + @"\Profiles\" + SubKey + @"\Config";
                        fixconfigname = "ZWCAD";

                        templateName = RFunct.ReadValue(Registry.CurrentUser,
                                       CurrentConfigName,
                                       "Template");

                        printcfgdir = RFunct.ReadValue(Registry.CurrentUser,
                                                   CurrentConfigName, 
                                                   "PLCFGDIR");

                    }
                    else
                    {
                        fixconfigname = "ACAD";
                        templateName = RFunct.ReadValue(Registry.CurrentUser,
                                        CurrentConfigName, 
                                        "TemplatePath");
                    }                   
                    
                    try
                    {

                        config = RFunct.ReadValue(Registry.CurrentUser,
                                                 CurrentConfigName, 
                                                 fixconfigname);
                        // A missing value throws at Split, and the catch skips the write, so the
                        // profile stays as it was.
                        string[] array_Settings = config.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        string configS = "";
                        string configST = "";
                        foreach (string array_Str in array_Settings)
                        {
                            configST = array_Str;
                            // Same %USERPROFILE% rewrite as in the per-user pass.
                            if (configST.ToLower().Contains("\\appdata\\"))
                            {
                                configST = "%USERPROFILE%" + configST.Substring(configST.ToLower().IndexOf("\\appdata\\"));
                            }

                            if (!configST.ToUpper().Contains(GblVal.Productcaption[GblVal.filename].ToString().ToUpper()))
                            {
                                configS = configS + ";" + configST;
                            }
                            else
                            {
                                GblVal.SearchPathFound = true;
                            }
                        }
                        configS = GblVal.pslpath + configS;
                        if (configS.StartsWith(";"))
                            configS = configS.Substring(1);
                        RFunct.WriteValue(Registry.CurrentUser,
                                        CurrentConfigName,
                                        fixconfigname,
                                        configS);
                    }
                    catch 
                    { 
                    }

                    // TRUSTEDPATHS is handled as in the per-user pass: it is created from pslpath
                    // alone, or its existing list is filtered and prefixed.
                    if (keyName.ToLower().Contains("r19.1"))
                    {
                        CurrentConfigName = keyName + @"\Profiles\" + SubKey +  @"\Variables";
                        try
                        {

                            config = RFunct.ReadValue(Registry.CurrentUser,
                                                     CurrentConfigName,
                                                     "TRUSTEDPATHS");
                            if (config == null)
                            {
                                RFunct.WriteValue(Registry.CurrentUser,
                                                                            CurrentConfigName,
                                                                            "TRUSTEDPATHS",
                                                                            GblVal.pslpath);
                            }
                            else
                            {

                                string[] array_Settings = config.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                                string configS = "";
                                string configST = "";
                                foreach (string array_Str in array_Settings)
                                {
                                    configST = array_Str;
                                    if (configST.ToLower().Contains("\\appdata\\"))
                                    {
                                        configST = "%USERPROFILE%" + configST.Substring(configST.ToLower().IndexOf("\\appdata\\"));
                                    }

                                    if (!configST.ToUpper().Contains(GblVal.Productcaption[GblVal.filename].ToString().ToUpper()))
                                    {
                                        configS = configS + ";" + configST;
                                    }
                                    else
                                    {
                                        GblVal.SearchPathFound = true;
                                    }
                                }
                                configS = GblVal.pslpath + configS;

                                if (configS.StartsWith(";"))
                                    configS = configS.Substring(1);
                                RFunct.WriteValue(Registry.CurrentUser,
                                                                            CurrentConfigName,
                                                                            "TRUSTEDPATHS",
                                                                            configS);
                            }
                        }
                        catch (Exception userExp)
                        {
                            MessageBox.Show(userExp.Message, GblVal.selectedVersion);
                        }
                    }
                }
            }
            
            
        }
    }
}
