using System.IO;
using System.Reflection;
using Microsoft.Win32;
using Xunit;

namespace TelvaRix.Tests
{
    /// <summary>Slips mended in place, each on the job's own path.</summary>
    [Collection("registry")]
    public class SlipTests
    {
        const string Wow = @"Software\wow6432node\microsoft\windows\currentversion\uninstall";

        // DoWork picks the uninstall GUID by version: 2.18-2.21 have their own, which the
        // closing else of the 3.22/4.23 chain must not overwrite.
        [Fact]
        public void CleanupRemovesTheUninstallGuidOfA2xVersion()
        {
            const string v2 = "{13862D39-4E62-4FEF-8B6A-CA0F5A15161B}", other = "{BE97B0EB-C301-4563-BAF6-F1974BB95E32}";
            RFunct.WriteValue(Registry.LocalMachine, Wow + "\\" + v2, "DisplayName", "x");
            RFunct.WriteValue(Registry.LocalMachine, Wow + "\\" + other, "DisplayName", "x");
            RFunct.WriteValue(Registry.CurrentUser, @"Software\IxdeRoELLT\Settings", "Registered", "false");
            RFunct.WriteValue(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\IxdeRo EL LT 2.19.01", "UnstLogPath", "x");
            var cleanup = new TelmeNix.frmMain();
            cleanup.Form1_Load(null, null);
            TelmeNix.GblVal.filename = Vars.vvsfilename + "LT";
            TelmeNix.GblVal.selectedVersion = "IxdeRo EL LT 2.19.01";
            TelmeNix.GblVal.RegistryKey = null;

            typeof(TelmeNix.frmMain).GetMethod("DoWork", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(cleanup, null);

            Assert.Null(Registry.LocalMachine.OpenSubKey(Wow + "\\" + v2));
            Assert.NotNull(Registry.LocalMachine.OpenSubKey(Wow + "\\" + other));
            RFunct.DeleteSubKeyTree(Registry.LocalMachine, Wow, other);
        }

        // The uninstall's profile pass deletes SB20-2.ctb from the profile's print style folder;
        // the repair branch before it must not take the uninstall too.
        [Fact]
        public void UninstallProfilePassDeletesTheCtb()
        {
            string key = @"Software\SlipsCAD LT\R18";
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            File.WriteAllText(dir + "\\SB20-2.ctb", "");
            RFunct.WriteValue(Registry.CurrentUser, key + @"\Profiles\p\General", "PrinterStyleSheetDir", dir);
            Vars.IsRepairMode = InstallMode.UnInstall;

            typeof(Regfun).GetMethod("doAllprofilesAdmin", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { key });

            Assert.False(File.Exists(dir + "\\SB20-2.ctb"));
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\SlipsCAD LT");
            Directory.Delete(dir, true);
        }

        // The install's profile pass puts a per-user path relative to the profile whatever its case, and an entry
        // that only ends in appdata does not stop the rewrite of the whole value.
        [Fact]
        public void InstallProfilePassRewritesAppDataPaths()
        {
            string key = @"Software\SlipsCAD\R18";
            RFunct.WriteValue(Registry.CurrentUser, key + @"\Profiles\p\General", "ACAD", @"C:\Users\x\AppData\Roaming\s;C:\x\appdata");
            Vars.IsRepairMode = InstallMode.Install;
            Vars.IxdeRopath = @"D:\DB";

            typeof(Regfun).GetMethod("doAllprofilesAdmin", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { key });

            Assert.Equal(@"D:\DB;%USERPROFILE%\AppData\Roaming\s;C:\x\appdata", RFunct.ReadValue(Registry.CurrentUser, key + @"\Profiles\p\General", "ACAD"));
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\SlipsCAD");
        }
    }
}
