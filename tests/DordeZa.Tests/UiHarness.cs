using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DordeZa;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs frmMain (or RunUI) on a UI thread in a settings folder made for the test; closes
/// message boxes (recording their text) and hands other dialogs to the test.</summary>
static class Ui
{
    public static List<string> Boxes = new List<string>();
    public static string App;
    public static string Cp => Path.Combine(App, "cproperties.config");

    public static iutility.DataMap Map(string key, string value) { var m = new iutility.DataMap(); m[key] = value; return m; }

    static Ui()
    {
        Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
        // Windows always has these: WINDIR (the About text reads its drive's free space) and the
        // Desktop, where Mono's file dialogs start when their folder is gone.
        Environment.SetEnvironmentVariable("WINDIR", Path.GetPathRoot(Path.GetTempPath()));
        Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop, Environment.SpecialFolderOption.DoNotVerify));
    }

    /// <summary>A fresh settings folder holding the shipped settings files, set as the host sets it.</summary>
    public static string NewApp()
    {
        if (App != null) Directory.Delete(App, true);
        App = Path.Combine(Path.GetTempPath(), "dzui" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(App);
        foreach (string f in new[] { "properties.config", "cproperties.config" })
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, f), Path.Combine(App, f));
        File.WriteAllText(Path.Combine(App, "IxdeRoELUI.exe.config"), "<configuration><appSettings><add key=\"CompileDate\" value=\"2019-01-01\"/><add key=\"Version\" value=\"1.0.0\"/></appSettings></configuration>");
        Configuration config = ConfigurationManager.OpenExeConfiguration(typeof(VVSUIClass).Assembly.Location);
        foreach (var kv in new[] { "ParentModuleName=acad", "configPath=" + App, "SlowSpeedCutOff=60000", "acadexe=acad.exe", "CompileDate=2019-01-01", "Version=1.0.0" })
        {
            string[] p = kv.Split(new[] { '=' }, 2);
            config.AppSettings.Settings.Remove(p[0]);
            config.AppSettings.Settings.Add(p[0], p[1]);
        }
        config.Save();
        GblVal.LocalConfiguration = ConfigurationManager.OpenExeConfiguration(typeof(VVSUIClass).Assembly.Location);
        iutility.GblVal.AppPath = App;
        GblVal.MainTabIndex = 0; GblVal.brand = GblVal.klass = string.Empty;
        Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(GblVal.HKEY_CURRENT_USER_SETTINGS, false); // as on a machine where nothing ran yet
        return App;
    }

    /// <summary>Adds to App what the setup leaves for a trial installed daysAgo days ago: the
    /// installed files, LT.config, the .sys record and the HKCU / HKLM Install and Use values.</summary>
    public static void Trial(int daysAgo)
    {
        string install = GblVal.Encrypt(DateTime.Today.AddDays(-daysAgo).ToString("dd-MM-yyyy")), use = GblVal.Encrypt(DateTime.Today.ToString("dd-MM-yyyy"));
        var names = (string[])typeof(VVSUIClass).GetField("files2check", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        foreach (string n in names.Where(n => !File.Exists(Path.Combine(App, n)))) File.WriteAllText(Path.Combine(App, n), "");
        File.WriteAllText(Path.Combine(App, "ELLTCustomSettings.config"), "<CustomSettings/>");
        File.WriteAllText(Path.Combine(App, "IxdeRoEL.in"), App + "$CAD 2020$CAD\\R1");
        File.WriteAllText(Path.Combine(App, "IxdeRoELLT.config"), "<configuration><appSettings>" + string.Concat(
            "registered=false password= exported=false username= serialkey= email= phone= address= cadprogram=CAD companyname= expired=false registereddate= totaldays= backdate=false daysleft=30"
            .Split(' ').Select(kv => kv.Split('=')).Select(kv => "<add key=\"" + kv[0] + "\" value=\"" + kv[1] + "\"/>"))
            + "<add key=\"install\" value=\"" + install + "\"/><add key=\"use\" value=\"" + use + "\"/></appSettings></configuration>");
        GblVal.SerialiseObject(new IxdeRoRegistry { Install = install, Use = use, Registered = "false", TotalTrialDays = "30", WindowsUserName = Environment.UserDomainName + "\\" + Environment.UserName }, Path.Combine(App, "IxdeRoEL.sys"));
        Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(GblVal.HKEY_CURRENT_USER_SETTINGS, false);
        foreach (var key in new[] { Microsoft.Win32.Registry.CurrentUser.CreateSubKey(GblVal.HKEY_CURRENT_USER_SETTINGS),
            Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"Software\wow6432node\microsoft\windows\currentversion\uninstall\{E668335F-7CF8-4F4A-8C0E-AB8F387F81DB}") })
        {
            key.SetValue("Install", install);
            key.SetValue("Use", use);
            key.Close();
        }
    }

    /// <summary>Shows a new frmMain, runs script on its UI thread once shown, then closes it.</summary>
    public static void Run(Action<frmMain> script, Func<Form, bool> dialog = null)
    {
        OnUiThread(() =>
        {
            frmMain f = new frmMain();
            f.Shown += (s, e) => f.BeginInvoke((Action)(() => { try { script(f); } finally { f.Close(); } }));
            Application.Run(f);
        }, dialog);
    }

    public static void OnUiThread(Action body, Func<Form, bool> dialog = null)
    {
        List<string> boxes = Boxes = new List<string>();
        Exception error = null;
        Thread t = new Thread(() =>
        {
            ThreadExceptionEventHandler onError = (s, e) => { if (!(e.Exception is EntryPointNotFoundException)) error = error ?? e.Exception; };
            Application.ThreadException += onError;
            System.Windows.Forms.Timer watch = new System.Windows.Forms.Timer { Interval = 100 };
            watch.Tick += (s, e) =>
            {
                foreach (Form o in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (o.GetType().Name == "MessageBoxForm")
                    {
                        boxes.Add((string)o.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o));
                        o.Close();
                    }
                    else if (o.Modal && dialog != null && o.Visible && dialog(o)) { }
                }
            };
            watch.Start();
            try { body(); } catch (Exception ex) { error = ex; }
            watch.Dispose();
            Application.ThreadException -= onError;
        });
        t.SetApartmentState(ApartmentState.STA);
        t.Start();
        if (!t.Join(120000)) throw new TimeoutException("UI thread did not finish");
        if (error != null) throw new Exception("UI thread failed", error);
    }

    public static T Get<T>(object o, string name) =>
        (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);

    public static void Click(frmMain f, string handler) =>
        typeof(frmMain).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(object), typeof(EventArgs) }, null).Invoke(f, new object[] { null, EventArgs.Empty });

    public static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

    /// <summary>Answers a file dialog with path; true when o was one.</summary>
    public static bool FileDialog(Form o, string path)
    {
        ComboBox name = All(o).OfType<ComboBox>().FirstOrDefault(c => c.GetType() == typeof(ComboBox) && c.Text != "*.config");
        Button ok = All(o).OfType<Button>().FirstOrDefault(b => b.Text == "Open" || b.Text == "Save");
        if (name == null || ok == null) return false;
        name.Text = path;
        ok.PerformClick();
        return true;
    }

    /// <summary>The VALUE of ENV key in a settings file.</summary>
    public static string Setting(string file, string key)
    {
        var doc = new System.Xml.XmlDocument();
        doc.Load(file);
        return doc.DocumentElement.ChildNodes.OfType<System.Xml.XmlElement>().Where(n => n.GetAttribute("ENV") == key).Select(n => n.GetAttribute("VALUE")).FirstOrDefault();
    }
}
