using System;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Reflection;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Management;
using System.Configuration;
using System.Security.Cryptography;

namespace TelvaRix
{
    public static class UpdaterBL
    {
        public static System.IO.FileInfo IxdeRoVVSPath;

        public static UpdateStatus CheckForUpdate(Action<Version, Version, XDocument> showUpdateDialog)
        {



            try
            {
                string[] output = GetRegisterKey(System.IO.Path.GetDirectoryName(Application.ExecutablePath));

                bool isICAD = false;

                Version installed;
                if (output.First().ToLower().Contains("progecad"))
                {
                    Process[] p = Process.GetProcesses();
                    foreach (Process item in p)
                    {
                        if (item.ProcessName == "icad")
                        {
                            return UpdateStatus.CloseCADApp;
                        }
                    }

                    var majorMinorOnlyACAD = ReadValue(Registry.LocalMachine, output.Last(), "Version number");

                    installed = new Version(majorMinorOnlyACAD);
                    isICAD = true;
                }
                else
                {

                    Process[] p = Process.GetProcesses();
                    foreach (Process item in p)
                    {
                        if (item.ProcessName == "acad")
                        {
                            return UpdateStatus.CloseCADApp;
                        }
                    }
                }


                var currentFileVersion = Assembly.GetExecutingAssembly().GetName().Version;
                var majorMinorOnly = new Version(currentFileVersion.ToString().Split('.')[0] + "." + currentFileVersion.ToString().Split('.')[1] + "." + currentFileVersion.ToString().Split('.')[2]);
                var client = new WebClient();
                client.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                var xml = client.DownloadString(Properties.Settings.Default.RemoteManifest);

                var manifest = XDocument.Parse(xml);



                var date = (string)manifest.Root.Element("date");
                var dateParsed = DateTime.Parse(date);

                var setup_date = (string)manifest.Root.Element("setup_date");
                Vars.new_setup_download_link = (string)manifest.Root.Element("setup_download_link");


                FileInfo fi = new System.IO.FileInfo(UpdaterBL.IxdeRoVVSPath.FullName.Replace("IxdeRoEL.in", "IxdeRoELUI.exe"));

                if (!File.Exists(fi.FullName))
                {

                    File.Copy(fi.FullName.Replace(".exe", ".dll"), fi.FullName);

                }

                var config = ConfigurationManager.OpenExeConfiguration(UpdaterBL.IxdeRoVVSPath.FullName.Replace("IxdeRoEL.in", "IxdeRoELUI.exe"));

                var lastupdatefileversion = "";
                var lastupdateversion = "";

                if (File.Exists(config.FilePath))
                {
                    lastupdatefileversion = config.AppSettings.Settings["CompileDate"].Value;
                    lastupdateversion = config.AppSettings.Settings["Version"].Value;
                }
                Version webserverVersion = null;

                if (isICAD)
                {
                    Vars.SetupVersionFoundinWebserver = (string)manifest.Root.Element("icad_version");

                    webserverVersion = new Version((string)manifest.Root.Element("icad_version"));

                }
                else
                {
                    Vars.SetupVersionFoundinWebserver = (string)manifest.Root.Element("acad_version");

                    webserverVersion = new Version((string)manifest.Root.Element("acad_version"));

                }


                majorMinorOnly = new Version(lastupdateversion);


                if (webserverVersion > majorMinorOnly && DateTime.Parse(lastupdatefileversion) < dateParsed)
                {

                    var IsDonwloadInDDE = ValidateUpdatesDownload(webserverVersion, majorMinorOnly);

                    return IsDonwloadInDDE;

                }

                else if (DateTime.Parse(lastupdatefileversion) < DateTime.Parse(setup_date))
                {

                    var IsDonwloadInDDE = ValidateUpdatesDownloadSetup(webserverVersion, majorMinorOnly);

                    return IsDonwloadInDDE;

                }
                else if (DateTime.Parse(lastupdatefileversion) < dateParsed)
                {

                    var IsDonwloadInDDE = ValidateUpdatesDownloadExpired(webserverVersion, majorMinorOnly);

                    if (IsDonwloadInDDE == UpdateStatus.NewVersionAvailable)
                    {

                        showUpdateDialog(majorMinorOnly, webserverVersion, manifest);
                        return UpdateStatus.NewVersionAvailable;
                    }
                    else
                    {

                        return IsDonwloadInDDE;
                    }

                }
                else
                {
                    return UpdateStatus.NoUpdate;

                }
            }
            catch (WebException webEx)
            {
                Trace.WriteLine(webEx);
                return UpdateStatus.ConnectionError;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);

                return UpdateStatus.UpdateFailed;

            }
        }

