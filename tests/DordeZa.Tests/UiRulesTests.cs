using System.IO;
using System.Linq;
using DordeZa;
using Xunit;

/// <summary>The settings file rules the dialog's jobs rest on.</summary>
public class UiRulesTests
{
    [Fact]
    public void SlotLineTypeKeysAreSysLTnRInFilesAndSysLTRnInMemory()
    {
        string app = Ui.NewApp(), cp = Ui.Cp, copy = Path.Combine(app, "copy.config");
        File.WriteAllText(cp, File.ReadAllText(cp).Replace("ENV=\"SysLT6203R\" VALUE=\"Dashed_4\"", "ENV=\"SysLT6203R\" VALUE=\"HIDDEN\""));
        GetEnvBL env = new GetEnvBL { configfilename = string.Empty };
        Ui.OnUiThread(env.GetEnvValues);
        Assert.Equal("HIDDEN", env.data["SysLTR6203"]);
        Assert.Equal("HIDDEN", ((iutility.DataMap)env.savedata["Kraft 6203"])["SysLTR6203"]);
        Assert.Null(env.data["SysLT6203R"]);

        SaveBL.SaveProperties(copy, env.data);
        Assert.Equal("HIDDEN", Ui.Setting(copy, "SysLT6203R"));
        Assert.Null(Ui.Setting(copy, "SysLTR6203"));
        GetEnvBL again = new GetEnvBL { configfilename = copy };
        Ui.OnUiThread(again.GetEnvValues);
        Assert.Equal(env.data.Keys.Select(k => env.data[k]), again.data.Keys.Select(k => again.data[k]));
        Assert.Empty(Ui.Boxes);
    }

    [Fact]
    public void AKeyMissingFromTheSettingsFileIsReportedAndReadAsEmpty()
    {
        Ui.NewApp();
        string cp = Ui.Cp;
        File.WriteAllText(cp, File.ReadAllText(cp).Replace("<SETENV ENV=\"LayLT6345\" VALUE=\"Continuous\" />", ""));
        GetEnvBL env = new GetEnvBL { configfilename = string.Empty };
        Ui.OnUiThread(env.GetEnvValues);
        Assert.Equal("LayLT6345ENV cad not available", Assert.Single(Ui.Boxes));
        Assert.Equal("", env.data["LayLT6345"]);
    }
}
