using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DordeZa;
using Microsoft.Win32;
using Xunit;

/// <summary>The licence gate (VVSUIClass.ValidateLicense, Secure) and registration, on installs made as
/// the setup leaves them (Ui.Trial); every licence dialog is recorded and closed.</summary>
public class LicenceTests
{
    const string Lm = @"Software\wow6432node\microsoft\windows\currentversion\uninstall\{E668335F-7CF8-4F4A-8C0E-AB8F387F81DB}";
    static readonly List<string> Dialogs = new List<string>();
    static string Day(int offset) => GblVal.Encrypt(DateTime.Today.AddDays(offset).ToString("dd-MM-yyyy"));
    static string Sys => Path.Combine(Ui.App, "IxdeRoEL.sys");
    static RegistryKey Hkcu => Registry.CurrentUser.CreateSubKey(GblVal.HKEY_CURRENT_USER_SETTINGS);

    static T Gate<T>(Func<T> body)
    {
        Dialogs.Clear();
        iutility.DLLWraper.Env.Clear();
        T r = default(T);
        Ui.OnUiThread(() => r = body(), o =>
        {
            Dialogs.Add(o.GetType().Name + ": " + string.Join(" ", Ui.All(o).Select(c => c.Text)));
            o.BeginInvoke((Action)o.Close);
            return true;
        });
        return r;
    }

    /// <summary>Turns the trial into a registration made regAgo days ago for 365 days, in LT.config, .sys and HKCU.</summary>
    static void Registered(int regAgo)
    {
        string lt = Path.Combine(Ui.App, "IxdeRoELLT.config");
        var doc = new System.Xml.XmlDocument();
        doc.Load(lt);
        var values = new Dictionary<string, string> { { "registered", "true" }, { "password", "placeholder-not-a-key" }, { "registereddate", Day(-regAgo) }, { "totaldays", "365" }, { "serialkey", "1111-4100-2222" } };
        IxdeRoRegistry r = GblVal.DeserialiseObject<IxdeRoRegistry>(Sys);
        foreach (var kv in values)
        {
            doc.SelectSingleNode("//add[@key='" + kv.Key + "']").Attributes["value"].Value = kv.Value;
            typeof(IxdeRoRegistry).GetProperties().First(p => p.Name.ToLower() == kv.Key).SetValue(r, kv.Value);
            Hkcu.SetValue(kv.Key, kv.Value);
        }
        doc.Save(lt);
        GblVal.SerialiseObject(r, Sys);
    }

    [Theory]
    [InlineData("expired trial", "frmYesNo: 30 dagas testperiod är över")]
    [InlineData("clock set back", "FrmDateInterrupt: Datorns datum har ställts tillbaka")]
    [InlineData("missing file", "Error Code: U101")]
    [InlineData("changed HKCU Install", "utvärderingslicensen")]
    [InlineData("changed HKLM Install", "Error Code: U101")]
    [InlineData("no .sys", "Error Code: U101")]
    [InlineData("registered, missing file", "Error Code: R101")]
    [InlineData("registered, expired", "frmYesNo2WPF: Licensperioden och förlängningsläget för 1111-4100-2222 är nu slut")]
    public void RunUIRefusesAndDoesNotOpenTheDialog(string state, string dialog)
    {
        Ui.NewApp();
        Ui.Trial(state == "expired trial" ? 31 : 3);
        if (state.StartsWith("registered")) Registered(state.EndsWith("expired") ? 396 : 10);
        if (state == "clock set back") Hkcu.SetValue("Use", Day(1));
        if (state.EndsWith("missing file")) File.Delete(Path.Combine(Ui.App, "ED644-1335.dwg"));
        if (state == "changed HKCU Install") Hkcu.SetValue("Install", Day(-2));
        if (state == "changed HKLM Install") Registry.LocalMachine.CreateSubKey(Lm).SetValue("Install", Day(-2));
        if (state == "no .sys") File.Delete(Sys);
        Gate(() => { VVSUIClass.RunUI(); return 0; });
        Assert.Contains(Dialogs, d => d.Contains(dialog));
        Assert.DoesNotContain(Dialogs, d => d.StartsWith("frmMain"));
        Assert.Equal("FALSE", iutility.DLLWraper.Env["evalidlicense"]);
    }

    [Fact]
    public void RunUIOnARegistrationWithinItsTermStoresTheDaysLeftAndOpensTheDialog()
    {
        Ui.NewApp();
        Ui.Trial(120);
        Registered(100);
        Gate(() => { VVSUIClass.RunUI(); return 0; });
        Assert.Contains(Dialogs, d => d.StartsWith("frmMain"));
        Assert.Equal("TRUE", iutility.DLLWraper.Env["evalidlicense"]);
        Assert.Equal("295", Hkcu.GetValue("DaysLeft"));
        Assert.Equal("295", GblVal.DeserialiseObject<IxdeRoRegistry>(Sys).DaysLeft);
    }

