/*
 * Shared state of the setup: the product's names and versions, the paths and lists the wizard
 * pages, the copiers, Regfun and the maintenance window hand on to each other, and the flags App
 * sets. One class for the whole program (App, the pages and TelmeNix all read this one), so a
 * value set in one place is the one read in another. The .in, .sys and LT.config files are named
 * by vvsfilename, eldirektfilename and brandfilename alike, so those three hold the same name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Principal;

namespace TelvaRix
{
    public static class Vars
    {
        public const string vvsfilename = DordeZa.GblVal.eldirektfilename;
        public const string eldirektfilename = vvsfilename;
        public const string brandfilename = vvsfilename;
        public const string setupname = "TelvaRix";
        public const string vvscaption = "IxdeRo EL LT";
        public const string brandcaption = vvscaption;
        public const string vvscaptionVersion = vvscaption + " Ver4";
        public static readonly string[] brandcaptionPrevious = { vvscaption, vvscaption + " Ver2", vvscaption + " Ver3" };
        public const string SetupVersion = "4.24.03";
        public const string DisplayVersion = SetupVersion;
        /// <summary>Uninstall key name of this version; the earlier ones oldest first.</summary>
        public const string vvsdirektWithoutVersion = vvscaption;
        public const string vvsdirektVersion = vvsdirektWithoutVersion + " " + SetupVersion;
        public static readonly string[] vvsdirektVersionPrevious = { "IxdeRo EL LT Ver 1.0.0",
            "IxdeRo EL LT 2.18.01", "IxdeRo EL LT 2.18.02", "IxdeRo EL LT 2.18.05", "IxdeRo EL LT 2.19.01", "IxdeRo EL LT 2.19.02",
            "IxdeRo EL LT 2.19.03", "IxdeRo EL LT 2.20.01", "IxdeRo EL LT 2.20.02", "IxdeRo EL LT 2.20.03", "IxdeRo EL LT 2.21.01",
            "IxdeRo EL LT 2.21.02", "IxdeRo EL LT 3.22.01", "IxdeRo EL LT 3.22.02", "IxdeRo EL LT 3.22.12", "IxdeRo EL LT 4.23.01",
            "IxdeRo EL LT 4.23.02" };
        /// <summary>The same settings key the licence classes use; its parent holds one key per version.</summary>
        public const string HKEY_CURRENT_USER_SETTINGS = DordeZa.GblVal.HKEY_CURRENT_USER_SETTINGS;
        public const string HKEY_CURRENT_USER_SETTINGS_BASE = @"Software\IxdeRoELLT\Settings";
        /// <summary>CompileDate of the IxdeRoELUI.exe.config this setup carries.</summary>
        public const string ConfigCompileDate = "2024-03-01";
        public static readonly string ProgramData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        /// <summary>Root of the system drive, e.g. C:\.</summary>
        public static readonly string Windows = Environment.GetEnvironmentVariable("SystemDrive") + "\\";
        public static readonly bool Is64BitOperatingSystem = Environment.Is64BitOperatingSystem;

        public static string IxdeRopath = "";
        public static string RepairPath, RepairRegKey, ProductToRepair, installedpath, sysfilename;
        public static string InstalledProductName, InstalledCurrentCADProductPath, UnInstalledIxdeRoPath;
        public static string AlreadyRegistered, RegisteredProductName, CopiedFrom, new_setup_download_link, SetupVersionFoundinWebserver;
        public static string InstallDate, UseDate, DisplayVersion2xy, DaysLeft2xy, DaysLeftInfoText;
        public static string SerialKey1xy, SerialKey2xy, SerialKey4xy, SerialKeyApplication3xy;
        public static bool isElevated, showlicterms, CanInstall, CheckUserRightsIsCompleted, UnInstallResult, IsManualExport;
        public static bool IsInstalledVersionis1xy, IsInstalledVersionis2xy, IsInstalledVersionis3xy, DaysLeftInfoVisible, cutepdfistalled;
        public static InstallMode IsRepairMode;
        /// <summary>Rows of string[4] { product name, CAD folder, registry key, null } from Regfun.doAutoCAD.</summary>
        public static ArrayList acadList = new ArrayList();
        /// <summary>Indexes into acadList of the products chosen in UI_AcadList.</summary>
        public static ArrayList checkedIndex = new ArrayList();
        public static ArrayList thirdPartyList = new ArrayList(), thirdPartyCheck = new ArrayList();
        public static List<string> PrintStyleFolder = new List<string>();
        public static List<string[]> allenvlist1 = new List<string[]>();

        // The two WPF objects are kept as object, so code that touches no WPF type can use Vars
        // where PresentationFramework is absent.
        static object _progressbar, _cleanupwpf;
        public static System.Windows.Controls.ProgressBar progressbar { get { return (System.Windows.Controls.ProgressBar)_progressbar; } set { _progressbar = value; } }
        public static CleanupWPF cleanupwpf { get { return (CleanupWPF)_cleanupwpf; } set { _cleanupwpf = value; } }

        /// <summary>Same cipher as the licence classes, which parse what the setup writes.</summary>
        public static string Encrypt(string s) { return DordeZa.GblVal.Encrypt(s); }
        public static string Dycrypt(string s) { return DordeZa.GblVal.Dycrypt(s); }

        public static string GetUserAppDataPath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        }

        /// <summary>
        /// SID of the user who started the setup: App writes that user's name to UserName.txt
        /// before it elevates, since the elevated process may run as another account.
        /// </summary>
        public static string getSID()
        {
            try
            {
                string user = File.ReadAllText(ProgramData + @"\IxdeRo\IxdeRo EL LT Ver4\UserName.txt").Trim();
                return new NTAccount(user).Translate(typeof(SecurityIdentifier)).Value;
            }
            catch (Exception)
            {
                return WindowsIdentity.GetCurrent().User.Value;
            }
        }
    }
}
