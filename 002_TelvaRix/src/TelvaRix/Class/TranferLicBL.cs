/*
 * Drives a license library named Vars.vvsfilename + "UI.dll", embedded under the "TelvaRix.Class."
 * resource prefix. GetAssembly copies that resource to the user app-data folder and loads its
 * bytes into the current AppDomain. ValidateVVSdirekt, Serialise and DeSerialise then invoke
 * TranslateLicense, Serialise or DeSerialise on the ELdirektUI.RegisterBL class, each passing a
 * .sys path in Vars.IxdeRopath. Each of the three deletes the extracted DLL in a finally block.
 * Serialise acts only when the vvsfilename .sys file is missing, and DeSerialise only when the
 * eldirektfilename .sys file exists.
 */
using System;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.ServiceProcess;
using System.Management;
using System.Timers;



namespace TelvaRix.Class
{
    public class TranferLicBL
    {
        #region Call Assembly Methods

        /// <summary>
        /// The .sys path goes to TranslateLicense as a third argument. A null assembly or any
        /// exception, including a failed extraction, gives false.
        /// </summary>
        public static bool ValidateVVSdirekt(string OldCADProductName, string NewCADProductName)
        {
            try
            {
                Assembly assembly =GetAssembly();

                FileInfo sysFile = new FileInfo(Vars.IxdeRopath + "\\" + Vars.vvsfilename + ".sys");
                if (assembly != null) return CallValidate(assembly, OldCADProductName, NewCADProductName, sysFile.FullName);
                else
                {
                    return false;
                }
            }
            catch (Exception exc)
            {
                return false;
            }
            finally
            {
                string appDataPath = Vars.GetUserAppDataPath();
                string fileName1 = Path.Combine(appDataPath, Vars.vvsfilename + "UI.dll");
                File.Delete(fileName1);
            }
        }




        /// <summary>
        /// Does nothing when the .sys file already exists. Errors are shown in a message box rather
        /// than returned.
        /// </summary>
        public static void Serialise()
        {
            string appDataPath = Vars.GetUserAppDataPath();
            FileInfo sysFile = new FileInfo(Vars.IxdeRopath + "\\" + Vars.vvsfilename + ".sys");

            if (sysFile.Exists)
            {
            }
            else
            {
                try
                {
                    
                    Assembly assembly = GetAssembly();
                    if (!sysFile.Directory.Exists)
                    {
                        sysFile.Directory.Create();
                    }

                    if (assembly != null)
                        CallSerialise(assembly, sysFile.FullName);
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.Message);
                }
                finally
                {
                    // Checking File.Exists first means a serialise that wrote nothing does not
                    // make SetAttributes throw inside the finally block.
                    if (File.Exists(sysFile.FullName)) File.SetAttributes(sysFile.FullName, FileAttributes.Hidden);
                    string fileName1 = Path.Combine(appDataPath, Vars.vvsfilename + "UI.dll");
                    File.Delete(fileName1);
                }
            }
        }