        private static UpdateStatus ValidateUpdatesDownload(Version webserverVersion, Version appVersion)
        {
            string settings = Vars.HKEY_CURRENT_USER_SETTINGS;

            DordeZa.Secure sec = new DordeZa.Secure();

            sec.globalPath = settings;

            var totalDays = sec.dayDifPutPresent_3year();

            if (totalDays.ToLower() != "error")
            {



                if (totalDays.ToLower() == "expired")
                {
                    return UpdateStatus.ProductExpired;


                }
                else if (Convert.ToInt32(totalDays) - 30 <= 0)
                {
                    return UpdateStatus.ProductExpired;


                }
                else
                {
                    var array = UnInstallWindow.getInstance().GetSubscriptionsVersionFromDll();



                    var installMode = DordeZa.GblVal.IxdeRoReg.TotalDays;



                    if (webserverVersion.Major > appVersion.Major)//new major version
                    {
                        if (array.Length == 0 && Convert.ToInt32(installMode) == 3650)
                        {
                            return UpdateStatus.PerpetualWithoutSubscription;

                        }
                        else
                        {


                            return UpdateStatus.NewSetupWithinSubscription;

                        }




                    }
                    else//new minor version
                    {
                        return UpdateStatus.ChangeVersion;

                    }



                }
            }

            return UpdateStatus.UpdateFailed;

        }

        private static UpdateStatus ValidateUpdatesDownloadSetup(Version webserverVersion, Version appVersion)
        {
            string settings = Vars.HKEY_CURRENT_USER_SETTINGS;

            DordeZa.Secure sec = new DordeZa.Secure();

            sec.globalPath = settings;

            var totalDays = sec.dayDifPutPresent_3year();

            if (totalDays.ToLower() != "error")
            {



                if (totalDays.ToLower() == "expired")
                {
                    return UpdateStatus.ProductExpired;


                }
                else if (Convert.ToInt32(totalDays) - 30 <= 0)
                {
                    return UpdateStatus.ProductExpired;


                }
                else
                {
                    var array = UnInstallWindow.getInstance().GetSubscriptionsVersionFromDll();



                    var installMode = DordeZa.GblVal.IxdeRoReg.TotalDays;


                    if (webserverVersion.Major > appVersion.Major)//new major version
                    {
                        if (array.Length == 0 && Convert.ToInt32(installMode) == 3650)
                        {
                            return UpdateStatus.PerpetualWithoutSubscription;

                        }
                        else
                        {
                            return UpdateStatus.NewSetupWithinSubscription;

                        }
                    }
                    else
                    {
                        return UpdateStatus.SetupUpdated;

                    }


                }
            }

            return UpdateStatus.UpdateFailed;
        }

        private static UpdateStatus ValidateUpdatesDownloadExpired(Version webserverVersion, Version appVersion)
        {
            string settings = Vars.HKEY_CURRENT_USER_SETTINGS;

            DordeZa.Secure sec = new DordeZa.Secure();

            sec.globalPath = settings;

            var totalDays = sec.dayDifPutPresent_3year();

            if (totalDays.ToLower() != "error")
            {



                if (totalDays.ToLower() == "expired")
                {
                    return UpdateStatus.ProductExpired;


                }
                else if (Convert.ToInt32(totalDays) - 30 <= 0)
                {
                    return UpdateStatus.ProductExpired;


                }
                else
                {




                    return UpdateStatus.NewVersionAvailable;





                }
            }

            return UpdateStatus.UpdateFailed;
        }

