using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Microsoft.Win32;
using TelvaRix;
using Xunit;

namespace TelvaRix.Tests
{
    /// <summary>
    /// The non-WPF rules under the maintenance window's jobs, on the registry MONO_REGISTRY_PATH
    /// holds and on temp folders. Paths are built with "\\" as the code builds them, so the files
    /// are found with or without MONO_IOMAP.
    /// </summary>
    [Collection("registry")]
    public class MaintTests
    {
        const string Uninstall = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";

        /// <summary>An install as CopyfileLT leaves it: log, .in line and the UI config.</summary>
        static string Install()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            File.WriteAllText(dir + "\\uninst.isu", "");
            File.WriteAllText(dir + "\\IxdeRoEL.in", dir + "$AutoCAD LT 2020$SOFTWARE\\Autodesk\\AutoCAD LT\\R24\n");
            File.WriteAllText(dir + "\\IxdeRoELUI.exe", "");
            File.WriteAllText(dir + "\\IxdeRoELUI.exe.config", "<configuration><appSettings><add key=\"CompileDate\" value=\"2024-03-01\"/>" +
                "<add key=\"Version\" value=\"4.24.03\"/></appSettings></configuration>");
            RFunct.WriteValue(Registry.LocalMachine, Uninstall + "\\" + Vars.vvsdirektVersion, "UnstLogPath", dir + "\\uninst.isu");
            return dir;
        }

