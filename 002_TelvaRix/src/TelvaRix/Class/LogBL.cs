/*
 * Appends one timestamped line to the install log in Vars.IxdeRopath. When that path is empty, or
 * when the first write throws, the line goes to a fallback file in the executable's startup
 * folder.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;


namespace TelvaRix.Class
{
    public class LogBL
    {
        public static void WriteLog(string msg)
        {
            string logFilename = string.Empty;

            // Only an exactly empty string selects the fallback here. Any other value, even one
            // naming a folder that does not exist, is tried first and reaches the catch block on
            // failure.
            if (Vars.IxdeRopath == string.Empty)
            {
                logFilename = System.Windows.Forms.Application.StartupPath + "\\Installlog_AccessChk.txt";
            }
            else
            {
                logFilename = Vars.IxdeRopath + "\\InstallLog.txt";
            }

            try
            {
                using (FileStream fs = new FileStream(logFilename, FileMode.Append))
                {
                    using (StreamWriter sw = new StreamWriter(fs, Encoding.UTF8))
                    {
                        // The leading Environment.NewLine plus WriteLine's own line ending leave a
                        // blank line before each entry. The stamp uses the pattern dd-MM-yyyy
                        // HH:mm:ss, followed by a space and the message.
                        sw.WriteLine(Environment.NewLine + DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss") + " " + msg);
                    }
                }
            }
            catch (Exception ex)
            {
                // The fallback write has no catch of its own, so if it also fails, its exception
                // leaves WriteLog.
                logFilename = System.Windows.Forms.Application.StartupPath + "\\Installlog_AccessChk.txt";

                using (FileStream fs = new FileStream(logFilename, FileMode.Append))
                {
                    using (StreamWriter sw = new StreamWriter(fs, Encoding.UTF8))
                    {
                        sw.WriteLine(Environment.NewLine + DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss") + " " + msg);
                    }
                }
            }
        }
    }
}