        public static string ReadValue(RegistryKey regGroup, string subKey, string keyName)
        {

            RegistryKey key = regGroup.OpenSubKey(subKey);
            if (key == null)
                return null;
            try
            {
                return key.GetValue(keyName).ToString();
            }
            catch
            {
                return null;
            }
        }

        public static string[] GetRegisterKey(string executablepath)
        {

            string RegistryPath = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall";


            string[] win32OperatingSystems = new string[2];

            string text2 = ReadValue
                (
               Registry.LocalMachine,
                RegistryPath + "\\" + Vars.vvsdirektVersion,
                 "UnstLogPath"
               );


            if (text2 == null)
            {
                for (int i = 0; i < Vars.vvsdirektVersionPrevious.Length; i++)
                {
                    try
                    {

                        text2 = ReadValue
              (
             Registry.LocalMachine,
              RegistryPath + "\\" + Vars.vvsdirektVersionPrevious[i],
                "UnstLogPath"
             );

                        if (text2 != null)
                            break;

                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Error UnstLogPath " + ex.Message + " " + ex.StackTrace);


                    }
                }
            }



            if (text2 == null)
            {
                MessageBox.Show("Error: Saknar installations LOG fil. Avisntallation misslyckades", Vars.vvsdirektVersion, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                Environment.Exit(0);
            }

            System.IO.FileInfo logPath = new System.IO.FileInfo(text2);


            if (!logPath.Exists)
            {
                MessageBox.Show("Saknar installations LOG fil. Några filer kunde inte avinstalleras.", Vars.vvsdirektVersion, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                Environment.Exit(0);

            }



            System.IO.FileInfo fiv = new System.IO.FileInfo(logPath.Directory.FullName + "\\" + Vars.vvsfilename + ".in");
            UpdaterBL.IxdeRoVVSPath = fiv;
            using (StreamReader streamReader3 = new StreamReader(fiv.FullName))
            {
                string text5;


                while ((text5 = streamReader3.ReadLine()) != null)
                {

                    try
                    {


                        win32OperatingSystems[0] = text5.Trim().Split('$')[1];
                        win32OperatingSystems[1] = text5.Trim().Split('$').Last();
                        return win32OperatingSystems;
                    }
                    catch (Exception ex2)
                    {
                        MessageBox.Show("Error : " + ex2.Message, Vars.vvsdirektVersion, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        win32OperatingSystems[0] = string.Empty;
                        win32OperatingSystems[1] = string.Empty;
                        return win32OperatingSystems;
                    }

                }
            }




            return new string[] { string.Empty, string.Empty };


        }

        public static void LaunchUpdater(XDocument manifest)
        {

            var tempManifest = Path.Combine(new FileInfo(Application.ExecutablePath).Directory.FullName, Vars.eldirektfilename + ".manifest");
            manifest.Save(tempManifest);



            var updaterPath2 = GetUpdaterPath();
            Process.Start(updaterPath2, "\"" + tempManifest + "\" \"" + Application.ExecutablePath+"\"");

        }

        public static void UpdateUpdater()
        {
            ThreadPool.QueueUserWorkItem(x =>
            {
                Thread.Sleep(1000);
                try
                {
                    var updaterPath = GetUpdaterPath();
                    var updaterTempPath = updaterPath.Replace(".exe", ".exe.tmp");
                    if (File.Exists(updaterTempPath))
                    {
                        File.Delete(updaterPath);
                        File.Move(updaterTempPath, updaterPath);
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex);
                }
            });
        }

        private static string GetUpdaterPath()
        {
            var currentPath = Path.GetDirectoryName(Application.ExecutablePath);
            return Path.Combine(currentPath, "Updater.exe");
        }
    }
}