        [Theory]
        [InlineData("2024-03-01", 10, "NoUpdate")]
        [InlineData("2024-06-01", 10, "NewVersionAvailable")]
        [InlineData("2024-06-01", 500, "ProductExpired")]
        [InlineData(null, 10, "ConnectionError")]
        public void UpdateDecisionOnServedManifest(string date, int registeredDaysAgo, string expected)
        {
            string dir = Install();
            string manifest = Path.Combine(dir, "IxdeRoELLT.manifest");
            if (date != null)
                File.WriteAllText(manifest, "<manifest><date>" + date + "</date><setup_date>2024-03-01</setup_date><setup_download_link>" +
                    "http://127.0.0.1/setup</setup_download_link><acad_version>4.24.03</acad_version></manifest>");
            var settings = typeof(UpdaterBL).Assembly.GetType("TelvaRix.Properties.Settings").GetProperty("Default").GetValue(null, null);
            settings.GetType().GetProperty("RemoteManifest").SetValue(settings, new Uri(manifest).AbsoluteUri, null);
            // registered some days ago for a year; the check itself stays the licence classes'
            DordeZa.GblVal.IxdeRoReg = new DordeZa.IxdeRoRegistry();
            RFunct.WriteValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "RegisteredDate", Vars.Encrypt(DateTime.Now.AddDays(-registeredDaysAgo).ToString("dd-MM-yyyy")));
            RFunct.WriteValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Use", Vars.Encrypt(DateTime.Now.ToString("dd-MM-yyyy")));
            RFunct.WriteValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "TotalDays", "365");
            Version shownFrom = null;

            var status = UpdaterBL.CheckForUpdate((installed, web, doc) => shownFrom = installed);

            Assert.Equal(expected, status.ToString());
            Assert.Equal(expected == "NewVersionAvailable", shownFrom != null);
            Assert.Equal(new FileInfo(dir + "\\IxdeRoEL.in").FullName, UpdaterBL.IxdeRoVVSPath.FullName);
        }

        [Fact]
        public void TransferFlagsWrittenThroughRFunctReachEveryHive()
        {
            string key = Vars.HKEY_CURRENT_USER_SETTINGS;
            Registry.Users.CreateSubKey("S-1-5-21-maint\\" + key).Close();

            RFunct.WriteValue(Registry.CurrentUser, key, "Exported", "True");
            RFunct.WriteValueUsers(key, "Exported", "True");

            Assert.Equal("True", RFunct.ReadValue(Registry.CurrentUser, key, "Exported"));
            Assert.Equal("True", Registry.Users.OpenSubKey("S-1-5-21-maint\\" + key).GetValue("Exported"));
            // a flag never written reads as null, which the window takes as "not exported"
            Assert.Null(RFunct.ReadValue(Registry.CurrentUser, key, "ManualExported"));
        }

        [Fact]
        public void CleanupFindsTheInstallThenEmptiesItAndThisVersionsKeys()
        {
            // the default install folder, which the cleanup keeps with the two files the relaunch needs
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "IxdeRo EL LT Ver4");
            Directory.CreateDirectory(Path.Combine(dir, "Symbols"));
            foreach (string f in new[] { "TelvaRix.exe", "IxdeRoELUI.dll", "uninst.isu" })
                File.WriteAllText(Path.Combine(dir, f), "");
            File.WriteAllText(dir + "\\IxdeRoEL.in", "C:\\CAD$AutoCAD LT 2020$Software\\Autodesk\\AutoCAD LT\\R24\n");
            string version = Vars.vvsdirektVersion;
            RFunct.WriteValue(Registry.LocalMachine, Uninstall + "\\" + version, "UnstLogPath", Path.Combine(dir, "uninst.isu"));
            // this version's settings key and hidden licence key; the base key and the older key stay
            RFunct.WriteValue(Registry.CurrentUser, "Software\\IxdeRoELLT\\Settings\\4.24.03", "Registered", "false");
            RFunct.WriteValue(Registry.CurrentUser, "Software\\IxdeRoELLT\\Settings", "Registered", "false");
            string hidden = "Software\\wow6432node\\microsoft\\windows\\currentversion\\uninstall\\";
            RFunct.WriteValue(Registry.LocalMachine, hidden + "{E668335F-7CF8-4F4A-8C0E-AB8F387F81DB}", "Install", "x");
            RFunct.WriteValue(Registry.LocalMachine, hidden + "{BE97B0EB-C301-4563-BAF6-F1974BB95E32}", "Install", "x");
            RFunct.WriteValue(Registry.CurrentUser, "Software\\Autodesk\\AutoCAD LT\\R24\\FixedProfile\\General", "EPROFILELT", "x");
            var cleanup = new TelmeNix.frmMain();
            cleanup.Form1_Load(null, null);
            TelmeNix.GblVal.filename = Vars.vvsfilename + "LT";
            TelmeNix.GblVal.selectedVersion = version;
            var flags = BindingFlags.NonPublic | BindingFlags.Instance;

            // as button1_Click: ixderodir = GetInstallationPath(), then DoWork
            var found = (DirectoryInfo)typeof(TelmeNix.frmMain).GetMethod("GetInstallationPath", flags).Invoke(cleanup, null);
            typeof(TelmeNix.frmMain).GetField("ixderodir", flags).SetValue(cleanup, found);
            typeof(TelmeNix.frmMain).GetMethod("DoWork", flags).Invoke(cleanup, null);

            Assert.Equal(new DirectoryInfo(dir).FullName, found.FullName);
            Assert.Equal(new[] { "IxdeRoELUI.dll", "TelvaRix.exe" }, new DirectoryInfo(dir).GetFileSystemInfos().Select(f => f.Name).OrderBy(n => n));
            Assert.Null(Registry.LocalMachine.OpenSubKey(Uninstall + "\\" + version));
            Assert.Null(Registry.CurrentUser.OpenSubKey("Software\\IxdeRoELLT\\Settings\\4.24.03"));
            Assert.Equal("false", RFunct.ReadValue(Registry.CurrentUser, "Software\\IxdeRoELLT\\Settings", "Registered"));
            Assert.Null(Registry.LocalMachine.OpenSubKey(hidden + "{E668335F-7CF8-4F4A-8C0E-AB8F387F81DB}"));
            Assert.NotNull(Registry.LocalMachine.OpenSubKey(hidden + "{BE97B0EB-C301-4563-BAF6-F1974BB95E32}"));
            Assert.Null(Registry.CurrentUser.OpenSubKey("Software\\Autodesk\\AutoCAD LT\\R24\\FixedProfile\\General").GetValue("EPROFILELT"));

            // run again through button1_Click, with the CAD program and files closed: no install is left
            TelmeNix.GblVal.IsCADClosed = TelmeNix.GblVal.IsFilesClosed = true;
            cleanup.dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
            Assert.Null(typeof(TelmeNix.frmMain).GetMethod("button1_Click").Invoke(cleanup, new object[] { null, version }));
        }
    }
}
