using System;
using System.Collections;
using System.Collections.Generic;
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

        // After an evaluation was chosen the wizard leaves the page's record in the temp folder,
        // the install folder holds what the copy wrote (the LT config) and no .sys, and the
        // machine has no dates: doRegister writes today's in HKCU, the hidden HKLM key, the .sys
        // and the LT config.
        [Fact]
        public void EvaluationInstallWritesTodaysDates()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            using (var res = typeof(Vars).Assembly.GetManifestResourceStream("TelvaRix.BranddirektLT.IxdeRoELLT.config"))
            using (var f = File.Create(dir + "\\IxdeRoELLT.config"))
                res.CopyTo(f);
            DordeZa.GblVal.SerialiseObject(new DordeZa.IxdeRoRegistry { Registered = "false" }, Path.GetTempPath() + "IxdeRoEL.sys");
            string hidden = @"Software\wow6432node\microsoft\windows\currentversion\uninstall";
            RFunct.DeleteSubKeyTree(Registry.LocalMachine, hidden, "{E668335F-7CF8-4F4A-8C0E-AB8F387F81DB}");
            RFunct.DeleteSubKeyTree(Registry.CurrentUser, @"Software\IxdeRoELLT\Settings", "4.24.03");
            Vars.IxdeRopath = dir;
            Vars.InstalledProductName = "AutoCAD LT 2020";

            typeof(CopyfileLT).GetMethod("doRegister", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(new CopyfileLT(), null);

            string today = Vars.Encrypt(DateTime.Now.ToString("dd-MM-yyyy"));
            foreach (var key in new[] { Registry.CurrentUser.OpenSubKey(Vars.HKEY_CURRENT_USER_SETTINGS), Registry.LocalMachine.OpenSubKey(hidden + @"\{E668335F-7CF8-4F4A-8C0E-AB8F387F81DB}") })
                using (key)
                    Assert.Equal(new[] { today, today }, new[] { key.GetValue("Install"), key.GetValue("Use") });
            Assert.Equal(today, DordeZa.GblVal.DeserialiseObject<DordeZa.IxdeRoRegistry>(dir + "\\IxdeRoEL.sys").Install);
            var config = System.Xml.Linq.XDocument.Load(dir + "\\IxdeRoELLT.config").Descendants("add").ToDictionary(a => ((string)a.Attribute("key")).ToLower(), a => (string)a.Attribute("value"));
            Assert.Equal(new[] { today, today }, new[] { config["install"], config["use"] });
        }

        // The install (CopyfileLT.copy) and the repair (RepairCopyfileLT.copy) extract every name
        // of their arrays (Files; at install also the PDF printer's three) under these manifest
        // names, readResDest and SetupLicTransfer the UI dll; the install rewrites the UI config's
        // first three settings by position, and the maintenance window compares its CompileDate with the setup's.
        [Fact]
        public void InstallPayloadIsEmbeddedUnderTheNamesTheCopierReads()
        {
            var exe = typeof(Vars).Assembly;
            string[] prefixes = { "TelvaRix.BranddirektLT.", "TelvaRix.IxdeRoPDFWriter.", "TelvaRix.IxdeRoPDFWriter.Driver.", "TelvaRix.IxdeRoPDFWriter.Driver.X64." };
            var read = ArraysIn(typeof(CopyfileLT)).Zip(prefixes, (names, p) => names.Select(n => p + n)).SelectMany(n => n)
                .Concat(ArraysIn(typeof(RepairCopyfileLT))[0].Select(n => prefixes[0] + n))
                .Concat(new[] { prefixes[0] + "IxdeRoELUI.dll", "TelvaRix.Class." + Vars.vvsfilename + "UI.dll" }).ToList();
            Assert.Subset(new HashSet<string>(read), new HashSet<string> { prefixes[0] + "isocp2.shx", prefixes[1] + "Setup.exe", prefixes[3] + "PS5UI.DLL" });
            Assert.Empty(read.Except(exe.GetManifestResourceNames()));
            var adds = System.Xml.Linq.XDocument.Load(exe.GetManifestResourceStream("TelvaRix.BranddirektLT.IxdeRoELUI.exe.config")).Descendants("add").ToList();
            Assert.Equal(new[] { "ParentModuleName", "configPath" }, adds.Take(2).Select(a => (string)a.Attribute("key")));
            Assert.Equal(Vars.ConfigCompileDate, (string)adds.Single(a => (string)a.Attribute("key") == "CompileDate").Attribute("value"));
        }

        // After an install or a repair the add-on's start (files2check) and the register program
        // (RegisterProductStartMenu) find each name they require in the install folder: the
        // copier's Files, the .in it writes, the .sys doRegister writes and the LT.config the
        // install writes and the repair keeps. At each start SetCustomSetings loads the
        // installed ELLTCustomSettings.config as XML.
        [Fact]
        public void InstallAndRepairWriteEveryFileTheAddOnChecks()
        {
            var required = ((string[])typeof(DordeZa.VVSUIClass).GetField("files2check", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null))
                .Concat(new[] { Vars.vvsfilename + ".in", Vars.vvsfilename + ".sys", Vars.vvsfilename + "LT.config", "EllaNix.exe.config" });
            foreach (Type copier in new[] { typeof(CopyfileLT), typeof(RepairCopyfileLT) })
                Assert.Empty(required.Except(ArraysIn(copier)[0].Concat(new[] { Vars.vvsfilename + ".in", Vars.vvsfilename + ".sys", Vars.vvsfilename + "LT.config" }), StringComparer.OrdinalIgnoreCase));
            new System.Xml.XmlDocument().Load(typeof(Vars).Assembly.GetManifestResourceStream("TelvaRix.BranddirektLT.ELLTCustomSettings.config"));
        }

        // The maintenance window's uninstall deletes from the install folder the names the
        // extracted uninst.isu lists, one a line: each file the install writes there but the log.
        [Fact]
        public void UninstallLogNamesEveryFileTheInstallWrites()
        {
            string[] log;
            using (var reader = new StreamReader(typeof(Vars).Assembly.GetManifestResourceStream("TelvaRix.BranddirektLT.uninst.isu")))
                log = reader.ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Empty(ArraysIn(typeof(CopyfileLT))[0].Except(log).Except(new[] { "uninst.isu" }));
        }

        // TelvaRix.exe runs alone, as downloaded or as installed, where no DordeZa.dll lies:
        // the handler App installs serves DordeZa from the UI build the exe carries.
        [Fact]
        public void SetupRunsWithoutDordeZaBesideIt()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            foreach (string f in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll").Concat(new[] { typeof(Vars).Assembly.Location }))
                if (Path.GetFileName(f) != "DordeZa.dll") File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
            AppDomain alone = AppDomain.CreateDomain("alone", null, new AppDomainSetup { ApplicationBase = dir });
            alone.DoCallBack(() => AppDomain.CurrentDomain.AssemblyResolve += TelvaRix.Class.LoadAssembly.resolveDordeZa);
            alone.DoCallBack(EncryptAlone);
            Assert.Equal(DordeZa.GblVal.Encrypt("2026-12-18"), alone.GetData("encrypted"));
            AppDomain.Unload(alone);
        }

        static void EncryptAlone()
        {
            AppDomain.CurrentDomain.SetData("encrypted", Vars.Encrypt("2026-12-18"));
        }

        // The string arrays a copier's copy() fills, in order, from its IL: each element is
        // "ldc.i4 <i>, ldstr <name>, stelem.ref"; element 0 (ldc.i4.0) starts the next array.
        static List<List<string>> ArraysIn(Type copier)
        {
            byte[] il = copier.GetMethod("copy").GetMethodBody().GetILAsByteArray();
            var arrays = new List<List<string>>();
            for (int i = 2; i + 5 < il.Length; i++)
                if (il[i] == 0x72 && il[i + 4] == 0x70 && il[i + 5] == 0xA2)
                {
                    if (il[i - 1] == 0x16 && il[i - 2] != 0x1F) arrays.Add(new List<string>());
                    arrays.Last().Add(copier.Module.ResolveString(BitConverter.ToInt32(il, i + 1)));
                }
            return arrays;
        }
    }
}
