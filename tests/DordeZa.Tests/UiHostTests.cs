using System.IO;
using System.Linq;
using System.Windows.Forms;
using DordeZa;
using Xunit;

/// <summary>The dialog as the CAD host opens it: VVSUIClass.RunUI on a trial install.</summary>
public class UiHostTests
{
    [Fact]
    public void RunUIOnATrialOpensTheDialogOnTheHostsClassAndSlotAndOkWrites()
    {
        Ui.NewApp();
        Ui.Trial(3);
        bool shown = false;
        string trialText = null;
        Ui.OnUiThread(() => VVSUIClass.RunUI(0, "Motordrift", "4"), o =>
        {
            if (o is frmYesNo1WPF)
            {
                trialText = string.Join(" ", Ui.All(o).Select(c => c.Text));
                Ui.All(o).OfType<Button>().First(b => b.Text == "Fortsätt").PerformClick();
            }
            else if (o is frmMain f && !shown)
            {
                shown = true;
                f.BeginInvoke((System.Action)(() =>
                {
                    try
                    {
                        Assert.Equal("IxdeRo EL LT - Standard", f.Text);
                        Assert.Equal(4, Ui.Get<TabControl>(f, "klasstabControl").SelectedIndex);
                        SystemSettings slot = Ui.Get<SystemSettings>(f, "systemSettings4");
                        Assert.Equal("Motordrift4", slot.SysName.Text);
                        slot.SysName.Text = "MotorFyra";
                        Ui.Click(f, "btnok_Click");
                    }
                    finally { f.Close(); }
                }));
            }
            return true;
        });
        Assert.True(shown);
        Assert.Contains("har 27 dagar kvar", trialText);
        // RunUI reports the About line that cannot be measured under Mono (no gdi32).
        Assert.All(Ui.Boxes, b => Assert.Contains("GetDeviceCaps", b));
        Assert.Equal("MotorFyra", Ui.Setting(Ui.Cp, "SysName6334"));
    }
}
