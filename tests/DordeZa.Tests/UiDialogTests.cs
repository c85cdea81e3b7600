using System.IO;
using System.Linq;
using System.Windows.Forms;
using DordeZa;
using Xunit;

/// <summary>The settings dialog's jobs, run on frmMain as RunUI shows it (behind the licence gate).</summary>
public class UiDialogTests
{
    [Fact]
    public void ClassButtonsShowTheirPanelAndSlotTabsKeepEachClassesValues()
    {
        Ui.NewApp();
        Ui.Run(f =>
        {
            Assert.Equal("IxdeRo EL LT - Standard", f.Text);
            var tabs = Ui.Get<TabControl>(f, "klasstabControl");
            var panels = new[] { "kanalisation1", "kraft1", "belysning1", "elvarmee1", "motordrift1", "nodbelysning1", "tele1", "lData1", "sakerhet1", "brand1", "knx1", "ihc1", "elText1", "pus1" };
            var buttons = new[] { "btnAvlopp", "btnTappvattensystem", "btnSprinklerSystem", "btnGastryckluftSystem", "btnKylsystem", "btnVärmesystem", "btnVentilationSystem", "btnStyrsystem", "btnSakerhet", "btnBrand", "btnKNX", "btnIHC", "btnText", "BtnPUS" };
            for (int i = 0; i < buttons.Length; i++)
            {
                Ui.Click(f, buttons[i] + "_Click");
                Assert.Equal(new[] { panels[i] }, panels.Where(p => Ui.Get<Control>(f, p).Visible));
                Assert.Equal(i == 0 || i == 12 ? 1 : 11, tabs.TabCount);
            }
            Ui.Click(f, "btnTappvattensystem_Click");
            tabs.SelectedIndex = 3;
            var slot3 = Ui.Get<SystemSettings>(f, "systemSettings3");
            Assert.Equal("Kraft3", slot3.SysName.Text);
            Assert.Equal("80", slot3.LayCol.Text);
            slot3.SysName.Text = "KraftTre";
            tabs.SelectedIndex = 4;
            Assert.Equal("Kraft4", Ui.Get<SystemSettings>(f, "systemSettings4").SysName.Text);
            Ui.Click(f, "btnSprinklerSystem_Click");
            tabs.SelectedIndex = 3;
            Assert.Equal("Belysning3", slot3.SysName.Text);
            Ui.Click(f, "btnTappvattensystem_Click");
            tabs.SelectedIndex = 3;
            Assert.Equal("KraftTre", slot3.SysName.Text);
        });
        Assert.Empty(Ui.Boxes);
    }
}

public class UiOkTests
{
    [Fact]
    public void OkWritesTheSettingsTheNextOpenShowsAndCancelWritesNothing()
    {
        Ui.NewApp();
        Ui.Run(f =>
        {
            Ui.Click(f, "btnTappvattensystem_Click");
            Ui.Get<TabControl>(f, "klasstabControl").SelectedIndex = 10;
            Ui.Get<SystemSettings>(f, "systemSettings10").SysLTR.Text = "DASHED";
            Ui.Get<ELText>(f, "elText1").ELENDNINGNUMMER.Text = "12";
            Ui.Click(f, "btnok_Click");
            Assert.False(f.Visible);
        });
        Assert.Equal("DASHED", Ui.Setting(Ui.Cp, "SysLT62010R"));
        Assert.Equal("12", Ui.Setting(Ui.Cp, "ELENDNINGNUMMER"));
        string written = File.ReadAllText(Ui.Cp);
        Ui.Run(f =>
        {
            Assert.Equal("12", Ui.Get<ELText>(f, "elText1").ELENDNINGNUMMER.Text);
            Ui.Click(f, "btnTappvattensystem_Click");
            Ui.Get<TabControl>(f, "klasstabControl").SelectedIndex = 10;
            Assert.Equal("DASHED", Ui.Get<SystemSettings>(f, "systemSettings10").SysLTR.Text);
            Ui.Get<ELText>(f, "elText1").ELENDNINGNUMMER.Text = "13";
            Ui.Click(f, "btncancel_Click");
        });
        Assert.Equal(written, File.ReadAllText(Ui.Cp));
        Assert.Empty(Ui.Boxes);
    }

    [Theory]
    [InlineData("ELENDNINGNUMMER", "", "ELENDNINGNUMMER Något värde inställningsdialogen är tom")]
    [InlineData("ELTSCALEFACTOR", "2,5", "ELTSCALEFACTOR Otillåtet Numeriskt värde")]
    [InlineData("E_64680", "EL/Brand", "E_64680 Otillåtet symbol namn")]
    [InlineData("SysName6203", "Kraft:3", "SysName6203 Otillåtet symbol namn")]
    public void OkRefusesAnInvalidValueKeepsItUnwrittenAndFocusesTheField(string key, string value, string message)
    {
        Ui.NewApp();
        Ui.Run(f =>
        {
            Control field = f.Controls.Find(key, true).FirstOrDefault();
            if (field == null)
            {
                Ui.Click(f, "btnTappvattensystem_Click");
                Ui.Get<TabControl>(f, "klasstabControl").SelectedIndex = 3;
                field = Ui.Get<SystemSettings>(f, "systemSettings3").SysName;
            }
            field.Text = value;
            Ui.Click(f, "btnok_Click");
            Assert.True(f.Visible);
            Assert.Same(field, f.ActiveControl);
        });
        Assert.StartsWith(message, Assert.Single(Ui.Boxes));
        Assert.Equal(key.StartsWith("SysName") ? "Kraft3" : Ui.Setting(Path.Combine(Ui.App, "properties.config"), key), Ui.Setting(Ui.Cp, key));
    }
}

