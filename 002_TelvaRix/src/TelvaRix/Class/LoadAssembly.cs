using System;
using System.IO;
using System.Reflection;

namespace TelvaRix.Class
{
    public class LoadAssembly
    {
        public static byte[] loadFile(string filename)
        {
            FileStream sourceStream = new FileStream(filename, FileMode.Open);
            byte[] buffer = new byte[(int)sourceStream.Length];
            sourceStream.Read(buffer, 0, buffer.Length);

            sourceStream.Close();
            sourceStream = null;
            return buffer;
        }

        static Assembly dordeZa;

        /// <summary>
        /// AssemblyResolve handler App installs: no install writes a DordeZa.dll, so DordeZa is
        /// loaded once from the UI build the setup carries as TelvaRix.Class.IxdeRoELUI.dll.
        /// </summary>
        public static Assembly resolveDordeZa(object sender, ResolveEventArgs args)
        {
            if (new AssemblyName(args.Name).Name != "DordeZa") return null;
            if (dordeZa == null)
            {
                Stream stream = typeof(LoadAssembly).Assembly.GetManifestResourceStream("TelvaRix.Class.IxdeRoELUI.dll");
                byte[] buffer = new byte[(int)stream.Length];
                stream.Read(buffer, 0, buffer.Length);
                stream.Close();
                dordeZa = Assembly.Load(buffer);
            }
            return dordeZa;
        }
    }
}
