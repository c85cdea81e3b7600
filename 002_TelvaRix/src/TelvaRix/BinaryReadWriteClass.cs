/*
 * Saves the current user's registry serial key to a file and reads it back. WriteBinary reads
 * SerialKey under Vars.HKEY_CURRENT_USER_SETTINGS, passes it through GblVal.Encrypt and writes the
 * result with a BinaryWriter. ReadBinary reads a single length-prefixed string from the start of
 * the file and returns it as stored, without decoding it.
 */
using DordeZa;
using Microsoft.Win32;
using System;
using System.IO;
using System.Text;

namespace TelvaRix
{
    public class BinaryReadWriteClass
    {
        public void WriteBinary(string cdefilename)
        {
            try
            {
                RegistryKey rk = Registry.CurrentUser;
                // CreateSubKey opens the key or creates it, so rk is a usable key for the GetValue
                // calls that follow.
                rk = rk.CreateSubKey(Vars.HKEY_CURRENT_USER_SETTINGS);
                String serialNumber = String.Empty;
                // If SerialKey is absent, serialNumber stays empty and that empty value is still
                // encrypted and written.
                if (rk.GetValue("SerialKey") != null)
                {
                    serialNumber = (String)rk.GetValue("SerialKey");
                }
                //Create the file.
                string file = cdefilename;
                var theEncoding = System.Text.Encoding.ASCII;
                // FileMode.Create truncates any existing file, so each call replaces the previous
                // contents.
                using (BinaryWriter writer = new BinaryWriter(File.Open(file, FileMode.Create)))
                {
                    writer.Write(GblVal.Encrypt(serialNumber));                 
                }

                Console.WriteLine("Data Written!");
                Console.WriteLine();

            }
            catch (IOException e)
            {
                Console.WriteLine("Error: {0}", e.Message);
            }

        }


        public String ReadBinary(string filename)
        {
            var str = String.Empty;
            Console.WriteLine("Binary Reader");
            string file = filename;
            if (File.Exists(file))
            {
                using (BinaryReader reader = new BinaryReader(File.Open(file, FileMode.Open)))
                {
                    try
                    {

                        // Reads up to four bytes only to test that the file is not empty. A
                        // zero-byte file skips the read and returns an empty string.
                        var bytes = new byte[4];
                        var readBytes = reader.Read(bytes, 0, 4);
                        if (readBytes != 0)
                        {
                        // The probe consumed bytes, so the stream is rewound so that ReadString
                        // starts at the length prefix.
                        reader.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);
                            var datastring = reader.ReadString();
                            str = datastring;

                        }
                    }
                    catch (IOException e)
                    {
                        Console.WriteLine("Error: {0}", e.Message);
                    }
                }
            }
            return str;
        }
    }
}
