/*
 * STAND-IN for the CAD program that loads the add-in (the host). It does the host's part and no
 * more: it points the appSettings of DordeZa.dll.config at a folder of installed settings files
 * and calls the VVSUIClass entry point the CAD program's menu calls (default RunUI), keeps the
 * message loop while a form it opened is open, and prints the environment SetDefaultSettings pushed.
 * Usage: CadHost.exe <settings folder> [ParentModuleName]
 *        [RunUI | RunUI,<tab>,<brand>,<klass> | RegisterProduct | SetDefaultSettings | ShowPDFfile | Command1]
 */
using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using DordeZa;

namespace CadHost
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            string folder = Path.GetFullPath(args.Length > 0 ? args[0] : ".");
            Configuration config = ConfigurationManager.OpenExeConfiguration(typeof(VVSUIClass).Assembly.Location);
            Set(config, "ParentModuleName", args.Length > 1 ? args[1] : "acad");
            Set(config, "configPath", folder);
            Set(config, "SlowSpeedCutOff", "60000");
            Set(config, "acadexe", "acad.exe");
            Set(config, "CompileDate", "2019-01-01");
            Set(config, "Version", "1.0.0");
            Set(config, "mainformx", "100");
            Set(config, "mainformy", "100");
            config.Save(ConfigurationSaveMode.Modified);
            string[] entry = (args.Length > 2 ? args[2] : "RunUI").Split(',');
            switch (entry[0])
            {
                case "RunUI":
                    if (entry.Length > 3) VVSUIClass.RunUI(int.Parse(entry[1]), entry[2], entry[3]);
                    else VVSUIClass.RunUI();
                    break;
                case "RegisterProduct": VVSUIClass.RegisterProduct(); break;
                case "SetDefaultSettings":
                    VVSUIClass.SetDefaultSettings();
                    foreach (var env in iutility.DLLWraper.Env) Console.WriteLine(env.Key + "=" + env.Value);
                    break;
                case "ShowPDFfile": VVSUIClass.ShowPDFfile(); break;
                case "Command1": VVSUIClass.Command1(); break;
                default: Console.Error.WriteLine("Unknown entry point: " + entry[0]); return;
            }
            if (Application.OpenForms.Count > 0) Application.Run(Application.OpenForms[0]);
        }

        static void Set(Configuration config, string key, string value)
        {
            config.AppSettings.Settings.Remove(key);
            config.AppSettings.Settings.Add(key, value);
        }
    }
}
