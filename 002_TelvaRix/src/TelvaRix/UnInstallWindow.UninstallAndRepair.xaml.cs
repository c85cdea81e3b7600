/*
 * Runs the window's uninstall, repair and update flows. For uninstall, btn_yes_Click runs
 * btn_UnInstall_Click on a worker thread with the window's Dispatcher. The worker finds the
 * install log through the registry and reads the CAD product from the ".in" file beside it. It
 * then deletes logged files, per-CAD-folder files, registry keys, shortcuts and PDF writer
 * folders, and records the outcome in Vars. For repair, btn_repair_Click finds the same log and
 * lets Regfun fill Vars.acadList; LoadProgess then starts an asynchronous copier whose callback
 * updates the window. ShowUpdateDialog and LaunchUpdater wire the update grids to other form
 * objects, and every UI change made from a worker thread is queued on the Dispatcher.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Runtime.Remoting.Contexts;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using System.Xml.Linq;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;


namespace TelvaRix
{
    /// <summary>
    /// Interaction logic for UnInstallWindow.xaml
    /// </summary>
    public partial class UnInstallWindow : Window
    {
        /// <summary>
        /// Confirms the uninstall by switching the grid to the progress view. It then runs
        /// btn_UnInstall_Click through the delegate's BeginInvoke, so the work happens off the UI
        /// thread, and passes Dispatcher so the worker can reach back for Close.
        /// callbackuninstall_1 runs when the worker returns.
        /// </summary>
        void btn_yes_Click(object sender, RoutedEventArgs e)
        {
            lbl_uninstall.Visibility = System.Windows.Visibility.Hidden;
            griduninstall.Visibility = System.Windows.Visibility.Hidden;
            griduninstallprogress.Visibility = System.Windows.Visibility.Visible;
            Cursor = Cursors.Wait;
           
            AsyncUnInstall work = new AsyncUnInstall(btn_UnInstall_Click);
            work.BeginInvoke(Dispatcher, new AsyncCallback(callbackuninstall_1), null);
        }

        /// <summary>
        /// Runs on the worker's thread once btn_UnInstall_Click has finished. EndInvoke rethrows
        /// any exception the worker let escape. The completion text is then handed to a new thread,
        /// whose call only queues a UI update.
        /// </summary>
        private void callbackuninstall_1(IAsyncResult ar)
        {
            AsyncResult result = (AsyncResult)ar;          
            AsyncUnInstall worker = (AsyncUnInstall)result.AsyncDelegate;
            bool fromAsync = worker.EndInvoke(ar);
            Thread progress_thread = new Thread(() =>
                this.UpdateMainWindowAfterUninstall("Uninstalled Successfully Completed"));
            progress_thread.Start();
           
        }

       

        /// <summary>
        /// Can be called from any thread because all work is queued on the Dispatcher at Background
        /// priority. msg is assigned first, but the branch below replaces it within the same queued
        /// call. The text left showing is chosen by InstalledproductName, which btn_UnInstall_Click
        /// read from the .in file.
        /// </summary>
        private void UpdateMainWindowAfterUninstall(string msg)
        {
            bool result = true;
            this.Dispatcher.BeginInvoke(DispatcherPriority.Background,
                new SendOrPostCallback(delegate
                {
                    lbl_uninstall.Content = msg;
                    griduninstallprogress.Visibility = System.Windows.Visibility.Hidden;
                    griduninstall.Visibility = System.Windows.Visibility.Hidden;
                    lbl_uninstall.Visibility = System.Windows.Visibility.Visible;
                
                    #region UpdateMenu

                    // Matches by substring of the lowercased product name. For these two CAD
                    // programs, the notice tells the user to start and then close the program so
                    // its menu unloads before the license is moved, and then to click OK.
                    if (InstalledproductName.ToLower().Contains("progecad"))
                    {
                        lbl_uninstall.Content = "OBS! Innan flytt av licens till annan möjlig CAD plattform måste progeCAD startas och sen direkt avsluta \r\n" +
                        "för att menun skall laddas ur. Där efter kan ni fortsätta flytten genom att klicka på OK.";
                       
                    }
                    else if (InstalledproductName.ToLower().Contains("zwcad"))
                    {
                        lbl_uninstall.Content = "OBS! Innan flytt av licens till annan möjlig CAD plattform måste ZWCAD+ startas och sen direkt avsluta \r\n" +
                        "för att menun skall laddas ur. Där efter kan ni fortsätta flytten genom att klicka på OK.";
                    }
                    else
                    {
                        // Any other product gets a plain notice that the application is
                        // uninstalled.
                        lbl_uninstall.Content = "Applikationen är avinstallerad.";
                    }
                    #endregion

                    // Restores the normal cursor set to Wait in btn_yes_Click.
                    Cursor = Cursors.Arrow;
                })
                , null);

        }



        /// <summary>
        /// Runs on a worker thread and works in phases: locate the install log, read the product
        /// from the .in file, delete logged files, delete named files per CAD folder, remove
        /// registry keys and shortcuts, clear the PDF writer folders, then classify the installed
        /// version. Early failures close the window through dispatcher and return false. A normal
        /// end returns Vars.UnInstallResult.
        /// </summary>
        public bool btn_UnInstall_Click(Dispatcher dispatcher)
        {
            
            
            int fileindex;
            int filescount;
            // Each installed version has a subkey under this key named after the version string,
            // and that subkey holds the UnstLogPath value.
            string strKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
            updateStatus("Deleting Registry Entries...");




            #region Avinstall

            #region check path name


            // UnstLogPath is the full path of the install log. The log's folder is treated as the
            // install folder by every later step.
            string RunStatement = RFunct.ReadValue(Microsoft.Win32.Registry.LocalMachine, strKey + "\\" + Vars.vvsdirektVersion, "UnstLogPath");

            if (RunStatement == null)
            {
                // Falls back to the previous version names in array order, and the first one with
                // a value wins. An exception on one key is shown and the loop moves on to the next
                // name.
                for (int i = 0; i < Vars.vvsdirektVersionPrevious.Length; i++)
                {
                    try
                    {
                        RunStatement = RFunct.ReadValue(Microsoft.Win32.Registry.LocalMachine, strKey + "\\" + Vars.vvsdirektVersionPrevious[i], "UnstLogPath");
                        if (RunStatement != null)
                        {
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show("Error UnstLogPath " + ex.Message + " " + ex.StackTrace);
                    }
                }
            }



            // With no log path nothing has been deleted yet. Close is sent through
            // dispatcher.Invoke because this method is not on the window's thread.
            if (RunStatement == null)
            {
                System.Windows.Forms.MessageBox.Show("Error: Saknar installations LOG fil. Avisntallation misslyckades", Vars.vvsdirektVersion, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                Vars.UnInstallResult = false;
                dispatcher.Invoke(new Action(Close));
                return false;
            }
            FileInfo fanew = new FileInfo(RunStatement);
            // The key exists but the log file is gone, so the method stops the same way before
            // deleting anything.
            if (!fanew.Exists)
            {
                System.Windows.Forms.MessageBox.Show("Saknar installations LOG fil. Några filer kunde inte avinstalleras.", Vars.vvsdirektVersion, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                Vars.UnInstallResult = false;
                dispatcher.Invoke(new Action(Close));
                return false;
            }

            #endregion


            #region Read IN file
            // The .in file sits beside the log and holds "$"-separated lines: field 0 is a CAD
            // folder, field 1 a product name, field 2 a key passed to Regfun.doAutoCAD.
            FileInfo f1 = new FileInfo(fanew.Directory.FullName + "\\" + Vars.vvsfilename + ".in");
            if (!f1.Exists)
            {
                dispatcher.Invoke(new Action(() => EnvironmentExit("Error: Några filer har blivit modifierade eller raderade.")));
                return false;
            }
            using (var sr1 =  new StreamReader(f1.FullName))
            {
               
                string strLine1;
                // With several lines, the product name of the last line is the one kept. A line
                // without a "$", an empty line included, throws IndexOutOfRangeException and ends
                // the process through EnvironmentExit.
                while ((strLine1 = sr1.ReadLine()) != null)
                {
                    try
                    {
                        InstalledproductName = strLine1.Trim().Split('$')[1];
                    }
                    catch (Exception ex)
                    {
                        dispatcher.Invoke(new Action(() => EnvironmentExit("Error: Några filer har blivit modifierade eller raderade.")));
                        return false;
                    }
                }
            }

            #endregion
            

            #region define files

            // These names are deleted from each CAD folder named in the .in file and also from the
            // install folder. Entries built from Vars.vvsfilename follow the configured file name.
            string[] files =
                {
                    "IxdeRoELLT.dbx",
                    "IxdeRoELLTx64.dbx",
                    "KNXSLB.slb",
                    "ELSLB.slb",
                    "IxdeRoELUI.exe.config",
                    "IxdeRoELLT.exe",
                    "IxdeRoELUI.exe",
                    "IxdeRoEL.lin",
                    "eiutility.dll",
                    Vars.vvsfilename + ".mnc",
                    Vars.vvsfilename + ".mns",
                    Vars.vvsfilename + ".mnr",
                    Vars.vvsfilename + ".cui",
                    Vars.vvsfilename + ".cuix",
                    "IxdeRoLicTransfer.exe",
                    "startup.scr",
                    "startupnomnuload.scr",
                    "IxdeRoELUI.exe",
                    "IxdeRoRegisterEL.exe",
		    "IxdeRoELLT.mnu",
		    "IxdeRoELLT.mnr",
		    "IxdeRoELLT.cuix",
		    "IxdeRo_EL_manual.pdf",
                   
                };

            // Drops an interop or wrapper name only when the installed product is the one that
            // uses it. Every other name passes through unchanged.
            List<string> newfiles = new List<string>();
            foreach (var v in files)
            {
                if(v.ToLower() == "interop.intellicad.dll")
                {
                    if(!InstalledproductName.ToLower().Contains("progecad"))
                    {
                        newfiles.Add(v);                   
                    }
                }
                else  if (v.ToLower() == "interop.zwcad.dll" )
                {
                    if(!InstalledproductName.ToLower().Contains("zwcad") )
                    {
                        newfiles.Add(v);
                    }
                }
                else if (v.ToLower() == "managedwrapper.dll")
                {
                    if (!InstalledproductName.ToLower().Contains("zwcad"))
                    {
                        newfiles.Add(v);
                    }
                }
                else
                {
                    newfiles.Add(v);
                }
            }


            files = newfiles.ToArray();

                #endregion


            #region delete files
            
            FileInfo f = new FileInfo(fanew.FullName);
            // The total drives the percentage. For example, a 10-line log plus 23 names gives 33,
            // and the first deletion reports 1 * 100 / 33 ≈ 3.03.
            filescount = File.ReadAllLines(f.FullName).Length + files.Length;
            fileindex = 1;
            
            // Each log line is a file path relative to the log's own folder, and missing files are
            // skipped without error.
            using (var sr = new StreamReader(f.FullName))
            {
               
                string strLine;
                while ((strLine = sr.ReadLine()) != null)
                {
                    try
                    {


                        FileInfo fi = new FileInfo(f.DirectoryName + "\\" + strLine.Trim());
                        // updateStatus returns at once, and the label change is queued on the
                        // Dispatcher from another thread.
                        updateStatus("Deleting File : " + fi.Name);

                        if (fi.Exists)
                        {
                            fi.Delete();
                        }
                        // Copies the counter so each lambda captures its own value. Capturing
                        // fileindex directly would let a late-starting thread read a later count.
                        int progressIndex = fileindex;
                        Thread progress_thread = new Thread(() => this.SetProgressBarValue(progressBar1, progressIndex * 100.0 / filescount * 1.0));
                        progress_thread.Start();
                        fileindex++;

                    }
                    catch (System.IO.IOException ex)
                    {
                        // A locked file raises IOException, so the user is told to close the CAD
                        // product first. This handler breaks out of the log loop instead of
                        // returning, so execution continues with the .in phase; the next two
                        // handlers return false.
                        System.Windows.Forms.MessageBox.Show("Innan avinstallation av " + Vars.vvscaption + " kan utföras måste " + InstalledproductName + " stängas.");
                        Vars.UnInstallResult = false;

                        dispatcher.Invoke(new Action(Close));
                        break;
                    }
                    catch (System.UnauthorizedAccessException ex)
                    {
                        System.Windows.Forms.MessageBox.Show("Innan avinstallation av " + Vars.vvscaption + " kan utföras måste " + InstalledproductName + " stängas.");
                        Vars.UnInstallResult = false;

                        dispatcher.Invoke(new Action(Close));
                        return false;
                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show("Error : " + ex.Message, Vars.vvsdirektVersion, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        Vars.UnInstallResult = false;
                        dispatcher.Invoke(new Action(Close));
                        return false;
                    }
                }
            }


            // Second pass over the .in file, one CAD folder per line. IsRepairMode is set to
            // UnInstall before the Regfun calls are made.
            Regfun acad = new Regfun();
            Vars.IsRepairMode = InstallMode.UnInstall;
            using (var sr1 = new StreamReader(f1.FullName))
            {
                
                string strLine1;
                while ((strLine1 = sr1.ReadLine()) != null)
                {
                    try
                    {
                        // Field 0 is the CAD program folder that the named files are removed from.
                        string strPath = strLine1.Trim().Split('$')[0];
                        FileInfo faFile = null;
                      

                        // Field [2] of the .in line selects which CAD registration doAutoCAD
                        // collects into Vars.acadList. Only the first entry collected for this
                        // line is unregistered, using its fields [1] and [2].
                        Vars.acadList.Clear();
                        acad.doAutoCAD(strLine1.Trim().Split('$')[2]);
                        if (Vars.acadList.Count != 0)
                        {
                            string[] str = (string[])Vars.acadList[0];
                            acad.doUnInstall(str[1], str[2]);
                        }
                      
                        // Deletes each name in the CAD folder and then the same name in the
                        // install folder, except brandui.dll. Only the CAD-folder deletion
                        // advances the progress count.
                        foreach (var file in files)
                        {
                            faFile = new FileInfo(strPath + "\\" + file);
                            updateStatus("Deleting File : " + faFile.Name);

                            if (faFile.Exists)
                            {
                                faFile.Delete();
                            }
                            int progressIndex = fileindex;
                            Thread progress_thread = new Thread(() => this.SetProgressBarValue(progressBar1, progressIndex * 100.0 / filescount * 1.0));
                            progress_thread.Start();
                            fileindex++;

                            faFile = new FileInfo(fanew.Directory.FullName + "\\" + file);
                            if (faFile.Exists && file.ToLower() != "brandui.dll")
                            {
                                faFile.Delete();
                            }
                        }

                        // Removes the uninstall subkeys of all previous versions and of the
                        // current one. This runs once per .in line. Once these keys are gone, the
                        // UnstLogPath lookups at the start of this method, btn_repair_Click and
                        // LaunchUpdater find nothing.
                        for (int i = 0; i < Vars.vvsdirektVersionPrevious.Length; i++)
                            RFunct.DeleteSubKeyTree(Microsoft.Win32.Registry.LocalMachine, strKey, Vars.vvsdirektVersionPrevious[i]);

                        RFunct.DeleteSubKeyTree(Microsoft.Win32.Registry.LocalMachine, strKey, Vars.vvsdirektVersion);

                    }
                    catch (System.IO.IOException ex)
                    {
                        // These handlers treat failures the same way as in the log phase.
                        System.Windows.Forms.MessageBox.Show("Innan avinstallation av " + Vars.vvscaption + " kan utföras måste " + InstalledproductName + " stängas.");
                        Vars.UnInstallResult = false;

                        dispatcher.Invoke(new Action(Close));
                        break;
                    }
                    catch (System.UnauthorizedAccessException ex)
                    {
                        System.Windows.Forms.MessageBox.Show("Innan avinstallation av " + Vars.vvscaption + " kan utföras måste " + InstalledproductName + " stängas.");
                        Vars.UnInstallResult = false;

                        dispatcher.Invoke(new Action(Close));
                        return false;
                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show("Error : " + ex.Message, Vars.vvsdirektVersion, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        Vars.UnInstallResult = false;
                        dispatcher.Invoke(new Action(Close));
                        return false;
                    }
                }
            }
            #endregion


            #region delete links


            try
            {
                // Removes version-named shortcuts from the current user's desktop and from both
                // public desktop folder spellings under Vars.Windows. Each deletion happens only
                // if the file exists, and any exception skips the rest of this block.
                FileInfo faLink = new FileInfo(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory) + "\\" + Vars.vvsdirektVersion + ".lnk");
                if (faLink.Exists)
                {
                    faLink.Delete();
                }

                faLink = new FileInfo(Vars.Windows + @"Users\Public\Public Desktop\" + Vars.vvsdirektVersion + ".lnk");
                if (faLink.Exists)
                {
                    faLink.Delete();
                }

                faLink = new FileInfo(Vars.Windows + @"Users\Public\Desktop\" + Vars.vvsdirektVersion + ".lnk");
                if (faLink.Exists)
                {
                    faLink.Delete();
                }





                for (int i = 0; i < Vars.vvsdirektVersionPrevious.Length; i++)
                {

                    faLink = new FileInfo(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory) + "\\" + Vars.vvsdirektVersionPrevious[i] + ".lnk");
                    if (faLink.Exists)
                    {
                        faLink.Delete();
                    }

                    faLink = new FileInfo(Vars.Windows + @"Users\Public\Public Desktop\" + Vars.vvsdirektVersionPrevious[i] + ".lnk");
                    if (faLink.Exists)
                    {
                        faLink.Delete();
                    }




                    faLink = new FileInfo(Vars.Windows + @"Users\\Public\\Desktop\\" + Vars.vvsdirektVersionPrevious[i] + ".lnk");
                    if (faLink.Exists)
                    {
                        faLink.Delete();
                    }
                }



                // Also removes shortcuts named after the caption with version and after each
                // earlier brand caption.
                faLink = new FileInfo(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory) + "\\" + Vars.vvscaptionVersion + ".lnk");
                if (faLink.Exists)
                {
                    faLink.Delete();
                }

                FileInfo flink = new FileInfo(Vars.Windows + @"Users\Public\Desktop\" + Vars.vvscaptionVersion + ".lnk");
                if (flink.Exists)
                {
                    flink.Delete();
                }





                for (int i = 0; i < Vars.brandcaptionPrevious.Length; i++)
                {

                    faLink = new FileInfo(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory) + "\\" + Vars.brandcaptionPrevious[i] + ".lnk");
                    if (faLink.Exists)
                    {
                        faLink.Delete();
                    }

                    flink = new FileInfo(Vars.Windows + @"Users\Public\Desktop\" + Vars.brandcaptionPrevious[i] + ".lnk");
                    if (flink.Exists)
                    {
                        flink.Delete();
                    }
                }


                // Removes the "<caption> Verktyg" tool shortcut from both public desktop
                // spellings.
                faLink = new FileInfo(Vars.Windows + @"Users\Public\Public Desktop\" + Vars.vvscaption + " Verktyg.lnk");
                if (faLink.Exists)
                {
                    faLink.Delete();
                }
                faLink = new FileInfo(Vars.Windows + @"Users\Public\Desktop\" + Vars.vvscaption + " Verktyg.lnk");
                if (faLink.Exists)
                {
                    faLink.Delete();
                }








                // The log is deleted only after every step that needed it has run. fanew still
                // holds its path, so fanew.Directory stays usable below.
                f.Delete();



                // Start-menu group under ProgramData. Its .lnk files are removed first because
                // DirectoryInfo.Delete() without recursion requires an empty folder, and any other
                // file left there raises an IOException that is caught below.
                DirectoryInfo diProgramData = new DirectoryInfo(Vars.ProgramData + @"\Microsoft\Windows\Start Menu\Programs\IxdeRo\"+Vars.vvscaption +"\\");
                if (diProgramData.Exists)
                {
                    FileInfo[] faLinks = diProgramData.GetFiles("*.lnk");
                    foreach (var file in faLinks)
                    {
                        file.Delete();
                    }
                    diProgramData.Delete();
                }



            }
            catch (System.Exception ex)
            {
                // A failure here shows the message, marks the result false and closes the window
                // through the dispatcher.
                System.Windows.Forms.MessageBox.Show("Error : " + ex.Message, Vars.vvsdirektVersion, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                Vars.UnInstallResult = false;
                dispatcher.Invoke(new Action(Close));
            }
            #endregion

            updateStatus("");


            // Exceptions from the PDF and version steps below are not caught in this method. They
            // surface from EndInvoke in callbackuninstall_1.
            Vars.UnInstallResult = true;

            #region PDf folder

            // Empties the PDF writer tree level by level with the "*.*" pattern, then removes the
            // folders.
            DirectoryInfo pdfwriter = new DirectoryInfo(fanew.Directory.FullName + "\\IxdeRoPDFWriter");
            if (pdfwriter.Exists)
            {
                FileInfo[] pdfwriterfieles = pdfwriter.GetFiles("*.*");
                foreach (var pdffile in pdfwriterfieles)
                {
                    pdffile.Delete();
                }
            }
            DirectoryInfo pdfwriterdriverfolder = new DirectoryInfo(fanew.Directory.FullName + "\\IxdeRoPDFWriter\\Driver");
            if (pdfwriterdriverfolder.Exists)
            {
                FileInfo[] pdfwriterdriverfoldercontents = pdfwriterdriverfolder.GetFiles("*.*");
                foreach (var driverfile in pdfwriterdriverfoldercontents)
                {
                    driverfile.Delete();
                }
            }
            DirectoryInfo pdfwriterdriverfolderX64 = new DirectoryInfo(fanew.Directory.FullName + "\\IxdeRoPDFWriter\\Driver\\X64");
            if (pdfwriterdriverfolderX64.Exists)
            {
                FileInfo[] pdfwriterdriverfolderX64contents = pdfwriterdriverfolderX64.GetFiles("*.*");
                foreach (var driverfileX64 in pdfwriterdriverfolderX64contents)
                {
                    driverfileX64.Delete();
                }
            }
            // Folders are removed deepest first, X64 then Driver then the root, because each
            // Delete without recursion needs an already empty folder.
            if (pdfwriterdriverfolderX64.Exists) pdfwriterdriverfolderX64.Delete();
            if (pdfwriterdriverfolder.Exists) pdfwriterdriverfolder.Delete();
            if (pdfwriter.Exists) pdfwriter.Delete();

            #endregion

            #region get path

            // All three version flags are cleared first, so only the outcome below sets one.
            Vars.IsInstalledVersionis3xy = false;
            Vars.IsInstalledVersionis2xy = false;
            Vars.IsInstalledVersionis1xy = false;
            if (getisnewversion(fanew.Directory.FullName))
            {
                // For a newer install, its folder is recorded in UnInstalledIxdeRoPath. Otherwise
                // only IsInstalledVersionis3xy is set.
                Vars.UnInstalledIxdeRoPath = fanew.Directory.FullName;
            }
            else
            {
                //no need to change anything
                // because what we have installed is the old version path!
                Vars.IsInstalledVersionis3xy = true;
            }

            #endregion

            

            #endregion

            return Vars.UnInstallResult;
        }



        /// <summary>
        /// Returns false only when the setup executable exists in path and its description, after
        /// the product name is removed, starts with "1.", "2." or "3.". A missing executable counts
        /// as new.
        /// </summary>
        private bool getisnewversion(string path)
        {
            bool returnvalue = true;
            if (File.Exists(path + "\\" + Vars.setupname + ".exe"))
            {
                FileVersionInfo fv = FileVersionInfo.GetVersionInfo(path + "\\" + Vars.setupname + ".exe");

                // Example: a description "Name 3.2" with vvsdirektWithoutVersion "Name" becomes "
                // 3.2", trims to "3.2", matches "3." and returns false. "4.0" would return true.
                string installedVersion = fv.FileDescription.ToLower().Replace(Vars.vvsdirektWithoutVersion.ToLower(), string.Empty);



                if (installedVersion.Trim().StartsWith("1."))
                {
                    returnvalue = false;
                }
                else if (installedVersion.Trim().StartsWith("2."))
                {
                    returnvalue = false;
                }
                else if (installedVersion.Trim().StartsWith("3."))
                {
                    returnvalue = false;
                }
            }
            return returnvalue;
        }






        /// <summary>
        /// Starts a thread only to queue the label update. Messages from consecutive calls can
        /// therefore reach the Dispatcher in either order.
        /// </summary>
        private void updateStatus(string p)
        {
            Thread progress_thread = new Thread(()=>this.UpdateProgress(p));
            progress_thread.Start();
        }






        /// <summary>
        /// Queues the status text onto lbl_Progress at Background priority and returns without
        /// waiting.
        /// </summary>
        private void UpdateProgress(string msg)
        {
            bool result = true;
            this.Dispatcher.BeginInvoke(DispatcherPriority.Background,
                new SendOrPostCallback(delegate
                {
                    lbl_Progress.SetValue(Label.ContentProperty, msg);                   
                })
                , null);

        }
        /// <summary>
        /// Queues a new Maximum onto the given bar, so it is safe to call from a worker thread.
        /// </summary>
        private void SetProgressBarMax(ProgressBar progressbar, int length)
        {
            bool result = true;
            this.Dispatcher.BeginInvoke(DispatcherPriority.Background,
                new SendOrPostCallback(delegate
                {
                    progressbar.SetValue(ProgressBar.MaximumProperty, length);

                })
                , null);
        }
        /// <summary>
        /// Queues the value onto the bar. Callers pass a percentage computed against filescount.
        /// </summary>
        private void SetProgressBarValue(ProgressBar progressbar, double value)
        {
            bool result = true;
            this.Dispatcher.BeginInvoke(DispatcherPriority.Background,
                new SendOrPostCallback(delegate
                {
                    progressbar.SetValue(ProgressBar.ValueProperty, value);
                })
                , null);
        }

        /// <summary>
        /// Same queued update as UpdateProgress(string), but for any label the caller passes in.
        /// </summary>
        private void UpdateProgress(Label progressLabel, string msg)
        {
            bool result = true;

            this.Dispatcher.BeginInvoke(DispatcherPriority.Background,
                new SendOrPostCallback(delegate
                {
                    progressLabel.SetValue(Label.ContentProperty, msg);
                   

                })
                , null);
        }


        /// <summary>
        /// Queues a layout pass on the given progress control so it runs on the Dispatcher thread.
        /// </summary>
        private void UpdateProgressLayout(UI_UnInstallProgress uiprogress)
        {
            bool result = true;

            this.Dispatcher.BeginInvoke(DispatcherPriority.Background,
                new SendOrPostCallback(delegate
                {
                    uiprogress.UpdateLayout();
                })
                , null);
        }   





            

        /// <summary>
        /// Cancels the uninstall confirmation by re-enabling the four main buttons, restoring the
        /// labels and hiding the confirmation and progress grids.
        /// </summary>
        void btn_no_Click(object sender, RoutedEventArgs e)
        {

            btn_uninstall.IsEnabled = true;
            btn_transfer.IsEnabled = true;
            btn_repair.IsEnabled = true;
            btn_check_updates.IsEnabled = true;

            lbl_repair.Visibility = System.Windows.Visibility.Visible;

            lbl_lictransfer.Visibility = System.Windows.Visibility.Visible;
            lblRadioButtons.Visibility = System.Windows.Visibility.Hidden;
            lbl_uninstall.Visibility = System.Windows.Visibility.Visible;
            griduninstall.Visibility = System.Windows.Visibility.Hidden;
            griduninstallprogress.Visibility = System.Windows.Visibility.Hidden;
        }
        /// <summary>
        /// Environment.Exit(0) ends the process right after the window closes, including any worker
        /// thread still running.
        /// </summary>
        void btn_Exit_Click(object sender, RoutedEventArgs e)
        {
            Close();
            System.Environment.Exit(0);
        }

        /// <summary>
        /// Starts a repair from the UI thread. It locates the install folder through the same
        /// UnstLogPath lookup as the uninstall, lets Regfun fill Vars.acadList, keeps the row for
        /// Vars.RepairRegKey and hands over to LoadProgess.
        /// </summary>
        void btn_repair_Click(object sender, RoutedEventArgs e)
        {
            showRetry();
            // Row 2 is the row UpdateEffects leaves at full opacity, and the progress grid is
            // moved into that row.
            RowIndex = 2;
            DisableButtons();
            lbl_repair.Visibility = System.Windows.Visibility.Hidden;
            griduninstallprogress.SetValue(Grid.RowProperty, 2);
            lblUninstall.Visibility = System.Windows.Visibility.Hidden;
            griduninstallprogress.Visibility = System.Windows.Visibility.Visible;
            // Removes the panel's second child. This throws ArgumentOutOfRangeException if the
            // panel holds fewer than two.
            stackpanelyesno.Children.RemoveAt(1);

            string strKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";

            string RunStatement = RFunct.ReadValue(Microsoft.Win32.Registry.LocalMachine, strKey + "\\" + Vars.vvsdirektVersion, "UnstLogPath");

            if (RunStatement == null)
            {
                for (int i = 0; i < Vars.vvsdirektVersionPrevious.Length; i++)
                {
                    try
                    {
                        RunStatement = RFunct.ReadValue(Microsoft.Win32.Registry.LocalMachine, strKey + "\\" + Vars.vvsdirektVersionPrevious[i], "UnstLogPath");
                        if (RunStatement != null)
                        {
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show("Error UnstLogPath " + ex.Message + " " + ex.StackTrace);
                    }
                }
            }


            // With no registry entry there is nothing to repair, as in UpdateUninstallLabel.
            if (RunStatement == null)
            {
                EnvironmentExit("Error: Saknar installations LOG fil. Reparation misslyckades.");
                return;
            }
            // Both RepairPath and IxdeRopath are the log's folder. Unlike the uninstall, this does
            // not check that the log file exists.
            Vars.RepairPath = new FileInfo(RunStatement).Directory.FullName;

            Vars.IsRepairMode = InstallMode.Repair;
            FileInfo f = new FileInfo(RunStatement);
            Vars.IxdeRopath = f.Directory.FullName;
            // Fresh lists are created so DoReg starts empty. The loop below reads the rows it
            // leaves in acadList.
            Vars.acadList = new ArrayList();
            Vars.thirdPartyList = new ArrayList();
            Vars.thirdPartyCheck = new ArrayList();

            Regfun acad = new Regfun();
            acad.DoReg();

            // Verifying acadList
            if (Vars.IsRepairMode == InstallMode.Repair)
            {
                string[] strRes = null;

                // Stops at the first row whose field 2 matches. If no row matches, acadList keeps
                // all rows and LoadProgess uses the first.
                for (int i = 0; i < Vars.acadList.Count; i++)
                {
                    strRes = (string[])Vars.acadList[i];

                    // The row of the .in line's product is the one LoadProgess and the copier repair.
                    if (strRes[2] == Vars.RepairRegKey)
                    {
                        Vars.acadList = new ArrayList { strRes };
                        break;
                    }
                }

                LoadProgess();
            }

        }



        /// <summary>
        /// Works on the acadList row btn_repair_Click kept, the .in line's product: [0] is its name, [1]
        /// the CAD install path, [2] its registry subkey. An empty list throws here.
        /// </summary>
        void LoadProgess()
        {

            // Field 0 decides the version check and which copier runs below.
            string[] str = (string[])Vars.acadList[0];
            
            #region check  progekad version



                // Applies only to product names holding both that CAD name and "2013". For
                // example, a registry "Version number" of "12.0.4" gives major 12, which is below
                // 13, so the repair stops with an update notice. A non-numeric major is reported
                // and also stops it.
                if (Convert.ToString(str[0]).ToLower().Contains("progecad") && Convert.ToString(str[0]).Contains("2013")) //check progecad
                {
                    string registrySubKey = str[2];
                    string check_requiredcadversiondialog_version = RFunct.ReadValue(Microsoft.Win32.Registry.LocalMachine, registrySubKey, "Version number");
                    string[] check_requiredcadversiondialog_version_array = check_requiredcadversiondialog_version.Split('.');

                    try
                    {
                        if (Convert.ToInt32(check_requiredcadversiondialog_version_array[0]) < 13)
                        {
                            System.Windows.Forms.MessageBox.Show("Dett är en äldre version av progeCAD. vänligen uppdatera till senaste version via menyn, Help -> Check for progeCAD update. Version för att installera " + Vars.vvscaption + " är progeCAD 2013",
                           "Version för att installera " + Vars.vvscaption + " är progeCAD 2013");
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show(ex.Message + " " + ex.StackTrace);
                        return;
                    }

                }

            #endregion



                // Loads the license data from the .sys file in the install folder. A failure is
                // only shown, and the repair continues.
                DordeZa.RegisterBL ClassTransferLic = new DordeZa.RegisterBL();
                try
                {
                    ClassTransferLic.DeSerialise(Vars.IxdeRopath + "\\" + Vars.eldirektfilename + ".sys");
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show("Class.TranferLicBL.DeSerialise " + ex.Message + " " + ex.StackTrace);
                }


            // Reads the registered CAD program and the registration flag from the current user's
            // settings key.
            Vars.RegisteredProductName = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "CADProgram");
            Vars.AlreadyRegistered = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Registered");




            CurrentProductName = Convert.ToString(str[0]);
            CurrentCADProductPath = Convert.ToString(str[1]);

            #region MainCopyFunction
            Cursor = Cursors.Wait;
            this.UpdateLayout();
            

            // Any name whose lowercase form contains "lt" gets the LT copier, and all others get
            // the general one. Both receive the bar, label and Dispatcher, run asynchronously and
            // report to callback.
            if (Convert.ToString(str[0]).ToLower().Contains("lt"))
            {
                
                RepairCopyfileLT fc = new RepairCopyfileLT();
                AsyncCopyfile work = new AsyncCopyfile(fc.copy);
                work.BeginInvoke(progressBar1, lbl_Progress, Dispatcher, new AsyncCallback(callback), null);
            }
            else
            {
                RepairCopyfile fc = new RepairCopyfile();
                AsyncCopyfile work = new AsyncCopyfile(fc.copy);
                work.BeginInvoke(progressBar1,lbl_Progress ,Dispatcher, new AsyncCallback(callback), null);
                
            }

            #endregion

        }
        #region asynchcallback
        /// <summary>
        /// Runs on the copier's thread. The bool from EndInvoke picks the success or failure text.
        /// </summary>
        private void callback(IAsyncResult ar)
        {
            AsyncResult result = (AsyncResult)ar;
            
            AsyncCopyfile worker = (AsyncCopyfile)result.AsyncDelegate;
            bool fromAsync = worker.EndInvoke(ar);
            
            if (fromAsync)
            {
                Thread progress_thread = new Thread(()=>this.UpdateMainWindow("Ominstallation genomförd."));
                progress_thread.Start();
            }
            else
            {
                // A direct call is fine here because UpdateMainWindow only queues its work on the
                // Dispatcher.
                UpdateMainWindow("Repair failed");
            }

        }






        /// <summary>
        /// Queued at Background priority. It ends with lbl_repair showing msg and the finish and
        /// open buttons visible.
        /// </summary>
        private void UpdateMainWindow(string msg)
        {
            bool result = true;
            this.Dispatcher.BeginInvoke(DispatcherPriority.Background,
                new SendOrPostCallback(delegate
                {
                    lbl_repair.Content = msg;
                    lbl_repair.Visibility = System.Windows.Visibility.Hidden;
                    lblUninstall.Visibility = System.Windows.Visibility.Hidden;
                    griduninstall.Visibility = System.Windows.Visibility.Hidden;
                    griduninstallprogress.Visibility = System.Windows.Visibility.Hidden;
                    lbl_repair.Visibility = System.Windows.Visibility.Visible;
                    FinishTransferRepair.Visibility = System.Windows.Visibility.Visible;
                    OpenIxdeRoELLTRepair.Visibility = System.Windows.Visibility.Visible;

                               Cursor = Cursors.Arrow;
                })
                , null);           
        }

        /// <summary>
        /// Clears Topmost, disables all seven action buttons and dims the other grid rows while a
        /// repair runs.
        /// </summary>
        private void DisableButtons()
        {
            this.Topmost = false;
            btn_uninstall.IsEnabled = false;
            btn_transfer.IsEnabled = false;
            btn_repair.IsEnabled = false;
            btn_check_updates.IsEnabled = false;
            btn_register.IsEnabled = false;
            btn_registered.IsEnabled = false;
            btn_ExtendLic.IsEnabled = false;
            UpdateEffects();
        }




        /// <summary>
        /// Sets Opacity 0.5 on every direct child of gridUnInstall whose Grid.Row differs from
        /// RowIndex. Children in that row keep their opacity.
        /// </summary>
        private void UpdateEffects()
        {
            UIElement[] unaffected = gridUnInstall.Children.Cast<UIElement>().Where(e => Grid.GetRow(e) != RowIndex).ToArray();
            foreach (UIElement element in unaffected)
                element.Opacity = 0.5;
        }

        #endregion

        #region updater
        /// <summary>
        /// Shows the update-available grid and builds an UpdateForm that writes into this window's
        /// labels.
        /// </summary>
        private void ShowUpdateDialog(Version appVersion, Version newVersion, XDocument doc)
        {
            // get the register key
            string[] keys = UpdaterBL.GetRegisterKey(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath));


            gridcheckforupdate.Visibility = System.Windows.Visibility.Visible;
            CheckForUpdate.UpdateForm uiForm = new CheckForUpdate.UpdateForm();
            uiForm.label2 = this.lbllabel1;
           
            uiForm.lblInfo = this.lbllblInfo;
            
            // Fills the caption into the form's UpdateAvailable template.
            uiForm.UpdateAvailable = string.Format(uiForm.UpdateAvailable, Vars.vvscaption);
            uiForm.MoreInfoLink = "http://www.product-site.example";
            // Casting the "date" element to DateTime uses XML date parsing and throws if the
            // manifest has no date element. The date is shown as yyyy-MM-dd.
            uiForm.Info = string.Format(uiForm.Info, newVersion, ((DateTime)doc.Root.Element("date")).ToString("yyyy-MM-dd"));
            uiForm.doc = doc;
            // The manifest is kept in m_manifest on this window as well as on the form.
            m_manifest = doc;

           

          
        }
        /// <summary>
        /// Switches from the update-available grid to the updating grid. It finds the install log
        /// with the same registry lookup and ends the process through EnvironmentExit if the log is
        /// missing.
        /// </summary>
        public void LaunchUpdater(XDocument manifest)
        {
            gridcheckforupdate.Visibility = System.Windows.Visibility.Hidden;
            gridUpdating.Visibility = System.Windows.Visibility.Visible;

            string strKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";

            #region check path name


            string RunStatement = RFunct.ReadValue(Microsoft.Win32.Registry.LocalMachine, strKey + "\\" + Vars.vvsdirektVersion, "UnstLogPath");

            if (RunStatement == null)
            {
                for (int i = 0; i < Vars.vvsdirektVersionPrevious.Length; i++)
                {
                    try
                    {
                        RunStatement = RFunct.ReadValue(Microsoft.Win32.Registry.LocalMachine, strKey + "\\" + Vars.vvsdirektVersionPrevious[i], "UnstLogPath");
                        if (RunStatement != null)
                        {
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show("Error UnstLogPath " + ex.Message + " " + ex.StackTrace);
                    }
                }
            }





           
            if (RunStatement == null)
            {
                EnvironmentExit( "Error: Saknar installations LOG fil. Avisntallation misslyckades." );
                return;
                
            }
            FileInfo fanew = new FileInfo(RunStatement);
            if (!fanew.Exists)
            {
                EnvironmentExit("Saknar installations LOG fil. Några filer kunde inte avinstalleras.");
                return ;
            }

            #endregion


            // Saves the manifest beside the install log as "<vvsfilename>.manifest", overwriting
            // any earlier copy. The updater form is given that path.
            FileInfo f1 = new FileInfo(fanew.Directory.FullName + "\\" +Vars.vvsfilename+ ".manifest");
            string fn = f1.FullName;
            manifest.Save(fn);

            UIUpdateForm ui = new UIUpdateForm(this.Dispatcher);
            // DateTime.Parse here follows the current culture, unlike the XML cast in
            // ShowUpdateDialog. The result is reformatted as yyyy-MM-dd.
            DateTime temp = DateTime.Parse((string)manifest.Root.Element("date"));
            ui.lblTitle = this.lblTitle;
            ui.lblInfo = this.lblStatus;
            ui.lblStatus = this.lblLog;
            ui.progressBar1 = progressBar2;
            ui.Manifest = fn;
            ui.NewCompileDate = temp.ToString("yyyy-MM-dd");
            // Called only after every label, the bar and the manifest path have been assigned to
            // the form.
            ui.OnFormLoadCall();
          
        }

        #endregion

    }
}
