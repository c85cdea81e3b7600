/*
 * Finds installed CAD products from HKLM release keys and records each one as a row in
 * Vars.acadList. It then rewrites the per-profile registry path values so the add-on folder
 * Vars.IxdeRopath comes first and older entries carrying the brand caption are dropped. DoReg
 * fills the product list, either from fixed key paths or, in Repair mode, from the lines of the
 * .in file. doInstall and doUnInstall go through doAllprofiles, which handles HKEY_CURRENT_USER
 * first and then each sub-key under HKEY_USERS. Each step branches on the shared
 * Vars.IsRepairMode, so that mode must be set before any method here runs. Outside Install mode
 * the profile pass also copies template files and records or deletes a print style file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Windows;
using Microsoft.Win32;

namespace TelvaRix
{
    /// <summary>
    /// Holds the Win32 imports for token privileges and hive loading as well as the product scan
    /// and the profile rewrite. All state lives in the static Vars class, so calls on different
    /// instances still share one product list and one mode.
    /// </summary>
    public class Regfun
    {
        /// <summary>
        /// Handles are passed as int here; DesiredAccess takes a mask such as
        /// TOKEN_ADJUST_PRIVILEGES | TOKEN_QUERY (32 | 8 = 40). The token handle is returned
        /// through the ref argument.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
        public static extern int OpenProcessToken(int ProcessHandle, int DesiredAccess, ref int tokenhandle);

        /// <summary>
        /// Returns the Win32 pseudo-handle for the calling process, which can be passed straight to
        /// OpenProcessToken.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern int GetCurrentProcess();

        /// <summary>
        /// Turns a privilege name such as SE_RESTORE_NAME into a LUID; a null system name means the
        /// local machine. A nonzero result means success.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
        public static extern int LookupPrivilegeValue(string lpsystemname, string lpname, [MarshalAs(UnmanagedType.Struct)] ref LUID lpLuid);

        /// <summary>
        /// Applies the privileges in Newstate to the token. The three trailing ints carry buffer
        /// length, previous state and return length as plain values, so passing 0 asks for no
        /// previous state back.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
        public static extern int AdjustTokenPrivileges(int tokenhandle, int disableprivs, [MarshalAs(UnmanagedType.Struct)] ref TOKEN_PRIVILEGES Newstate, int bufferlength, int PreivousState, int Returnlength);
        
        /// <summary>
        /// Win32 token access rights; the two combine by bitwise OR into the DesiredAccess mask for
        /// OpenProcessToken.
        /// </summary>
        public const int TOKEN_ADJUST_PRIVILEGES = 32;
        public const int TOKEN_QUERY = 8;
        /// <summary>
        /// Value placed in TOKEN_PRIVILEGES.Attributes to switch a privilege on.
        /// </summary>
        public const int SE_PRIVILEGE_ENABLED = 2;


        /// <summary>
        /// Windows requires the restore and backup privileges on the token before RegLoadKey or
        /// RegUnLoadKey can load or unload a hive.
        /// </summary>
        public const string SE_RESTORE_NAME = "SeRestorePrivilege";
        public const string SE_BACKUP_NAME = "SeBackupPrivilege";


        /// <summary>
        /// Passed by ref to AdjustTokenPrivileges; as a C# struct it is marshaled sequentially, so
        /// the native layout follows the order of the fields as declared.
        /// </summary>
        public struct TOKEN_PRIVILEGES
        {
            public LUID Luid;
            public int Attributes;
            public int PrivilegeCount;
        }
        /// <summary>
        /// A 64-bit locally unique identifier split into two 32-bit halves; LookupPrivilegeValue
        /// fills it.
        /// </summary>
        public struct LUID
        {
            public int LowPart;
            public int HighPart;
        }


        /// <summary>
        /// Loads a hive file as sub-key lpSubKey under the predefined key hKey. It returns a Win32
        /// error code, and 0 means success; SetLastError lets callers read the extended error.
        /// </summary>
        [DllImport("advapi32.dll" , CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int RegLoadKey(UInt32 hKey, String lpSubKey, string lpFile);

        /// <summary>
        /// Unloads the hive mounted at lpSubKey. Windows refuses while any handle into that hive is
        /// still open, and then a nonzero error code comes back.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int RegUnLoadKey(UInt32 hKey, string lpSubKey);

        /// <summary>
        /// The predefined HKEY_USERS handle value of the Win32 API, passed as the hKey argument of
        /// the two hive functions.
        /// </summary>
        public const UInt32 HKEY_USERS = 0x80000003;

        /// <summary>
        /// Fills Vars.acadList through doAutoCAD. In Repair mode the keys come from the .in file
        /// and an unreadable line ends the process. In every other mode the fixed list below is
        /// scanned.
        /// </summary>
        public void DoReg()
        {
            // HKLM parent paths, one per release. In Install mode doAutoCAD cuts each path back to
            // its parent, so a path such as "...\R22" is scanned as "..." and the duplicate check
            // there keeps the rows unique. In UnInstall mode each release key is scanned as
            // written.
            var sessions = new string[]
            {
                @"SOFTWARE\Autodesk\AutoCAD LT\R18",
                @"SOFTWARE\Autodesk\AutoCAD LT\R20",
                @"SOFTWARE\Autodesk\AutoCAD LT\R21",
                @"SOFTWARE\Autodesk\AutoCAD LT\R22",
                @"SOFTWARE\Autodesk\AutoCAD LT\R23",
                @"SOFTWARE\Autodesk\AutoCAD LT\R24",
                @"SOFTWARE\Autodesk\AutoCAD LT\R25",
                @"SOFTWARE\Autodesk\AutoCAD LT\R26",
                @"SOFTWARE\Autodesk\AutoCAD LT\R27",
                @"SOFTWARE\Autodesk\AutoCAD LT\R28",
                @"SOFTWARE\Autodesk\AutoCAD LT\R29",
            };

            // Repair mode works only on the products recorded in the .in file, not on every
            // release.
            if (Vars.IsRepairMode == InstallMode.Repair)
            {
                // Example: RepairPath "D:\Inst" with brandfilename "b" reads "D:\Inst\b.in". If
                // the file is missing, the user sees a message and the process exits with code 0.
                var fi = new FileInfo(Vars.RepairPath + "\\" + Vars.brandfilename + ".in");
                if (fi.Exists)
                {
                    using (var rd = new StreamReader(fi.FullName))
                    {
                        string line;
                        // Each line adds its product through doAutoCAD. ProductToRepair and
                        // RepairRegKey are overwritten on every pass, so after the loop they hold
                        // the values of the last line read.
                        while ((line = rd.ReadLine()) != null)
                        {
                            try
                            {
                                // Lines are '$'-separated: field 1 is the product and field 2 is
                                // the HKLM key. Example: "a$P$SOFTWARE\X\R22" gives product "P"
                                // and key "SOFTWARE\X\R22". A line with fewer than three fields,
                                // such as an empty line, throws IndexOutOfRangeException.
                                Vars.ProductToRepair = line.Trim().Split('$')[1];
                                Vars.RepairRegKey = line.Trim().Split('$')[2];
                                doAutoCAD(line.Trim().Split('$')[2]);
                            }
                            catch (Exception ex)
                            {
                                // The first failing line stops everything: the message is shown,
                                // the process exits with code 0, and later lines are never read.
                                MessageBox.Show(ex.Message, Vars.brandcaption, MessageBoxButton.OK, MessageBoxImage.Hand);
                                Environment.Exit(0);
                            }
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Some files has been modified or deleted.", Vars.brandcaption, MessageBoxButton.OK, MessageBoxImage.Hand);
                    Environment.Exit(0);
                }
            }
            else
            {
                // Install and UnInstall reach this loop; doAutoCAD itself decides whether the last
                // segment is cut off.
                foreach (var sesstion in sessions)
                {
                    doAutoCAD(sesstion);
                }
            }

            string[] thirdPartySessions = {
                                           @"SOFTWARE\drcauto\!SlingShot Max\Release 2008\APPLICATIONS\Toolkit Max",
                                           @"SOFTWARE\drcauto\!SlingShot Max\Release 2009\APPLICATIONS\Toolkit Max",
                                           @"SOFTWARE\drcauto\!SlingShot Max\Release 2010\APPLICATIONS\Toolkit Max",
                                           @"SOFTWARE\Wow6432Node\drcauto\!SlingShot Max\Release 2008\APPLICATIONS\Toolkit Max",
                                           @"SOFTWARE\Wow6432Node\drcauto\!SlingShot Max\Release 2009\APPLICATIONS\Toolkit Max",
                                           @"SOFTWARE\Wow6432Node\drcauto\!SlingShot Max\Release 2010\APPLICATIONS\Toolkit Max",
                                           @"SOFTWARE\CADSTA\CADSTA Elements\Release 2008\APPLICATIONS\CADSTA Max",
                                           @"SOFTWARE\CADSTA\CADSTA Elements\Release 2009\APPLICATIONS\CADSTA Max",
                                           @"SOFTWARE\CADSTA\CADSTA Elements\Release 2010\APPLICATIONS\CADSTA Max",
                                           @"SOFTWARE\CADSTA\CADSTA Elements\Release 2011\APPLICATIONS\CADSTA Max",
                                           @"SOFTWARE\CADSTA\CADSTA Elements\Release 2012\APPLICATIONS\CADSTA Max",
                                           @"SOFTWARE\CADSTA\CADSTA Elements\Release 2013\APPLICATIONS\CADSTA Max",
                                           @"SOFTWARE\Wow6432Node\CADSTA\CADSTA Elements\Release 2008\APPLICATIONS\CADSTA Max",
                                           @"SOFTWARE\Wow6432Node\CADSTA\CADSTA Elements\Release 2009\APPLICATIONS\CADSTA Max",
                                           @"SOFTWARE\Wow6432Node\CADSTA\CADSTA Elements\Release 2010\APPLICATIONS\CADSTA Max",
                                           @"SOFTWARE\Wow6432Node\CADSTA\CADSTA Elements\Release 2011\APPLICATIONS\CADSTA Max",
                                           @"SOFTWARE\Wow6432Node\CADSTA\CADSTA Elements\Release 2012\APPLICATIONS\CADSTA Max",
                                           @"SOFTWARE\Wow6432Node\CADSTA\CADSTA Elements\Release 2013\APPLICATIONS\CADSTA Max"
                                   

            };
        }

        /// <summary>
        /// Copies the menu file into the user's roaming folder and then runs the profile rewrite.
        /// The roaming root is read from HKCU\keyName\RoamableRootFolder and is joined with
        /// "Support\" without a separator, so it must end in a backslash. If the value is missing,
        /// the null joins as an empty string and the target becomes a relative path.
        /// </summary>
        public void doInstall(string location, string keyName)
        {
            var curUserDir = RFunct.ReadValue(Registry.CurrentUser, keyName, "RoamableRootFolder");

            string cuiName;
            if (keyName.Contains("LT"))
            {
                // Example: a key containing "LT" and "R18" gives "acadlt.cuix", and one with "R22"
                // gives "acadlt.cui". This is a substring test, so "R18" matches wherever it
                // appears in the key.
                cuiName = (keyName.Contains("R15") || keyName.Contains("R16") || keyName.Contains("R17") || keyName.Contains("R18")) ? "acadlt.cuix" : "acadlt.cui";
            }
            else
            {
                // Keys without "LT": "R18.0", "R18.1", "R18.2" or "R19.0" give "acad.cuix"; any
                // other release gives "acad.cui".
                cuiName = (keyName.Contains("R18.0") || keyName.Contains("R18.1") || keyName.Contains("R18.2") || keyName.Contains("R19.0")) ? "acad.cuix" : "acad.cui";
            }

            // The source sits under location\UserDataCache\Support. fileCopy also tries localized
            // folder variants and gives up silently if none of them exists.
            fileCopy(location + "\\UserDataCache\\Support\\" + cuiName, curUserDir + @"Support\" + cuiName);
            Class.LogBL.WriteLog("Installing ...");
            // This call runs after the file copy, so a failed copy still lets the registry paths
            // be rewritten.
            doAllprofiles(keyName);

        }

        /// <summary>
        /// Runs only the profile pass, with the same keyName as install. What differs in uninstall,
        /// such as the Pop6 menu value and the .ctb deletion, is chosen inside that pass by
        /// Vars.IsRepairMode.
        /// </summary>
        public void doUnInstall(string location, string keyName)
        {
            var curUserDir = RFunct.ReadValue(Registry.CurrentUser, keyName, "RoamableRootFolder");
            Class.LogBL.WriteLog("UnInstalling ...");
            doAllprofiles(keyName);

        }


        /// <summary>
        /// Adds rows of {name, folder, HKLM key, null} to Vars.acadList for the products found
        /// under curKey. Keys containing "zwcad" count as one product each; for every other key
        /// each sub-key is one product.
        /// </summary>
        public void doAutoCAD(string curKey)
        {
            // In Install and Repair modes a key such as "A\B\R22" is cut to "A\B" by removing
            // "\R22". Replace removes every occurrence of that text, including any earlier one in
            // the path.
            if (!curKey.ToLower().Contains("zwcad"))
            {
                if (Vars.IsRepairMode == InstallMode.Install || Vars.IsRepairMode == InstallMode.Repair)
                    curKey = curKey.Replace(@"\" + curKey.Split('\\').LastOrDefault(), string.Empty);
            }

            var subKeyList = RFunct.ReadSubKeys(Registry.LocalMachine, curKey); //acad keys, eg.r14.1 or for 64 bit = Wow6432Node key
            if (subKeyList == null) return; // return if no subkeys were found

            // A "zwcad" key is itself the product key, so it is read directly, and the sub-key
            // list only serves as a check that the key exists.
            if (curKey.ToLower().Contains("zwcad"))
            {
                var productVersion = curKey;

                var prodName = RFunct.ReadValue(Registry.LocalMachine, productVersion, "Location");
                // Only the folder name of Location is kept as the name. Example: "C:\Apps\Cad
                // 2020" gives "Cad 2020", while the path column keeps the full trimmed Location.
                if (prodName != null) prodName = new DirectoryInfo(prodName).Name;
                var progPath = RFunct.ReadValue(Registry.LocalMachine, productVersion, "Location");

                if (productVersion != null && prodName != null && progPath != null)
                {
                    // Slot [3] is left null; readers of acadList use [0] name, [1] folder and [2]
                    // key.
                    var row = new string[4];
                    row[0] = prodName;

                    if (productVersion.Contains("Wow6432Node"))
                    {
                        row[1] = progPath.Trim();
                    }
                    else
                    {
                        row[1] = progPath.Trim();
                    }

                    row[2] = productVersion;
                    Vars.acadList.Add(row);
                }
            }
            else
            {
                // Each sub-key is a candidate product; one without the values needed below is
                // skipped without a row.
                foreach (var row1 in subKeyList)
                {
                    var productVersion = curKey + @"\" + row1; // hklm version kay
                    // In Install mode every release key is cut back to the same parent, so the
                    // parent is listed once per release; a product already listed is skipped.
                    if (Vars.acadList.Cast<string[]>().Any(r => r[2] == productVersion)) continue;
                    string prodName;
                    string progPath;
                    // Keys containing "progecad" store their install folder in CurDir. It serves
                    // as the path and, reduced to its last folder name, as the product name; other
                    // keys use ProductName and Location.
                    if (!productVersion.ToLower().Contains("progecad"))
                    {
                        prodName = RFunct.ReadValue(Registry.LocalMachine, productVersion, "ProductName"); // eg. 2006/2007 etc
                        progPath = RFunct.ReadValue(Registry.LocalMachine, productVersion, "Location");
                    }
                    else
                    {
                        prodName = RFunct.ReadValue(Registry.LocalMachine, productVersion, "CurDir");
                        if (prodName != null) prodName = new DirectoryInfo(prodName).Name;
                        progPath = RFunct.ReadValue(Registry.LocalMachine, productVersion, "CurDir");
                    }
                    // productVersion is never null at this point, so in practice a row is added
                    // only when both registry values exist.
                    if (productVersion != null && prodName != null && progPath != null)
                    {
                        var row = new string[4];
                        row[0] = prodName;

                        if (productVersion.Contains("Wow6432Node"))
                        {
                            row[1] = progPath.Trim();
                        }
                        else
                        {
                            row[1] = progPath.Trim();
                        }

                        // The full HKLM path is stored, and the duplicate check above compares
                        // against it.
                        row[2] = productVersion;
                        Vars.acadList.Add(row);
                    }

                }

            }

        }

        /// <summary>
        /// Builds a row {name + release, module folder, key} for a key if its Module and Name
        /// values exist. Example: ".../Release 2009/APPLICATIONS/T" with Name "Tool" and Module
        /// "C:\M\t.dll" gives "Tool  2009" (IndexOf + 7 lands on the space after "Release", so the
        /// five chars are " 2009") and "C:\M".
        /// </summary>
        private void doThirdParty(string subKey)
        {
            var prodName = RFunct.ReadValue(Registry.LocalMachine, subKey, "Module");
            var version = RFunct.ReadValue(Registry.LocalMachine, subKey, "Name");
            if (prodName != null && version != null)
            {

                string prodNameV;
                string prodTakt;
                var row = new string[3];
                prodNameV = version + " " + subKey.Substring(subKey.IndexOf("Release") + 7, 5);

                // Drops the last path segment of Module. A Module with no backslash gives -1,
                // Remove throws ArgumentOutOfRangeException, and nothing here catches it.
                prodTakt = prodName.Remove(prodName.LastIndexOf('\\'));
                if (subKey != null && prodNameV != null && prodTakt != null)
                {
                    row[0] = prodNameV;
                    row[1] = prodTakt;
                    row[2] = subKey;
                    Vars.thirdPartyList.Add(row);
                    // The five-character release text, leading space included, is kept in
                    // thirdPartyCheck alongside the full row.
                    Vars.thirdPartyCheck.Add(subKey.Substring(subKey.IndexOf("Release") + 7, 5));
                }
            }
        }

        /// <summary>
        /// Copies with overwrite from the first existing source out of five candidates: the path as
        /// given, then en-us, en-uk, en-au and en-nz variants. Example: "D:\P\Support\a.cui"
        /// becomes "D:\P\en-us\Support\a.cui". Replace inserts the locale before every "Support" in
        /// the path. All exceptions are swallowed, and if no candidate exists nothing happens.
        /// </summary>
        private void fileCopy(string sourceFilename, string destFilename)
        {
            try
            {
                if (File.Exists(sourceFilename))
                {
                    File.Copy(sourceFilename, destFilename,true);
                }
                else if (File.Exists(sourceFilename.Replace("Support", @"en-us\Support")))
                {
                    File.Copy(sourceFilename.Replace("Support",@"en-us\Support"), destFilename, true);
                }
                else if (File.Exists(sourceFilename.Replace("Support", @"en-uk\Support")))
                {
                    File.Copy(sourceFilename.Replace("Support", @"en-uk\Support"), destFilename, true);
                }
                else if (File.Exists(sourceFilename.Replace("Support", @"en-au\Support")))
                {
                    File.Copy(sourceFilename.Replace("Support", @"en-au\Support"), destFilename, true);
                }
                else if (File.Exists(sourceFilename.Replace("Support", @"en-nz\Support")))
                {
                    File.Copy(sourceFilename.Replace("Support", @"en-nz\Support"), destFilename, true);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Has an empty body, so calling it has no effect.
        /// </summary>
        private void makelog()
        {
        }

        /// <summary>
        /// Rewrites the profiles under HKCU first and then under each sub-key of HKEY_USERS. Both
        /// passes use the path with "Wow6432Node\" removed, because profile keys are looked up
        /// under the plain path. Example: "SOFTWARE\Wow6432Node\X\R22" becomes "SOFTWARE\X\R22".
        /// </summary>
        private static void doAllprofiles(string keyName)
        {
            if (keyName.Contains("Wow6432Node"))
            {
                doAllprofilesAdmin(keyName.Replace(@"Wow6432Node\", ""));
            }
            else
            {
                doAllprofilesAdmin(keyName);
            }


            // HKEY_USERS lists only the hives that are loaded right now, such as SIDs and their
            // _Classes keys. Users whose hive is not loaded are not visited.
            var userList = Registry.Users;
            var users = userList.GetSubKeyNames();
            // With no loaded hives there is nothing to rewrite and no unload to attempt.
            if (users.Length == 0) return;
            foreach (var userkey in users)
            {
                // A missing Profiles key gives null, as with the _Classes sub-keys, and that user
                // is skipped. This list is only used when keyName has no Wow6432Node part.
                var profileList = RFunct.ReadSubKeys(Registry.Users, userkey + "\\" + keyName + @"\Profiles");
                if (!keyName.Contains("Wow6432Node"))
                {
                    if (profileList != null) doAllprofilesLocalUsers(profileList, userkey, keyName);
                }
                // This branch and the one above exclude each other, so each user is processed at
                // most once, always under the non-Wow path.
                if (keyName.Contains("Wow6432Node"))
                {
                    var profileList64 = RFunct.ReadSubKeys(Registry.Users, userkey + "\\" + keyName.Replace(@"Wow6432Node\", "") + @"\Profiles");
                    if (profileList64 != null)
                    {
                        doAllprofilesLocalUsers(profileList64, userkey, keyName.Replace(@"Wow6432Node\", ""));
                    }
                }
                // Runs for every sub-key, including hives that this code never loaded. The
                // returned error code is discarded, and Windows refuses to unload a hive that
                // still has handles open.
                RegUnLoadKey(HKEY_USERS, userkey);
            }


            
        }

        /// <summary>
        /// Does the same per-profile rewrite as doAllprofilesAdmin, but under HKEY_USERS, with
        /// every key prefixed by strUser. Here a failure on the main path value that was actually
        /// read is shown in a message box, and the template path is not split on ';' before use.
        /// </summary>
        private static void doAllprofilesLocalUsers(string[] list, string strUser, string keyName)
        {
            string rValue = null;
            string cadPath;
            string profileKeyName;
            string templatePathpath = string.Empty;
            string printerPath = string.Empty;

            // For LT keys each name/value pair in Vars.allenvlist1 is written to
            // FixedProfile\General, except in Install mode. Each entry holds the value name at [0]
            // and the data at [1].
            if (keyName.Contains("LT"))
            {
                var profileKeyName64 = strUser + "\\" + keyName + @"\FixedProfile\General";
                if (Vars.IsRepairMode != InstallMode.Install)
                {
                    var regValues = Vars.allenvlist1;
                    for (int rCounter = 0; rCounter < regValues.Count; rCounter++)
                    {
                        // The key starts with the HKEY_USERS sub-key name (strUser).
                        RFunct.WriteValue(Registry.Users, profileKeyName64, regValues[rCounter][0], regValues[rCounter][1]);
                    }
                }
                    
            }

            // Each profile keeps its own template and print style values. The product type picks
            // where they live: progecad uses Config, LT uses General with "Support", zwcad uses
            // Config with "ZWCAD", and the rest use General with "ACAD".
            foreach (var profile in list)
            {
                profileKeyName = strUser + "\\" + keyName + @"\Profiles\" + profile + @"\General";
                if (keyName.ToLower().Contains("progecad"))
                {
                    profileKeyName = strUser + "\\" + keyName + @"\Profiles\" + profile + @"\Config";
                    templatePathpath = RFunct.ReadValue(Registry.Users, profileKeyName, "TEMPLATESPATH");
                    printerPath = RFunct.ReadValue(Registry.Users, profileKeyName, "PRINTSTYLEPATH");
                    // Each of the five values is handled in its own try, so a missing one is
                    // skipped and the others are still rewritten.
                    string[] progEcadValues = {"Blocks", "Menu", "SRCHPATH", "BLOCKSPATH", "MENUPATH" };
                    foreach (var vl in progEcadValues)
                    {
                        cadPath = vl;
                        
                        try
                        {
                            rValue = RFunct.ReadValue(Registry.Users, profileKeyName, cadPath);
                            // Unlike the other branches, entries here are not rewritten to
                            // %USERPROFILE%; they are only filtered and prefixed.
                            var curCadPath = rValue.Split(new[] {';'}, StringSplitOptions.RemoveEmptyEntries);
                            var curDataPath = "";
                            foreach (var cp in curCadPath)
                            {
                                // Entries containing the brand caption, compared without case, are
                                // dropped, so running again replaces the old add-on entry instead
                                // of adding a second one.
                                if (!cp.ToUpper().Contains(Vars.brandcaption.ToUpper()))
                                {
                                    curDataPath = curDataPath + ";" + cp;
                                }
                            }
                            // Example: with caption "Brand", value "C:\A;D:\Brand\L" and
                            // IxdeRopath "E:\R", this gives "E:\R;C:\A".
                            curDataPath = Vars.IxdeRopath + curDataPath;
                            if (curDataPath.StartsWith(";")) curDataPath = curDataPath.Substring(1);

                            RFunct.WriteValue(Registry.Users, profileKeyName, cadPath,
                                curDataPath);
                            Class.LogBL.WriteLog("doAllprofilesLocalUsers writing registry " + Registry.Users + " " + profileKeyName + " " + cadPath + " " + curDataPath);
                            
                        }
                        catch
                        {
                        }
                    }
                }
                else
                {
                    // This read from General is replaced in the zwcad branch, which reads its
                    // template and print style from Config.
                    templatePathpath = RFunct.ReadValue(Registry.Users, profileKeyName, "TemplatePath");
                    if (keyName.Contains("LT"))
                    {
                        cadPath = "Support";
                        var pMenuKey = strUser + "\\" + keyName + @"\Profiles\" + profile + @"\Menus";
                        const string pMenu = "Pop6";
                        // The Pop6 menu slot is set to "ACADLT pop6" only in UnInstall mode;
                        // install and repair leave the Menus key as it is.
                        if (Vars.IsRepairMode == InstallMode.UnInstall) RFunct.WriteValue(Registry.Users, pMenuKey, pMenu, "ACADLT pop6");
                        printerPath = RFunct.ReadValue(Registry.Users, profileKeyName, "PrinterStyleSheetDir");
                    }
                    else
                    {
                        // Only keys containing "zwcad" use the ZWCAD value name; every other
                        // non-LT key uses ACAD.
                        if (keyName.ToLower().Contains("zwcad")) cadPath = "ZWCAD";
                        else cadPath = "ACAD";
                        if (keyName.ToLower().Contains("zwcad"))
                        {
                            profileKeyName = strUser + "\\" + keyName + @"\Profiles\" + profile + @"\Config";
                            cadPath = "ZWCAD";
                            templatePathpath = RFunct.ReadValue(Registry.Users, profileKeyName, "Template");
                            printerPath = RFunct.ReadValue(Registry.Users, profileKeyName, "PLSTYDIR");
                        }
                        else
                        {
                            cadPath = "ACAD";
                            templatePathpath = RFunct.ReadValue(Registry.Users, profileKeyName, "TemplatePath");
                            printerPath = RFunct.ReadValue(Registry.Users, profileKeyName, "PrinterStyleSheetDir");
                        }
                        
                    }

                    try
                    {
                        // If the value is missing, ReadValue gives null and Split throws. The value
                        // is then skipped silently, as doAllprofilesAdmin does; any other
                        // error is shown to the user.
                        rValue = RFunct.ReadValue(Registry.Users, profileKeyName, cadPath);
                        var curCadPath = rValue.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        var curDataPath = "";
                        var curPath = "";
                        // The order of the entries that are kept is preserved, and the add-on
                        // folder is put in front afterwards.
                        foreach (var cp in curCadPath)
                        {
                            curPath = cp;
                            // The match ignores case and needs "\appdata\", the text IndexOf looks for.
                            // An entry like "C:\Users\x\AppData\..." is rewritten too.
                            if (curPath.ToLower().Contains(@"\appdata\"))
                            {
                                curPath = "%USERPROFILE%" + curPath.Substring(curPath.ToLower().IndexOf(@"\appdata\"));
                            }
                            
                            if (!curPath.ToUpper().Contains(Vars.brandcaption.ToUpper()))
                            {
                                curDataPath = curDataPath + ";" + curPath;
                            }
                        }
                        // The add-on folder is always put first. Example: IxdeRopath "D:\DB"
                        // with kept entries ";A;B" gives "D:\DB;A;B". When IxdeRopath is empty
                        // the leading ';' is stripped by the next line.
                        curDataPath = Vars.IxdeRopath + curDataPath;
                        if (curDataPath.StartsWith(";")) curDataPath = curDataPath.Substring(1);

                        RFunct.WriteValue(Registry.Users, profileKeyName, cadPath, curDataPath);
                        Class.LogBL.WriteLog("doAllprofilesLocalUsers writing registry " + Registry.Users + " " + profileKeyName + " " + cadPath + " " + curDataPath);
                    }
                    catch (Exception ex)
                    {
                        // A null value is the expected skip case; only errors on a value that was
                        // actually read reach the user.
                        if (rValue != null)
                            MessageBox.Show(ex.Message + " " + ex.StackTrace, Vars.brandcaption);
                    }

                    // Lowercased substring checks: "r19.1" and any key containing "r20" through
                    // "r29" also get TRUSTEDPATHS updated in the profile's Variables key.
                    if (
                        keyName.ToLower().Contains("r19.1")
                        || keyName.ToLower().Contains("r20")
                        || keyName.ToLower().Contains("r21")
                        || keyName.ToLower().Contains("r22")
                        || keyName.ToLower().Contains("r23")
                        || keyName.ToLower().Contains("r24")
                        || keyName.ToLower().Contains("r25")
                        || keyName.ToLower().Contains("r26")
                        || keyName.ToLower().Contains("r27")
                        || keyName.ToLower().Contains("r28")
                        || keyName.ToLower().Contains("r29")
                        )  
                    {
                        profileKeyName = strUser + "\\" + keyName + @"\Profiles\" + profile + @"\Variables";
                        try
                        {
                            rValue = RFunct.ReadValue(Registry.Users, profileKeyName, "TRUSTEDPATHS");
                            // A missing TRUSTEDPATHS value is created holding only the add-on
                            // folder.
                            if (rValue == null)
                            {
                                RFunct.WriteValue(Registry.Users, profileKeyName, "TRUSTEDPATHS", Vars.IxdeRopath);
                            }
                            else
                            {
                                // Gets the same %USERPROFILE% rewrite, brand filter and prefix as
                                // the search path above. Example: "C:\T;D:\Brand" becomes
                                // IxdeRopath + ";C:\T".
                                var curCadPath = rValue.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                                var curDataPath = "";
                                var curPath = "";
                                foreach (var cp in curCadPath)
                                {
                                    curPath = cp;
                                    if (curPath.ToLower().Contains(@"\appdata\"))
                                    {
                                        curPath = "%USERPROFILE%" + curPath.Substring(curPath.ToLower().IndexOf(@"\appdata\"));
                                    }

                                    if (!curPath.ToUpper().Contains(Vars.brandcaption.ToUpper()))
                                    {
                                        curDataPath = curDataPath + ";" + curPath;
                                    }
                                }
                                curDataPath = Vars.IxdeRopath + curDataPath;
                                if (curDataPath.StartsWith(";")) curDataPath = curDataPath.Substring(1);
                                RFunct.WriteValue(Registry.Users, profileKeyName, "TRUSTEDPATHS", curDataPath);
                                Class.LogBL.WriteLog("doAllprofilesLocalUsers writing registry TRUSTEDPATHS" + Registry.Users + " " + profileKeyName + " " + cadPath + " " + curDataPath);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Unlike the search path step, every failure here is shown, including
                            // one from a failed write.
                            MessageBox.Show(ex.Message + " " + ex.StackTrace, Vars.brandcaption);
                        }
                    }
                }



                // The template copy runs in Repair and UnInstall modes. A null template path also
                // passes this check; Split then throws, and the empty catch below skips the copy.
                if (templatePathpath != string.Empty && Vars.IsRepairMode != InstallMode.Install)
                {
                    try
                    {
                        // Win32_ComputerSystem.UserName is the interactive console user as
                        // "DOMAIN\name". When nobody is logged on it is null, the cast or Split
                        // fails, and the catch skips the copy.
                        var query = new ObjectQuery("SELECT UserName FROM Win32_ComputerSystem");
                        var searcher = new ManagementObjectSearcher(query);
                        var results = searcher.Get();
                        var uName = (string) results.Cast<ManagementBaseObject>().First()["UserName"];

                        var changeDir = templatePathpath.Split(':')[0] + @":\users\" + uName.Split('\\')[1];
                        templatePathpath = templatePathpath.ToLower().Replace(
                            templatePathpath.Split(':')[0].ToLower() + @":\users\" +
                            System.Environment.UserName.ToLower(), changeDir.ToLower());
                        // Each of the three templates is copied only if its source exists in
                        // IxdeRopath. The target folder is created as needed, and an existing file
                        // is overwritten.
                        var sfile = new FileInfo(Vars.IxdeRopath + "\\IxdeRo.dwt");
                        var dfile = new FileInfo(templatePathpath + "\\IxdeRo.dwt");
                        if (sfile.Exists)
                        {
                            if (!dfile.Directory.Exists)
                            {
                                dfile.Directory.Create();
                            }

                            sfile.CopyTo(dfile.FullName, true);
                        }

                        sfile = new FileInfo(Vars.IxdeRopath + "\\IxdeRoBRAND.dwt");
                        dfile = new FileInfo(templatePathpath + "\\IxdeRoBRAND.dwt");
                        // Same copy pattern as for IxdeRo.dwt, so an existing template of this
                        // name is overwritten whenever the source file is present.
                        if (sfile.Exists)
                        {
                            if (!dfile.Directory.Exists)
                            {
                                dfile.Directory.Create();
                            }

                            sfile.CopyTo(dfile.FullName, true);
                        }

                        // The last template follows the same pattern; any failure stops the
                        // remaining copies for this profile.
                        sfile = new FileInfo(Vars.IxdeRopath + "\\IxdeRo_SB20-2.dwt");
                        dfile = new FileInfo(templatePathpath + "\\IxdeRo_SB20-2.dwt");
                        if (sfile.Exists)
                        {
                            if (!dfile.Directory.Exists)
                            {
                                dfile.Directory.Create();
                            }

                            sfile.CopyTo(dfile.FullName, true);
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                }

                // Repair collects the print style folder; UnInstall deletes SB20-2.ctb there.
                if (printerPath != null && printerPath != string.Empty && Vars.IsRepairMode == InstallMode.Repair)
                {
                    try
                    {
                        Class.LogBL.WriteLog(printerPath);
                        var defCtbPathes = printerPath.Split(';');
                        if (defCtbPathes.Length > 0)
                        {
                            // Only the first folder of a ';'-separated list is used. Example:
                            // "D:\S;E:\T" gives "D:\S\SB20-2.ctb".
                            var defCtbPath = defCtbPathes[0];

                            var defCtbFile = new FileInfo(defCtbPath + "\\SB20-2.ctb");
                            // In Repair mode only the folder is created; the .ctb path is added to
                            // Vars.PrintStyleFolder, so the file itself is not written here.
                            if (defCtbFile.Directory != null && defCtbFile.Directory.Exists == false)
                            {
                                defCtbFile.Directory.Create();
                            }
                            try
                            {
                                // The list is created on first use and never cleared here. The
                                // same path can be added once per profile and once per user.
                                if(Vars.PrintStyleFolder==null)Vars.PrintStyleFolder=new List<string>();
                                Vars.PrintStyleFolder.Add(defCtbFile.FullName);

                            }
                            catch (Exception)
                            {

                            }
                        }
                    }
                    catch (Exception ex)
                    {
                    }

                }
                else if (printerPath != null && printerPath != string.Empty && Vars.IsRepairMode == InstallMode.UnInstall)
                {
                    try
                    {
                        Class.LogBL.WriteLog(printerPath);
                        var defCtbPathes = printerPath.Split(';');
                        if (defCtbPathes.Length > 0)
                        {
                            var defCtbPath = defCtbPathes[0];

                            var defCtbFile = new FileInfo(defCtbPath + "\\SB20-2.ctb");
                            // Only the file in the first listed folder is deleted; copies in other
                            // folders are left.
                            if (defCtbFile.Exists)
                            {
                                File.Delete(defCtbFile.FullName);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                    }

                }
            }


        }
        //read for HKEY_CURRENT_USER
        private static void doAllprofilesAdmin(string keyName)
        {
            // Rewrites the profile path values under HKEY_CURRENT_USER with keys relative to it.
            // All errors on the main path value and on TRUSTEDPATHS are silent here, and the
            // template path is cut to its first ';' entry before the user-folder swap.
            var profileList = RFunct.ReadSubKeys(Registry.CurrentUser, keyName + @"\Profiles");
            if (profileList == null) return; // return if no subkeys were found

            string rValue;
            string cadPath;
            string profileKeyName;
            string templatePathpath = string.Empty;
            string printerPath = string.Empty;
            // For LT keys the pairs in Vars.allenvlist1 are written to FixedProfile\General in
            // every mode but Install, with value name at [0] and data at [1].
            if (keyName.Contains("LT"))
            {
                var profileKeyName64 = keyName + @"\FixedProfile\General";
                    if (Vars.IsRepairMode != InstallMode.Install)
                {
                    var regValues = Vars.allenvlist1;
                    for (int rCounter = 0; rCounter < regValues.Count; rCounter++)
                    {
                        RFunct.WriteValue(Registry.CurrentUser, profileKeyName64, regValues[rCounter][0], regValues[rCounter][1]);
                    }
                }
                }
                    
            // Each profile is processed on its own; the template and print style values are
            // re-read per profile before use.
            foreach (var profile in profileList)
            {
                profileKeyName = keyName + @"\Profiles\" + profile + @"\General";
                // progecad profiles keep their path lists in Config under five value names,
                // handled one at a time.
                if (keyName.ToLower().Contains("progecad"))
                {
                    profileKeyName = keyName + @"\Profiles\" + profile + @"\Config";
                    templatePathpath = RFunct.ReadValue(Registry.CurrentUser, profileKeyName, "TEMPLATESPATH");
                    printerPath = RFunct.ReadValue(Registry.CurrentUser, profileKeyName, "PRINTSTYLEPATH");
                    string[] progEcadValues = { "Blocks", "Menu", "SRCHPATH", "BLOCKSPATH", "MENUPATH" };
                    foreach (var vl in progEcadValues)
                    {
                        cadPath = vl;

                        try
                        {
                            rValue = RFunct.ReadValue(Registry.CurrentUser, profileKeyName, cadPath);
                            // A missing value gives null, Split throws, and only this value is
                            // skipped.
                            var curCadPath = rValue.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                            var curDataPath = "";
                            foreach (var cp in curCadPath)
                            {
                                // Same brand filter as in the HKEY_USERS pass; the add-on folder
                                // is prefixed below and any leading ';' is removed.
                                if (!cp.ToUpper().Contains(Vars.brandcaption.ToUpper()))
                                {
                                    curDataPath = curDataPath + ";" + cp;
                                }
                            }
                            curDataPath = Vars.IxdeRopath + curDataPath;
                            if (curDataPath.StartsWith(";")) curDataPath = curDataPath.Substring(1);

                            RFunct.WriteValue(Registry.CurrentUser, profileKeyName, cadPath,
                                curDataPath);
                            Class.LogBL.WriteLog("doAllprofilesAdmin writing registry " + Registry.CurrentUser + " " + profileKeyName + " " + cadPath + " " + curDataPath);
                        }
                        catch
                        {
                        }
                    }
                }
                else
                {
                    // Read from General first; the zwcad branch replaces both values with its
                    // Config values.
                    templatePathpath = RFunct.ReadValue(Registry.CurrentUser, profileKeyName, "TemplatePath");
                    printerPath = RFunct.ReadValue(Registry.CurrentUser, profileKeyName, "PrinterStyleSheetDir");
                    if (keyName.Contains("LT"))
                    {
                        cadPath = "Support";
                        var pMenuKey = keyName + @"\Profiles\" + profile + @"\Menus";
                        const string pMenu = "Pop6";
                        // Only UnInstall writes the Pop6 value "ACADLT pop6" under the profile's
                        // Menus key.
                        if (Vars.IsRepairMode == InstallMode.UnInstall) RFunct.WriteValue(Registry.CurrentUser, pMenuKey, pMenu, "ACADLT pop6");
                        printerPath = RFunct.ReadValue(Registry.CurrentUser, profileKeyName, "PrinterStyleSheetDir");
                    }
                    else
                    {
                        if (keyName.ToLower().Contains("zwcad")) cadPath = "ZWCAD";
                        else cadPath = "ACAD";
                        if (keyName.ToLower().Contains("zwcad"))
                        {
                            profileKeyName = keyName + @"\Profiles\" + profile + @"\Config";
                            cadPath = "ZWCAD";
                            templatePathpath = RFunct.ReadValue(Registry.CurrentUser, profileKeyName, "Template");
                            printerPath = RFunct.ReadValue(Registry.CurrentUser, profileKeyName, "PLSTYDIR");
                        }
                        else
                        {
                            cadPath = "ACAD";
                            templatePathpath = RFunct.ReadValue(Registry.CurrentUser, profileKeyName, "TemplatePath");
                            printerPath = RFunct.ReadValue(Registry.CurrentUser, profileKeyName, "PrinterStyleSheetDir");
                        }
                    }

                    try
                    {
                        // A missing value here is skipped without a message, unlike in the
                        // HKEY_USERS pass.
                        rValue = RFunct.ReadValue(Registry.CurrentUser, profileKeyName, cadPath);
                        var curCadPath = rValue.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        var curDataPath = "";
                        var curPath = "";
                        foreach (var cp in curCadPath)
                        {
                            curPath = cp;
                            if (curPath.ToLower().Contains(@"\appdata\"))
                            {
                                curPath = "%USERPROFILE%" + curPath.Substring(curPath.ToLower().IndexOf(@"\appdata\"));
                            }
                            if (!curPath.ToUpper().Contains(Vars.brandcaption.ToUpper()))
                            {
                                curDataPath = curDataPath + ";" + curPath;
                            }
                        }
                        // Example: IxdeRopath "E:\R" with kept entries ";A;B" gives "E:\R;A;B"; an
                        // empty IxdeRopath gives ";A;B", which the next line cuts to "A;B".
                        curDataPath = Vars.IxdeRopath + curDataPath;
                        if (curDataPath.StartsWith(";")) curDataPath = curDataPath.Substring(1);

                        RFunct.WriteValue(Registry.CurrentUser, profileKeyName, cadPath, curDataPath);
                        Class.LogBL.WriteLog("doAllprofilesAdmin writing registry " + Registry.CurrentUser + " " + profileKeyName + " " + cadPath + " " + curDataPath);
                    }
                    catch
                    {
                    }


                    // The same release test as in the HKEY_USERS pass: "r19.1" and keys containing
                    // "r20" through "r29" also get TRUSTEDPATHS.
                    if (
                        keyName.ToLower().Contains("r19.1")
                        || keyName.ToLower().Contains("r20")
                        || keyName.ToLower().Contains("r21")
                        || keyName.ToLower().Contains("r22")
                        || keyName.ToLower().Contains("r23")
                        || keyName.ToLower().Contains("r24")
                        || keyName.ToLower().Contains("r25")
                        || keyName.ToLower().Contains("r26")
                        || keyName.ToLower().Contains("r27")
                        || keyName.ToLower().Contains("r28")
                        || keyName.ToLower().Contains("r29")
                        )  
                    {
                        profileKeyName = keyName + @"\Profiles\" + profile + @"\Variables";
                        try
                        {
                            rValue = RFunct.ReadValue(Registry.CurrentUser, profileKeyName, "TRUSTEDPATHS");
                            // A missing TRUSTEDPATHS value is created holding only the add-on
                            // folder.
                            if (rValue == null)
                            {
                                RFunct.WriteValue(Registry.CurrentUser, profileKeyName, "TRUSTEDPATHS", Vars.IxdeRopath);
                            }
                            else
                            {
                                // Same rewrite as the search path: %USERPROFILE% for AppData
                                // entries, brand entries dropped, add-on folder put first.
                                var curCadPath = rValue.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                                var curDataPath = "";
                                var curPath = "";
                                foreach (var cp in curCadPath)
                                {
                                    curPath = cp;
                                    if (curPath.ToLower().Contains(@"\appdata\"))
                                    {
                                        curPath = "%USERPROFILE%" + curPath.Substring(curPath.ToLower().IndexOf(@"\appdata\"));
                                    }

                                    if (!curPath.ToUpper().Contains(Vars.brandcaption.ToUpper()))
                                    {
                                        curDataPath = curDataPath + ";" + curPath;
                                    }
                                }
                                curDataPath = Vars.IxdeRopath + curDataPath;
                                if (curDataPath.StartsWith(";")) curDataPath = curDataPath.Substring(1);
                                RFunct.WriteValue(Registry.CurrentUser, profileKeyName, "TRUSTEDPATHS", curDataPath);
                                Class.LogBL.WriteLog("doAllprofilesAdmin writing registry TRUSTEDPATHS" + Registry.CurrentUser + " " + profileKeyName + " " + cadPath + " " + curDataPath);
                            }
                        }
                        catch 
                        {
                        }
                    }
                }

                // Outside Install mode the templates are copied into this profile's template
                // folder; a null path throws on Split and is skipped by the catch.
                if (templatePathpath != string.Empty && Vars.IsRepairMode != InstallMode.Install)
                {
                    try
                    {
                        var tempDir = templatePathpath.Split(new[] { ';' });
                        if (tempDir.Length > 0)
                        {
                            // Only the first of several ';'-separated template folders receives
                            // the files. Example: "C:\T1;C:\T2" gives "C:\T1".
                            templatePathpath = tempDir[0];
                            var query = new ObjectQuery("SELECT UserName FROM Win32_ComputerSystem");
                            var searcher = new ManagementObjectSearcher(query);
                            var results = searcher.Get();
                            var uName = (string)results.Cast<ManagementBaseObject>().First()["UserName"];

                            var changeDir = templatePathpath.Split(':')[0] + @":\users\" + uName.Split('\\')[1];
                            templatePathpath = templatePathpath.ToLower().Replace(
                                templatePathpath.Split(':')[0].ToLower() + @":\users\" +
                                System.Environment.UserName.ToLower(), changeDir.ToLower());
                            // Each template is copied only if its source exists. Missing target
                            // folders are created, and existing files are overwritten.
                            var sfile = new FileInfo(Vars.IxdeRopath + "\\IxdeRo.dwt");
                            var dfile = new FileInfo(templatePathpath + "\\IxdeRo.dwt");
                            if (sfile.Exists)
                            {
                                if (!dfile.Directory.Exists)
                                {
                                    dfile.Directory.Create();
                                }

                                sfile.CopyTo(dfile.FullName, true);
                            }

                            sfile = new FileInfo(Vars.IxdeRopath + "\\IxdeRoBRAND.dwt");
                            dfile = new FileInfo(templatePathpath + "\\IxdeRoBRAND.dwt");
                            if (sfile.Exists)
                            {
                                if (!dfile.Directory.Exists)
                                {
                                    dfile.Directory.Create();
                                }

                                sfile.CopyTo(dfile.FullName, true);
                            }

                            sfile = new FileInfo(Vars.IxdeRopath + "\\IxdeRo_SB20-2.dwt");
                            dfile = new FileInfo(templatePathpath + "\\IxdeRo_SB20-2.dwt");
                            if (sfile.Exists)
                            {
                                if (!dfile.Directory.Exists)
                                {
                                    dfile.Directory.Create();
                                }

                                sfile.CopyTo(dfile.FullName, true);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                }

                // Repair mode records the .ctb path in Vars.PrintStyleFolder and creates its
                // folder; UnInstall mode deletes that file.
                if (printerPath != null && printerPath != string.Empty && Vars.IsRepairMode == InstallMode.Repair)
                {
                    try
                    {
                        Class.LogBL.WriteLog(printerPath);
                        var defCtbPathes = printerPath.Split(';');
                        if (defCtbPathes.Length > 0)
                        {
                            // Only the first ';'-separated entry is used. Example: "D:\S;E:\T"
                            // gives "D:\S\SB20-2.ctb".
                            var defCtbPath = defCtbPathes[0];

                            var defCtbFile = new FileInfo(defCtbPath + @"\SB20-2.ctb");
                            if (defCtbFile.Directory != null && defCtbFile.Directory.Exists == false)
                            {
                                defCtbFile.Directory.Create();
                            }
                            try
                            {
                                // The list is created lazily and can collect the same path more
                                // than once across profiles and passes.
                                if (Vars.PrintStyleFolder == null) Vars.PrintStyleFolder = new List<string>();
                                Vars.PrintStyleFolder.Add(defCtbFile.FullName);

                            }
                            catch (Exception)
                            {

                            }
                        }
                    }
                    catch (Exception ex)
                    {
                    }

                }
                else if (printerPath != null && printerPath != string.Empty && Vars.IsRepairMode == InstallMode.UnInstall)
                {
                    try
                    {
                        Class.LogBL.WriteLog(printerPath);
                        var defCtbPathes = printerPath.Split(';');
                        if (defCtbPathes.Length > 0)
                        {
                            var defCtbPath = defCtbPathes[0];

                            // Deletes the file in the first listed folder only if it exists; any
                            // error is swallowed.
                            var defCtbFile = new FileInfo(defCtbPath + "\\SB20-2.ctb");
                            if (defCtbFile.Exists)
                            {
                                File.Delete(defCtbFile.FullName);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                    }

                }
            }
        }
    }

}
