using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using psluninst;
using Xunit;

namespace Uninst.Tests
{
    public class UninstTests : IDisposable
    {
        const string UninstKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\IxdeRo EL Ver 1.0.0";
        readonly string dir = Path.Combine(Path.GetTempPath(), "uninst-" + Guid.NewGuid().ToString("N"));
        readonly string root = @"SOFTWARE\UninstT" + Guid.NewGuid().ToString("N");

        // The child (this test assembly is an exe): runs the uninstaller's Program.Main in the private registry
        // and HOME the test gives it, presses Avinstallera, answers Ja, closes each message box and prints its text.
        static void Main(string[] args)
        {
            Console.OutputEncoding = new UTF8Encoding(false);
            if (args[0] == "prepare") // in a process of its own, so that Mono has written the keys before the uninstaller reads them
            {
                if (args[1] != "-") Set(Registry.LocalMachine, UninstKey, "UnstLogPath", args[1]);
                foreach (string product in args.Skip(2)) // <HKLM key of a CAD product>=<its folder>: a product with one profile
                {
                    string[] p = product.Split('=');
                    Set(Registry.LocalMachine, p[0], "ProductName", "Cad");
                    Set(Registry.LocalMachine, p[0], "Location", p[1]);
                    Set(Registry.CurrentUser, p[0] + @"\Profiles\X\General", "ACAD", @"C:\cad;C:\IxdeRo EL\Support");
                }
                return;
            }
            AppDomain.CurrentDomain.ProcessExit += (s, e) => Console.WriteLine("key:" + (Registry.LocalMachine.OpenSubKey(UninstKey) != null) + " product:" + Vars.InstalledProductName
                + string.Concat(args.Skip(2).Select(p => " acad:" + Get(p.Split('=')[0] + @"\Profiles\X\General", "ACAD"))));
            var click = new Timer { Interval = 300, Enabled = true };
            click.Tick += (s, e) =>
            {
                var f = Application.OpenForms.Cast<Form>().ToArray();
                if (f.Length != 1 || !(f[0] is frm_pslUninstall) || !f[0].Visible) return;
                click.Stop();
                ((Button)f[0].Controls.Find("btn_UnInstall", true)[0]).PerformClick();
            };
            CloseBoxes();
            typeof(frm_pslUninstall).Assembly.EntryPoint.Invoke(null, null);
        }

