/*
 * Validates a product name against a license library carried as an embedded resource of this
 * assembly. GetAssembly has readRes copy that resource to the user app-data folder, then reads the
 * copy back as bytes and loads it into the current AppDomain. CallValidate finds the library's
 * class by a name prefix and invokes its Validate method through reflection. ValidateBRANDdirektLT
 * turns every failure into false and deletes the extracted copy in its finally block, so the DLL
 * sits on disk only while the call runs.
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
    public class BRANDdirektLTValidateBL
    {

        #region Call Assembly Methods

        /// <summary>
        /// Returns the bool that the library's Validate method gives. A null assembly or any thrown
        /// exception yields false. The finally block deletes the same app-data path that
        /// GetAssembly wrote, whether validation passed, failed or threw.
        /// </summary>
        public static bool ValidateBRANDdirektLT(string CADProductName)
        {
            try
            {
                Assembly assembly = GetAssembly();


                if (assembly != null) return CallValidate(assembly, CADProductName);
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
                string fileName1 = Path.Combine(appDataPath, "IxdeRoELUI.dll");
                File.Delete(fileName1);
            }
        }


        /// <summary>
        /// Copies the manifest resource named "TelvaRix.BranddirektLT." plus fileName to desPath.
        /// Any existing file is removed first and a missing folder is created. An exception during
        /// the copy only closes the output, so callers learn whether it worked by checking
        /// File.Exists.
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

            FileStream curFile = null;
            try
            {
                curFile = chkFile.OpenWrite();

                Stream curStream = curAssembly.GetManifestResourceStream("TelvaRix.BranddirektLT." + fileName);

                byte[] curByte = new byte[0x1000];
                int readSize;

                // Read returns 0 only at the end of the stream. Each pass writes just readSize
                // bytes, so a short last block (for example 300 of 4096 bytes) is written as 300
                // bytes, not padded.
                while ((readSize = curStream.Read(curByte, 0, 0x1000)) > 0)
                {
                    curFile.Write(curByte, 0, readSize);
                }

                curFile.Close();
                curStream.Close();
            }
            catch (Exception e1)
            {
                if (curFile != null)
                    curFile.Close();
            }
        }

        private static Assembly GetAssembly()
        {
            AppDomainSetup setup = new AppDomainSetup();
            setup.ShadowCopyFiles = "true";
            AppDomain.CurrentDomain.SetShadowCopyFiles();
            AppDomain domain = AppDomain.CurrentDomain;

            string appDataPath = Vars.GetUserAppDataPath();

            string fileName = Path.Combine(appDataPath, "IxdeRoELUI.dll");

            // The resource comes from this running assembly, so the library must be embedded under
            // the prefix that readRes adds.
            Assembly curAssembly = Assembly.GetExecutingAssembly();
            readRes("IxdeRoELUI.dll", fileName, curAssembly);

            if (File.Exists(fileName))
            {
                Byte[] assemblyBytes = LoadAssembly.loadFile(fileName);
                // The assembly is loaded from a byte array rather than from the path, so no file
                // handle stays open on the DLL. That lets the finally block in
                // ValidateBRANDdirektLT delete it right afterwards.
                Assembly assembly = domain.Load(assemblyBytes, null);
                return assembly;
            }

            return null;
        }


        #endregion

        #region  Call Assembly Global Methods

        /// <summary>
        /// Matches the one class whose full name starts with the prefix, ignoring case.
        /// SingleOrDefault throws if two classes match, and a null match makes the FullName read
        /// throw. The caller turns both cases into false.
        /// </summary>
        private static bool CallValidate(Assembly assembly, string CADProductName)
        {
            string ValidateClassName = "brandui.RegisterBL";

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

            // Validate is bound as a public instance method on the runtime type and gets the
            // product name as its only argument. Its object result is converted with
            // Convert.ToBoolean.
            Type providerType = providerInstance.GetType();

            // Parameters and return values must always be of type Object.
            bool returnValue = Convert.ToBoolean(
                                    providerType.InvokeMember("Validate",
                                        BindingFlags.Public | BindingFlags.Instance | BindingFlags.InvokeMethod,
                                            null, providerInstance, new Object[] { CADProductName }));
            return returnValue;
        }

        #endregion


    }


}