        /// <summary>
        /// Uses the eldirektfilename .sys file, not the vvsfilename one, and does nothing when that
        /// file is absent.
        /// </summary>
        public static void DeSerialise()
        {
            FileInfo sysFile = new FileInfo(Vars.IxdeRopath + "\\" + Vars.eldirektfilename + ".sys");

            if (!sysFile.Exists)
            {
            }
            else
            {
                try
                {
                    Assembly assembly = GetAssembly();
                    if (!sysFile.Directory.Exists)
                    {
                        sysFile.Directory.Create();
                    }

                    if (assembly != null)
                        CallDeSerialise(assembly, sysFile.FullName);
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.Message);
                }
                finally
                {
                    // Hides the .sys file again after the library has read it, then removes the
                    // extracted DLL.
                    File.SetAttributes(sysFile.FullName, FileAttributes.Hidden);
                    string fileName1 = Path.Combine(Vars.GetUserAppDataPath(), Vars.vvsfilename + "UI.dll");
                    File.Delete(fileName1);
                }
            }
        }

        /// <summary>
        /// Copies the resource "TelvaRix.Class." plus fileName to desPath in 4096-byte blocks.
        /// Unlike the readRes copies in the other validate classes, any exception propagates, and
        /// each public method here catches it. The using blocks close both streams on every path.
        /// </summary>
        private static void readRes(string fileName, string desPath, Assembly curAssembly)
        {
            FileInfo chkFile = new FileInfo(desPath);

            if (chkFile.Exists)
            {
                chkFile.Delete();
            }
            if (!chkFile.Directory.Exists)
            {
                chkFile.Directory.Create();
            }

            using (FileStream curFile = chkFile.OpenWrite())
            using (Stream curStream = curAssembly.GetManifestResourceStream("TelvaRix.Class." + fileName))
            {
                byte[] curByte = new byte[0x1000];
                int readSize;

                while ((readSize = curStream.Read(curByte, 0, 0x1000)) > 0)
                {
                    curFile.Write(curByte, 0, readSize);
                }

                curFile.Close();
                curStream.Close();
            }
        }

        /// <summary>
        /// Returns null only when no DLL file exists after readRes. A copy failure surfaces as an
        /// exception instead.
        /// </summary>
        private static Assembly GetAssembly()
        {
            AppDomainSetup setup = new AppDomainSetup();
            setup.ShadowCopyFiles = "true";
            AppDomain.CurrentDomain.SetShadowCopyFiles();
            AppDomain domain = AppDomain.CurrentDomain;

            string appDataPath = Vars.GetUserAppDataPath();
           string fileName = Path.Combine(appDataPath, Vars.vvsfilename + "UI.dll");

            Assembly curAssembly = Assembly.GetExecutingAssembly();
            readRes(Vars.vvsfilename + "UI.dll", fileName, curAssembly);
          

         

            if (File.Exists(fileName))
            {
                Byte[] assemblyBytes =LoadAssembly.loadFile(fileName);
                Assembly assembly = domain.Load(assemblyBytes, null);
                return assembly;
            }

            return null;
        }

        #endregion

        #region  Call Assembly Global Methods

        /// <summary>
        /// Requires exactly one class whose full name starts with ELdirektUI.RegisterBL, ignoring
        /// case. TranslateLicense receives the old name, the new name and the .sys path, in that
        /// order.
        /// </summary>
        private static bool CallValidate(Assembly assembly , string OldCADProductName, string NewCADProductName, string filename)
        {
            string ValidateClassName = "ELdirektUI.RegisterBL";

            Type providerClass =
                assembly.GetTypes().
                Cast<Type>().
               Where(t => t.IsClass && t.FullName.ToLower().StartsWith(ValidateClassName.ToLower())).
               SingleOrDefault();

            ValidateClassName = providerClass.FullName;

            object providerInstance = assembly.CreateInstance(ValidateClassName);

            if (providerInstance == null)
            {
                return false;
            }

            Type providerType = providerInstance.GetType();

            // Parameters and return values must always be of type Object.
            bool returnValue = Convert.ToBoolean(
                                    providerType.InvokeMember("TranslateLicense",
                                        BindingFlags.Public | BindingFlags.Instance | BindingFlags.InvokeMethod,
                                            null, providerInstance, new Object[] { OldCADProductName, NewCADProductName , filename}));
            return returnValue;
        }


        /// <summary>
        /// The expiry string uses dd-MM-yyyy, so the seventh of March gives "07-03-" followed by
        /// the year. It is passed through Vars.Encrypt together with the target path.
        /// </summary>
        private static bool CallSerialise(Assembly assembly, string filename)
        {
            string ValidateClassName = "ELdirektUI.RegisterBL";

            Type providerClass =
                assembly.GetTypes().
                Cast<Type>().
               Where(t => t.IsClass && t.FullName.ToLower().StartsWith(ValidateClassName.ToLower())).
               SingleOrDefault();

            ValidateClassName = providerClass.FullName;

            object providerInstance = assembly.CreateInstance(ValidateClassName);

            if (providerInstance == null)
            {
                return false;
            }

            Type providerType = providerInstance.GetType();

            // Parameters and return values must always be of type Object.

            DateTime curDate = DateTime.Now;
            string expityDate = curDate.ToString("dd-MM-yyyy");
            bool returnValue = Convert.ToBoolean(
                                    providerType.InvokeMember("Serialise",
                                        BindingFlags.Public | BindingFlags.Instance | BindingFlags.InvokeMethod,
                                            null, providerInstance, new Object[] { filename, Vars.Encrypt(expityDate) }));
            return returnValue;
        }

        /// <summary>
        /// DeSerialise is invoked with the .sys path as its only argument, and its object result is
        /// converted to bool.
        /// </summary>
        private static bool CallDeSerialise(Assembly assembly, string filename)
        {
            string ValidateClassName = "ELdirektUI.RegisterBL";

            Type providerClass =
                assembly.GetTypes().
                Cast<Type>().
               Where(t => t.IsClass && t.FullName.ToLower().StartsWith(ValidateClassName.ToLower())).
               SingleOrDefault();

            ValidateClassName = providerClass.FullName;

            object providerInstance = assembly.CreateInstance(ValidateClassName);

            if (providerInstance == null)
            {
                return false;
            }

            Type providerType = providerInstance.GetType();

            // Parameters and return values must always be of type Object.

            DateTime curDate = DateTime.Now;
            string expityDate = curDate.ToShortDateString();
            bool returnValue = Convert.ToBoolean(
                                    providerType.InvokeMember("DeSerialise",
                                        BindingFlags.Public | BindingFlags.Instance | BindingFlags.InvokeMethod,
                                            null, providerInstance, new Object[] { filename}));
            return returnValue;
        }

        #endregion

    }


}