        // Answers Ja to frmYesNo and closes each message box on this thread, printing the first line of its text.
        static Timer CloseBoxes()
        {
            var close = new Timer { Interval = 100, Enabled = true };
            close.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                    if (f is frmYesNo) f.DialogResult = DialogResult.Yes;
                    else if (f.GetType().Name == "MessageBoxForm")
                    {
                        Console.WriteLine("box:" + f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f).ToString().Split('\n')[0]);
                        f.Close();
                    }
            };
            return close;
        }

        string Run(string logPath, params string[] products)
        {
            Child("prepare", logPath, products);
            return Child("run", logPath, products);
        }

        string Child(string mode, string logPath, string[] products)
        {
            var psi = new ProcessStartInfo("mono", string.Join(" ", new[] { new Uri(typeof(UninstTests).Assembly.CodeBase).LocalPath, mode, logPath }.Concat(products).Select(a => "\"" + a + "\"")))
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, StandardOutputEncoding = Encoding.UTF8 };
            psi.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(dir, "reg");
            psi.EnvironmentVariables["HOME"] = Path.Combine(dir, "home");
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var p = Process.Start(psi))
            {
                var output = p.StandardOutput.ReadToEndAsync();
                if (!p.WaitForExit(60000)) p.Kill();
                // Without the install log key (logPath "-") the uninstall fails, with exit code 1.
                Assert.True(p.HasExited && p.ExitCode == (mode == "run" && logPath == "-" ? 1 : 0), "uninstaller did not end: " + p.StandardError.ReadToEnd());
                return output.Result.Replace("\r", "");
            }
        }

        string Make(string rel, string text = "x")
        {
            string path = Path.Combine(dir, rel);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void UninstallJob_DeletesListedFilesAddOnFilesKeyAndShortcut()
        {
            foreach (var f in new[] { @"inst/IxdeRoELUI.exe", @"inst/sub/a.dll", @"inst/keep.txt", "home/Desktop/IxdeRo EL Ver 1.0.0.lnk" }) Make(f);
            foreach (var f in new[] { "CADdirektELUI.dll", "ELdirekt.cuix", "acad.exe" }) { Make("cad1/" + f); Make("cad2/" + f); }
            Make("inst/IxdeRoEL.in", dir + "/cad1$P1$" + root + "\\AutoCAD\\R1\\ACAD-1\r\n" + dir + "/cad2$P2$" + root + "\\AutoCAD\\R1\\ACAD-2\r\n");
            string log = Make("inst/IxdeRoEL.log", "IxdeRoELUI.exe\r\nsub\\a.dll\r\nmissing.dll\r\n");

            // Mono has no WMI: Regfun.GetUsers shows its exception once a product, then the job goes on.
            string wmi = "box:System.NotImplementedException: The method or operation is not implemented.\n";
            Assert.Equal(wmi + wmi + "box:Applikationen är avinstallerad.\nkey:False product:P2 acad:C:\\cad acad:C:\\cad\n",
                Run(log, root + @"\AutoCAD\R1\ACAD-1=" + dir + "/cad1", root + @"\AutoCAD\R1\ACAD-2=" + dir + "/cad2"));
            var left = new[] { "inst", "cad1", "cad2", "home" }.SelectMany(d => Directory.GetFiles(Path.Combine(dir, d), "*", SearchOption.AllDirectories))
                .Select(f => f.Substring(dir.Length + 1)).Where(f => !f.StartsWith("home/.mono/")).OrderBy(f => f, StringComparer.Ordinal);
            Assert.Equal(new[] { "cad1/acad.exe", "cad2/acad.exe", "inst/IxdeRoEL.in", "inst/keep.txt" }, left);
        }

        [Theory]
        [InlineData("key", "Error: Saknar installations LOG fil. Avisntallation misslyckades")]
        [InlineData("log", "Saknar installations LOG fil. Några filer kunde inte avinstalleras.")]
        [InlineData("in", "Några filer har blivit modifierade eller raderade.")]
        public void MissingInput_EndsWithItsMessage(string missing, string message)
        {
            string log = Path.Combine(dir, "inst", "IxdeRoEL.log");
            if (missing == "in") Make("inst/IxdeRoEL.log", "keep.txt\r\n");
            Make("inst/keep.txt");
            Assert.Equal("box:" + message + "\nkey:" + (missing != "key") + " product:\n", Run(missing == "key" ? "-" : log));
            Assert.True(File.Exists(Path.Combine(dir, "inst", "keep.txt")));
        }

        static void Set(RegistryKey hive, string key, string name, string value)
        {
            using (var k = hive.CreateSubKey(key)) k.SetValue(name, value);
        }

        static string Get(string key, string name)
        {
            using (var k = Registry.CurrentUser.OpenSubKey(key)) return k.GetValue(name) as string;
        }

        [Fact]
        public void DoAutoCAD_ListsTheSiblingProductsThatHaveNameAndFolder()
        {
            Set(Registry.LocalMachine, root + @"\AutoCAD\R18.2\A", "ProductName", "Cad A");
            Set(Registry.LocalMachine, root + @"\AutoCAD\R18.2\A", "Location", " /cad/a ");
            Set(Registry.LocalMachine, root + @"\AutoCAD\R18.2\B", "ProductName", "Cad B");
            Set(Registry.LocalMachine, root + @"\progeCAD\R11\C", "CurDir", "/cad/progeCAD 11");
            int before = Vars.acadList.Count;
            var reg = new Regfun();
            reg.doAutoCAD(root + @"\AutoCAD\R18.2\B");
            reg.doAutoCAD(root + @"\progeCAD\R11\C");
            reg.doAutoCAD(root + @"\Missing\R1\X");
            var rows = Vars.acadList.Cast<string[]>().Skip(before).Select(r => r[0] + "|" + r[1] + "|" + r[2].ToLowerInvariant());
            Assert.Equal(new[] { "Cad A|/cad/a|" + (root + @"\AutoCAD\R18.2\A").ToLowerInvariant(),
                "progeCAD 11|/cad/progeCAD 11|" + (root + @"\progeCAD\R11\C").ToLowerInvariant() }, rows);
        }

        [Fact]
        public void DoUnInstall_DropsOnlyTheAddOnsSearchPaths()
        {
            string acad = root + @"\AutoCAD\R18.2\A", proge = root + @"\progeCAD\R11\C", wow = root + @"\AutoCAD\R19.0\B";
            Set(Registry.CurrentUser, acad + @"\Profiles\P1\General", "ACAD", @"C:\cad\support;;C:\Program Files\IxdeRo EL\Support;C:\ixdero el\lisp;C:\cad\fonts");
            Set(Registry.CurrentUser, acad + @"\Profiles\P2\General", "Other", "x");
            Set(Registry.CurrentUser, proge + @"\Profiles\P\Config", "SRCHPATH", @"C:\pc;C:\IxdeRo EL\x");
            Set(Registry.CurrentUser, proge + @"\Profiles\P\Config", "MENUPATH", @"C:\IxdeRo EL\m");
            Set(Registry.CurrentUser, wow + @"\Profiles\P\General", "ACAD", @"C:\a;C:\IxdeRo EL");
            using (CloseBoxes()) // Regfun.GetUsers shows that Mono has no WMI
                foreach (string key in new[] { acad, proge, @"SOFTWARE\Wow6432Node\" + wow.Substring(9) })
                    new Regfun().doUnInstall("", key);
            Assert.Equal(@"C:\cad\support;C:\cad\fonts", Get(acad + @"\Profiles\P1\General", "ACAD"));
            Assert.Null(Get(acad + @"\Profiles\P2\General", "ACAD"));
            Assert.Equal(@"C:\pc", Get(proge + @"\Profiles\P\Config", "SRCHPATH"));
            Assert.Equal("", Get(proge + @"\Profiles\P\Config", "MENUPATH"));
            Assert.Equal(@"C:\a", Get(wow + @"\Profiles\P\General", "ACAD"));
        }

        // Another user's profile: a path under the admin's AppData, written as Windows writes it, gets that user's name.
        [Fact]
        public void OtherUsersProfile_GetsItsOwnNameInAppDataPaths()
        {
            string key = root + @"\AutoCAD\R18.2\A";
            using (var k = Registry.Users.CreateSubKey(@"other\" + key + @"\Profiles\P\General"))
                k.SetValue("ACAD", @"C:\Users\" + Environment.UserName + @"\AppData\Roaming\s;C:\IxdeRo EL\x");
            typeof(Regfun).GetMethod("doAllprofilesLocalUsers", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new[] { "P" }, "other", key });
            using (var k = Registry.Users.OpenSubKey(@"other\" + key + @"\Profiles\P\General"))
                Assert.Equal(@"C:\Users\other\AppData\Roaming\s", k.GetValue("ACAD"));
            Registry.Users.DeleteSubKeyTree(@"other\" + root, false);
        }

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(root, false);
            Registry.LocalMachine.DeleteSubKeyTree(root, false);
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }
    }
}
