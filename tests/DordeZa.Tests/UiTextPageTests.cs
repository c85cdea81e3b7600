using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DordeZa;
using Microsoft.Win32;
using Xunit;

/// <summary>The text page's scale-factor "?" dialog and "same colour", Help, the About tab and
/// SetDefaultSettings.</summary>
public class UiTextPageTests
{
    [Theory]
    [InlineData("1.25", "1.25", 0)]
    [InlineData("1,25", "1", 1)]
    public void QuestionMarkScaleFactorAsksForAValueAndKeepsOnlyANumber(string typed, string kept, int boxes)
    {
        Ui.NewApp();
        Ui.Run(f =>
        {
            ELText text = Ui.Get<ELText>(f, "elText1");
            text.ELTSCALEFACTOROLD.SelectedItem = "?";
            Assert.Equal(kept, text.ELTSCALEFACTOR.Text);
            if (boxes == 0) Assert.Equal("= 1.25", text.lblLTSQuestion.Text);
        }, o =>
        {
            if (!(o is frmNewDialog d)) return false;
            Assert.Equal("Linjetypskalan", d.lblLTSCALE.Text);
            d.txtLTSCALE.Text = typed;
            d.AcceptButton.PerformClick();
            return true;
        });
        Assert.Equal(boxes, Ui.Boxes.Count);
    }

    [Fact]
    public void SameColourCopiesEachLayerColourToItsDetailColour()
    {
        Ui.NewApp();
        Ui.Run(f =>
        {
            Ui.Get<ELText>(f, "elText1").EKOPPLA.Checked = true;
            var kraft3 = (iutility.DataMap)f.savedata["Kraft 6203"];
            Assert.Equal("80", kraft3["LayColD6203"]);
            Assert.Equal("60", f.data["LayColD6601"]);
            Ui.Click(f, "btnTappvattensystem_Click");
            Ui.Get<TabControl>(f, "klasstabControl").SelectedIndex = 2;
            SystemSettings slot = Ui.Get<SystemSettings>(f, "systemSettings2");
            slot.LayCol.SelectedItem = "Blue";
            Assert.Equal("Blue", slot.LayColD.Text);
        });
    }

    [Fact]
    public void HelpStartsTheManual()
    {
        Ui.NewApp();
        string started = Path.Combine(Ui.App, "started");
        File.WriteAllText(Path.Combine(Ui.App, "IxdeRoELManual.exe"), "#!/bin/sh\ntouch '" + started + "'\n");
        System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(Ui.App, "IxdeRoELManual.exe")).WaitForExit();
        Ui.Run(f => Ui.Click(f, "btnhelp_Click"));
        for (int i = 0; i < 50 && !File.Exists(started); i++) Thread.Sleep(100);
        Assert.True(File.Exists(started));
    }

    [Fact]
    public void AboutTabShowsTheTrialStateAndMachineData()
    {
        Ui.NewApp();
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(GblVal.HKEY_CURRENT_USER_SETTINGS))
        {
            key.DeleteValue("Registered", false);
            key.SetValue("DaysLeft", "25");
            key.SetValue("CADProgram", "CAD 2020");
        }
        Ui.Run(f =>
        {
            Ui.Get<TabControl>(f, "tabvvsdirekt").SelectedIndex = 1;
            string about = Ui.Get<RichTextBox>(f, "richTextBox1").Text;
            Assert.Contains("För CAD 2020.", about);
            Assert.Contains("körs nu i utvärderingsläge. 25 dagar kvar", about);
            Assert.Contains("Version\t: 1.0.0\tDatum : 2019-01-01", about);
            Assert.Matches("Minimum system memory\\(RAM\\) .*\\d+ GB", about);
            Assert.Matches("Minimum free storage space .*\\d+[.,]\\d\\d GB", about);
        });
    }

    [Fact]
    public void SetDefaultSettingsPushesTheCurrentSettingsToTheHost()
    {
        Ui.NewApp();
        SaveBL.AppendProperties(Ui.Cp, Ui.Map("SysLTR6435", "DOT"));
        VVSUIClass.SetDefaultSettings();
        Assert.Equal("DOT", iutility.DLLWraper.Env["SysLT6435R"]);
        Assert.Equal("Kanalisation1", iutility.DLLWraper.Env["SysName6101"]);
        Assert.Equal("Standard", iutility.DLLWraper.Env["EPROFILE"]);
    }
}