public class UiFileTests
{
    [Fact]
    public void SaveExportsAFileThatYesAppliesAndImportLoads()
    {
        Ui.NewApp();
        string export = Path.Combine(Ui.App, "Projekt A.config");
        Ui.Run(f =>
        {
            Ui.Click(f, "btnTappvattensystem_Click");
            Ui.Get<TabControl>(f, "klasstabControl").SelectedIndex = 2;
            Ui.Get<SystemSettings>(f, "systemSettings2").SysName.Text = "KraftTva";
            Ui.Click(f, "btnSave_Click");
            Assert.Equal("IxdeRo EL LT - Projekt A", f.Text);
        }, o => Ui.FileDialog(o, export) || o is Systeminstallningen && Yes(o));
        Assert.Equal("KraftTva", Ui.Setting(export, "SysName6202"));
        Assert.Equal("Dashed_4", Ui.Setting(export, "SysLT6202R"));
        Assert.Equal("Projekt A", Ui.Setting(export, "EPROFILE"));
        Assert.Equal("KraftTva", Ui.Setting(Ui.Cp, "SysName6202"));
        // Only the reload's About line fails under Mono (no gdi32); btnok_Click reports it.
        Assert.All(Ui.Boxes, b => Assert.Contains("GetDeviceCaps", b));

        SaveBL.AppendProperties(export, Ui.Map("ELENDNINGNUMMER", "77"));
        string current = File.ReadAllText(Ui.Cp);
        Ui.Run(f =>
        {
            Ui.Click(f, "btnImport_Click");
            Assert.Equal("IxdeRo EL LT - Projekt A", f.Text);
            Assert.Equal("77", Ui.Get<ELText>(f, "elText1").ELENDNINGNUMMER.Text);
        }, o => Ui.FileDialog(o, export));
        Assert.Equal(current, File.ReadAllText(Ui.Cp));
        Assert.Empty(Ui.Boxes);
    }

    static bool Yes(Form o) { Ui.All(o).OfType<Button>().First(b => b.DialogResult == DialogResult.Yes).PerformClick(); return true; }

    [Theory]
    [InlineData("<configuration><APPLICATION VALUE=\"IxdeRo EL LT\"/><appSettings/></configuration>", "Ni har valt felaktig inställningsfil")]
    [InlineData("<configuration><SETENV ENV=\"ELENDNINGNUMMER\" VALUE=\"77\"/></configuration>", "Felaktig fil för IxdeRo EL LT")]
    [InlineData("<configuration><APPLICATION VALUE=\"Annan produkt\"/><SETENV ENV=\"ELENDNINGNUMMER\" VALUE=\"77\"/></configuration>", "Felaktig fil för  IxdeRo EL LT")]
    public void ImportRefusesAFileNotOfThisProduct(string xml, string message)
    {
        Ui.NewApp();
        string file = Path.Combine(Ui.App, "annan.config");
        File.WriteAllText(file, xml);
        Ui.Run(f =>
        {
            Ui.Click(f, "btnImport_Click");
            Assert.Equal("IxdeRo EL LT - Standard", f.Text);
            Assert.Equal("10", Ui.Get<ELText>(f, "elText1").ELENDNINGNUMMER.Text);
        }, o => Ui.FileDialog(o, file));
        Assert.StartsWith(message, Assert.Single(Ui.Boxes));
    }

    [Fact]
    public void ResetShowsTheFactorySettingsAndWritesNothing()
    {
        Ui.NewApp();
        SaveBL.AppendProperties(Ui.Cp, Ui.Map("SysName6415", "TeleFem"));
        string current = File.ReadAllText(Ui.Cp);
        Ui.Run(f =>
        {
            Ui.Click(f, "btnVentilationSystem_Click");
            var tabs = Ui.Get<TabControl>(f, "klasstabControl");
            tabs.SelectedIndex = 5;
            Assert.Equal("TeleFem", Ui.Get<SystemSettings>(f, "systemSettings5").SysName.Text);
            Ui.Click(f, "btnReset_Click");
            tabs.SelectedIndex = 5;
            Assert.Equal("Tele5", Ui.Get<SystemSettings>(f, "systemSettings5").SysName.Text);
        });
        Assert.Equal(current, File.ReadAllText(Ui.Cp));
        Assert.Empty(Ui.Boxes);
    }
}
