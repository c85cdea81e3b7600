/*
 * The register program the trial dialogs and the maintenance window start (<CAD folder>\IxdeRoRegisterEL.exe):
 * it opens the registration form through VVSUIClass.RegisterProductStartMenu. The setup puts it in the CAD
 * folder beside the 003 build, which it installs as IxdeRoELUI.exe with its IxdeRoELUI.exe.config (configPath =
 * the install folder); the 003 assembly is loaded from that file, so its appSettings are read from that .config.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace IxdeRoRegisterEL
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            // The folder is taken from the exe's own path with '/' for '\': Mono keeps "<CAD folder>\IxdeRoRegisterEL.exe",
            // as the trial dialog starts it, as one name and would look in the folder above.
            string folder = Path.GetDirectoryName(typeof(Program).Assembly.Location.Replace('\\', '/'));
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) => new AssemblyName(e.Name).Name == "DordeZa"
                ? Assembly.LoadFrom(Path.Combine(folder, "IxdeRoELUI.exe")) : null;
            Register();
        }

        [MethodImpl(MethodImplOptions.NoInlining)] // DordeZa is resolved when this is compiled, after the handler is set
        static void Register()
        {
            DordeZa.VVSUIClass.RegisterProductStartMenu();
        }
    }
}
