/*
 * STAND-IN for the CAD program that loads the add-in (the host). It does the host's part and no
 * more: it points the appSettings of DordeZa.dll.config at a folder of installed settings files
 * and calls VVSUIClass.RunUI(), as the CAD program's menu does.
 * Usage: CadHost.exe <settings folder> [ParentModuleName]
 */
using System;
using System.Configuration;
using System.IO;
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
            VVSUIClass.RunUI();
        }

        static void Set(Configuration config, string key, string value)
        {
            config.AppSettings.Settings.Remove(key);
            config.AppSettings.Settings.Add(key, value);
        }
    }
}
