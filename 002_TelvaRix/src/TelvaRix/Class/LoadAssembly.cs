using System.IO;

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
    }
}