    [Theory]
    [InlineData(-1, true, "30")]
    [InlineData(10, true, "20")]
    public void SecureCountsTheTrialFromTheFirstRun(int installAgo, bool result, string daysLeft)
    {
        Ui.NewApp();
        Ui.Trial(Math.Max(installAgo, 0));
        if (installAgo < 0) { Hkcu.DeleteValue("Install"); Hkcu.DeleteValue("Use"); }
        GblVal.IxdeRoReg = GblVal.DeserialiseObject<IxdeRoRegistry>(Sys);
        Assert.Equal(result, Gate(() => new Secure().Algorithm("", GblVal.HKEY_CURRENT_USER_SETTINGS)));
        Assert.Equal(daysLeft, Hkcu.GetValue("DaysLeft"));
        Assert.Equal(DateTime.Today.AddDays(-Math.Max(installAgo, 0)).ToString("dd-MM-yyyy"), GblVal.Dycrypt((string)Hkcu.GetValue("Install")));
        Assert.Contains(Dialogs, d => d.Contains("har " + daysLeft + " dagar kvar"));
    }

    [Theory]
    [InlineData(100, 0, "295")]
    [InlineData(395, 0, "0")]
    [InlineData(396, 0, "Expired")]
    [InlineData(100, 1, "Error")]
    [InlineData(-1, 0, "Error")]
    public void RegisteredDaysCountTheTermPlus30GraceDaysAndCatchAClockSetBack(int regAgo, int useAhead, string expected)
    {
        Ui.NewApp();
        Hkcu.SetValue("RegisteredDate", Day(-regAgo));
        Hkcu.SetValue("TotalDays", "365");
        Hkcu.SetValue("Use", Day(useAhead));
        GblVal.IxdeRoReg = new IxdeRoRegistry();
        Assert.Equal(expected, new Secure { globalPath = GblVal.HKEY_CURRENT_USER_SETTINGS }.dayDifPutPresent_3year());
        Assert.Equal(Day(0), Hkcu.GetValue("Use"));
    }

    [Fact]
    public void SysRoundTripKeepsTheEncodedDatesTheOtherPartReads()
    {
        Ui.NewApp();
        string date = DateTime.Today.ToString("dd-MM-yyyy");
        Assert.NotEqual(date, GblVal.Encrypt(date));
        new RegisterBL().Serialise1(Sys, "Street 1", "", "CAD", "Test AB", "12", "t@example.invalid", GblVal.Encrypt(date), "", "1", "false", "1111-4100-2222", Day(0), "Test User", Day(-5), "365", "false");
        new RegisterBL().DeSerialise(Sys);
        Assert.Equal(date, GblVal.Dycrypt(GblVal.IxdeRoReg.Install));
        Assert.Equal(DateTime.Today.AddDays(-5).ToString("dd-MM-yyyy"), GblVal.Dycrypt(GblVal.IxdeRoReg.RegisteredDate));
        Assert.Equal(new[] { "Test User", "Test AB", "1111-4100-2222", "false" }, new[] { "UserName", "CompanyName", "SerialKey", "Registered" }.Select(n => Hkcu.GetValue(n)));
    }

    [Fact]
    public void RegisterProductShowsTheStoredDetailsAndTheRefusedOnlineRegistrationLeavesItUnregistered()
    {
        Ui.NewApp();
        Ui.Trial(3);
        IxdeRoRegistry r = GblVal.DeserialiseObject<IxdeRoRegistry>(Sys);
        r.UserName = "Test User"; r.CompanyName = "Test AB"; r.SerialKey = "1111-4100-2222";
        GblVal.SerialiseObject(r, Sys);
        string[] shown = null;
        string status = Gate(() =>
        {
            VVSUIClass.RegisterProduct();
            Form f = Application.OpenForms.OfType<SecureApp.Form1Copy>().Single();
            shown = Ui.All(f).OfType<TextBox>().Select(t => t.Text).ToArray();
            Ui.All(f).OfType<Button>().First(b => b.Text == "Registrera online").PerformClick();
            string text = Ui.All(f).First(c => c.Name == "lblStatus").Text;
            f.Close();
            return text;
        });
        Assert.Equal(new[] { "Test User", "Test AB", "", "", "", "1111-4100-2222", "" }, shown);
        Assert.StartsWith("Fel vid registrering!", status);
        Assert.Equal("false", Hkcu.GetValue("Registered"));
        Assert.Equal("false", GblVal.DeserialiseObject<IxdeRoRegistry>(Sys).Registered);
    }
}
