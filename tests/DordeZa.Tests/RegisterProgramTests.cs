using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DordeZa;
using Microsoft.Win32;
using Xunit;

/// <summary>The register program's job (IxdeRoRegisterEL.exe): VVSUIClass.RegisterProductStartMenu.</summary>
public class RegisterProgramTests
{
    [Fact]
    public void AMissingInEndsInItsAlertAndATrialShowsTheFormThatRefusesAMadeUpKey()
    {
        Ui.NewApp();
        string alert = null;
        // Environment.Exit follows the alert: the test ends the UI thread at the alert instead.
        Ui.OnUiThread(() => { try { VVSUIClass.RegisterProductStartMenu(); } catch (ThreadAbortException) { Thread.ResetAbort(); } },
            o => { alert = string.Join(" ", Ui.All(o).Select(c => c.Text)); Thread.CurrentThread.Abort(); return true; });
        Assert.Contains("IxdeRoEL.in fil är raderad.", alert);

        Ui.Trial(3);
        string status = null;
        Ui.OnUiThread(VVSUIClass.RegisterProductStartMenu, o =>
        {
            if (status != null || !(o is SecureApp.Form1Copy)) return false;
            Ui.All(o).First(c => c.Name == "txtKey").Text = "ABCD-EFGH-IJKL-MNOP-QRST-UVWX-YZ12-3456";
            Ui.All(o).OfType<Button>().First(b => b.Text == "Använd nyckel").PerformClick();
            status = Ui.All(o).First(c => c.Name == "lblStatus").Text;
            o.Close();
            return true;
        });
        Assert.StartsWith("Licensnyckeln är ogiltig.", status);
        Assert.Equal("false", RFunct.ReadValue(Registry.CurrentUser, GblVal.HKEY_CURRENT_USER_SETTINGS, "Registered"));
    }
}
