using System;
using System.Collections;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using TelvaRix;
using Xunit;

namespace TelvaRix.Tests
{
    /// <summary>
    /// The non-WPF rules under App's choice of window and the install wizard, on the registry
    /// MONO_REGISTRY_PATH holds and on temp folders.
    /// </summary>
    [Collection("registry")]
    public class SetupTests
    {
        const string Uninstall = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";

        // App.CheckAlreadyInstalled and UpdaterBL.GetRegisterKey look for UnstLogPath under the
        // current version's key, then under the earlier ones; the .in line CopyfileLT writes
        // ("CAD folder$product$CAD key") gives the installed product and its key.
        [Theory]
        [InlineData(-1)]
        [InlineData(15)]
        public void InstallIsFoundUnderCurrentOrPreviousVersion(int previous)
        {
            foreach (string v in Vars.vvsdirektVersionPrevious.Concat(new[] { Vars.vvsdirektVersion }))
                RFunct.DeleteSubKeyTree(Registry.LocalMachine, Uninstall, v);
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            File.WriteAllText(dir + "\\uninst.isu", "elduninst.exe\n");
            File.WriteAllText(dir + "\\" + Vars.vvsfilename + ".in", @"C:\CAD$AutoCAD LT 2020$SOFTWARE\Autodesk\AutoCAD LT\R24" + Environment.NewLine);
            string version = previous < 0 ? Vars.vvsdirektVersion : Vars.vvsdirektVersionPrevious[previous];
            RFunct.WriteValue(Registry.LocalMachine, Uninstall + "\\" + version, "UnstLogPath", dir + "\\uninst.isu");

            string[] found = UpdaterBL.GetRegisterKey(dir);

            Assert.Equal(new[] { "AutoCAD LT 2020", @"SOFTWARE\Autodesk\AutoCAD LT\R24" }, found);
            RFunct.DeleteSubKeyTree(Registry.LocalMachine, Uninstall, version);
        }

        // DoReg (install mode) hands doAutoCAD each release key, which it cuts back to the common
        // parent: every product there is listed once, as [name, folder, key] for the .in file.
        // The uninstall hands it that key back and gets the product's own subkey.
        [Fact]
        public void CadProductsAreListedOnceForTheWizardAndFoundAgainFromTheInKey()
        {
            string lt = @"SOFTWARE\Autodesk\AutoCAD LT";
            RFunct.WriteValue(Registry.LocalMachine, lt + @"\R24", "ProductName", "AutoCAD LT 2020");
            RFunct.WriteValue(Registry.LocalMachine, lt + @"\R24", "Location", @"C:\CAD2020 ");
            RFunct.WriteValue(Registry.LocalMachine, lt + @"\R24\ACADLT-1:409", "ProductName", "AutoCAD LT 2020");
            RFunct.WriteValue(Registry.LocalMachine, lt + @"\R24\ACADLT-1:409", "Location", @"C:\CAD2020");
            Vars.acadList = new ArrayList();
            Vars.IsRepairMode = InstallMode.Install;

            new Regfun().doAutoCAD(lt + @"\R18");
            new Regfun().doAutoCAD(lt + @"\R24");

            var row = Assert.Single(Vars.acadList.Cast<string[]>());
            // Mono's registry gives subkey names in lower case
            Assert.Equal(new[] { "AutoCAD LT 2020", @"C:\CAD2020", lt + @"\R24" }, row.Take(3), StringComparer.OrdinalIgnoreCase);

            Vars.acadList = new ArrayList();
            Vars.IsRepairMode = InstallMode.UnInstall;
            new Regfun().doAutoCAD(row[2]);
            Assert.Equal(lt + @"\R24\ACADLT-1:409", Assert.Single(Vars.acadList.Cast<string[]>())[2], true);
            RFunct.DeleteSubKeyTree(Registry.LocalMachine, @"SOFTWARE\Autodesk", "AutoCAD LT");
        }

        // The cleanup finds the installed products by the names of the Uninstall subkeys and lists
        // only this setup's product (EL LT), not the other IxdeRo products.
        [Fact]
        public void CleanupDetectsThisProductAmongTheInstalledOnes()
        {
            RFunct.DeleteSubKeyTree(Registry.LocalMachine, Uninstall, Vars.vvsdirektVersion);
            RFunct.WriteValue(Registry.LocalMachine, Uninstall + @"\IxdeRo EL LT 4.23.02", "UnstLogPath", "x");
            RFunct.WriteValue(Registry.LocalMachine, Uninstall + @"\IxdeRo EL 2.18.01", "UnstLogPath", "x");
            var cleanup = new TelmeNix.frmMain();

            cleanup.Form1_Load(null, null);
            cleanup.FillProductList();

            Assert.Equal("IxdeRo EL LT", TelmeNix.GblVal.Productcaption["IxdeRoELLT"]);
            Assert.Equal("ixdero el lt 4.23.02", Assert.Single(cleanup.uninstallprograms.Items.Cast<string>()).ToLower());
            Assert.True(cleanup.uninstallprograms.GetItemChecked(0));
            RFunct.DeleteSubKeyTree(Registry.LocalMachine, Uninstall, "IxdeRo EL LT 4.23.02");
            RFunct.DeleteSubKeyTree(Registry.LocalMachine, Uninstall, "IxdeRo EL 2.18.01");
        }

        // CopyfileLT.readRes/readResDest and SetupLicTransfer extract the payload by these
        // manifest names; the install rewrites the UI config's first three settings by position,
        // and the maintenance window compares its CompileDate with the setup's.
        [Fact]
        public void InstallPayloadIsEmbeddedUnderTheNamesTheCopierReads()
        {
            var exe = typeof(Vars).Assembly;
            foreach (string f in new[] { "elduninst.exe", "IxdeRoELUI.exe", "IxdeRoELUI.dll", "IxdeRoELLT.config", "uninst.isu", "properties.config", "cproperties.config" })
                Assert.NotNull(exe.GetManifestResourceStream("TelvaRix.BranddirektLT." + f));
            Assert.NotNull(exe.GetManifestResourceStream("TelvaRix.Class." + Vars.vvsfilename + "UI.dll"));
            var adds = System.Xml.Linq.XDocument.Load(exe.GetManifestResourceStream("TelvaRix.BranddirektLT.IxdeRoELUI.exe.config")).Descendants("add").ToList();
            Assert.Equal(new[] { "ParentModuleName", "configPath" }, adds.Take(2).Select(a => (string)a.Attribute("key")));
            Assert.Equal(Vars.ConfigCompileDate, (string)adds.Single(a => (string)a.Attribute("key") == "CompileDate").Attribute("value"));
        }
    }
}
