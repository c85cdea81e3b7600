/*
 * Removes an installed add-in by following the uninstall log recorded in the Windows registry. The
 * Load handler and the uninstall button both find the log through the Uninstall key for the
 * current version, falling back to earlier version keys. Both also read a companion .in file whose
 * '$'-separated lines give an install path, a product name and a third field used for registry
 * cleanup. Uninstalling first asks for confirmation through frmYesNo. It then deletes the files
 * listed in the log, the files and registry data for each install path, and the shortcuts, and
 * reports the outcome through Vars.UnInstallResult before closing the form.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace TelvaRix
{
    public partial class frm_pslUninstall : Form
    {

        public frm_pslUninstall()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Failure paths that close the form set Vars.UnInstallResult to false, while malformed .in
        /// lines end the process instead; callers read the result once the form has closed.
        /// </summary>
        public void btn_UnInstall_Click(object sender, EventArgs e)
        {
            DialogResult dialogResult = DialogResult.Cancel;
          
            
           // The confirmation is placed in the main window's dock panel, and the control is
           // disposed when the using block ends, right after ShowDialog returns.
           using (frmYesNo _frmYesNo = new frmYesNo())
            {
                _frmYesNo.ShowDialog(MainWindow.getInstance().dockPanel1);
            }
            
            // Work continues only when dialogResult equals DialogResult.Yes.
            if (DialogResult.Yes != dialogResult) return;

            string baseKey = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall";
            // updateStatus repaints the label at once, so each step stays visible while this
            // handler holds the UI thread.
            updateStatus("Deleting Registry Entries...");
            // This is the same lookup as in the Load handler: the current version key first, then
            // the earlier version keys.
            string logPath = RFunct.ReadValue(Microsoft.Win32.Registry.LocalMachine, baseKey+"\\"+Vars.vvsdirektVersion, "UnstLogPath");					
            if (logPath == null)
            {
                for (int i = 0; i < Vars.vvsdirektVersionPrevious.Length; i++)
                {
                    try
                    {
                        logPath = RFunct.ReadValue(Microsoft.Win32.Registry.LocalMachine, baseKey + "\\" + Vars.vvsdirektVersionPrevious[i], "UnstLogPath");
                        if (logPath != null)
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
            // Unlike the Load handler, a missing log path here closes the form and returns instead
            // of ending the process.
            if (logPath == null)
            {
                System.Windows.Forms.MessageBox.Show("Error: Saknar installations LOG fil. Avisntallation misslyckades", Vars.vvsdirektVersion, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                Vars.UnInstallResult = false;
                this.Close();
                return;
            }
            
            // FileInfo does not throw for a missing file, so Exists is checked explicitly.
            FileInfo logFile = new FileInfo(logPath);
            if (!logFile.Exists)
            {
                System.Windows.Forms.MessageBox.Show("Saknar installations LOG fil. Några filer kunde inte avinstalleras.", Vars.vvsdirektVersion, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                Vars.UnInstallResult = false;
                this.Close();
                return;
            }


            // The .in file sits next to the log, and each of its lines describes one install
            // location.
            FileInfo UIFile = new FileInfo(logFile.Directory.FullName + "\\" + Vars.vvsfilename + ".in");
            string strProductName = string.Empty;
            using (StreamReader sr = new StreamReader(UIFile.FullName))
            {
                String line;
                // Only the last line's product name is kept, and it is used in the later messages
                // that ask the user to close that product.
                while ((line = sr.ReadLine()) != null)
                {
                    try
                    {
                        strProductName = line.Trim().Split('$')[1];
                    }
                    catch (Exception)
                    {
                        System.Windows.Forms.MessageBox.Show("Några filer har blivit modifierade eller raderade.", Vars.vvsdirektVersion, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        System.Environment.Exit(0);
                    }
                }
            }


            if(!UIFile.Exists)
            {
                System.Windows.Forms.MessageBox.Show("Några filer har blivit modifierade eller raderade.", Vars.vvsdirektVersion, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                System.Environment.Exit(0);
            }
            using (StreamReader sr = new StreamReader(logFile.FullName))
            {
                String line;
                // Each log line is a file name relative to the log directory; for example, the
                // line " a.dll " is trimmed and resolved to the log directory plus "\a.dll".
                // Missing files are skipped silently.
                while ((line = sr.ReadLine()) != null)
                {
                    try
                    {

                        FileInfo LogFile = new FileInfo(logFile.DirectoryName + "\\" + line.Trim());
                        updateStatus("Deleting File : " + LogFile.Name);
                        if (LogFile.Exists)
                        {
                            LogFile.Delete();
                            
                        }
                    }
                    catch (System.IO.IOException)
                    {                       
                        // A locked or access-denied file is treated as a sign that the product is
                        // still running, so the user is asked to close it and the uninstall stops.
                        // Files deleted before this point stay deleted.
                        System.Windows.Forms.MessageBox.Show("Innan avinstallation av " + Vars.vvscaption + " kan utföras måste " + strProductName + " stängas.");
                        Vars.UnInstallResult = false;
                        this.Close();
                        return;
                    }
                    catch (System.UnauthorizedAccessException)
                    {
                        System.Windows.Forms.MessageBox.Show("Innan avinstallation av " + Vars.vvscaption + " kan utföras måste " + strProductName + " stängas.");
                        Vars.UnInstallResult = false;
                        this.Close();
                        return;
                    }
                    catch (System.Exception ex)
                    {
                        // Any other error also stops the uninstall, after showing the exception
                        // message.
                        System.Windows.Forms.MessageBox.Show("Error : " + ex.Message, Vars.vvsdirektVersion, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        Vars.UnInstallResult = false;
                        this.Close();
                        return;
                    }

                }
            }

            // One Regfun instance is shared by every .in line.
            Regfun RegUnInst = new Regfun();
            // Marks the global install mode as uninstall before the cleanup for each location
            // runs.
            Vars.IsRepairMode = InstallMode.UnInstall; //Uninstall mode.
            using (StreamReader sr = new StreamReader(UIFile.FullName))
            {
                String line;
                while ((line = sr.ReadLine()) != null)
                {
                    try
                    {
                        // Field 0 is the install path; with "A$B$C", installPath is "A" and field
                        // 2, "C", is passed to doAutoCAD below.
                        string installPath = line.Trim().Split('$')[0];

                        FileInfo UIDLLFile = new FileInfo(installPath + "\\" + Vars.vvsfilename + "UI.dll");
                        updateStatus("Deleting File : " + UIDLLFile.Name);
                        // The UI DLL has its own handlers, so a failure here stops the work for
                        // this line before any registry cleanup; the outcome matches the outer
                        // catches.
                        try
                        {
                            if (UIDLLFile.Exists)
                            {
                                UIDLLFile.Delete();
                            }
                        }
                        catch (System.IO.IOException)
                        {
                            System.Windows.Forms.MessageBox.Show("Innan avinstallation av " + Vars.vvscaption + " kan utföras måste " + strProductName + " stängas.");
                            Vars.UnInstallResult = false;
                            this.Close();
                            return;
                        }
                        catch (System.UnauthorizedAccessException)
                        {
                            System.Windows.Forms.MessageBox.Show("Innan avinstallation av " + Vars.vvscaption + " kan utföras måste " + strProductName + " stängas.");
                            Vars.UnInstallResult = false;
                            this.Close();
                            return;
                        }
                        catch (System.Exception ex)
                        {
                            System.Windows.Forms.MessageBox.Show("Error : " + ex.Message, Vars.vvsdirektVersion, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                            Vars.UnInstallResult = false;
                            this.Close();
                            return;
                        }

                        //Uninstall Registry for Acad                      
                        RegUnInst.doAutoCAD(line.Trim().Split('$')[2]);
                        // Only the first acadList entry is used, and it must cast to a string
                        // array with at least three items, since items 1 and 2 go to doUnInstall;
                        // a failed cast falls into the outer catch.
                        if (Vars.acadList.Count != 0)
                        {
                            string[] strInfo = (string[])Vars.acadList[0];
                            RegUnInst.doUnInstall(strInfo[1], strInfo[2]);
                        }                        
                       

                        String[] attachFiles = { "don.slb", "IBB.slb", "ISOL.SLB", "point.slb", "S50-DET.SLB",
                                              "S55-DET.slb", "S57-DET.slb", "S57-DETE.slb", "S80-DET.SLB",                                            
                                              "V50-2d.slb", "V50-I2D.SLB", "V57KDC.SLB", "V57KDG.slb", "V57KDLD.SLB", "V57KDR.SLB", 
                                              "VEKY.SLB", "VENT1.SLB", "VENT2.SLB", "VENT21.SLB", "VENT22.SLB", 
                                              "VENT23.SLB", "VENT3.SLB", "vent50.slb", "VESR.SLB", "VEVE.SLB", 
                                              "VEVS.SLB", "VS1.SLB", "VS2.SLB", "VS3.SLB", "VSDI.SLB", 
                                              "VSKY.SLB", "VSSR.SLB", "VSVE.SLB", "vsvent.slb", "VSVS.SLB",
                                              "VVSDG.SLB", "VVSGR.SLB", "VVSKY.SLB", "VVSSR.SLB", "VVSVE.SLB", "VVSVS.SLB" };

                       
                        // Each name is deleted both from the install path and from the log
                        // directory; Windows file names ignore case, so the mixed casing in the
                        // list does not affect matching.
                        foreach (String attachFile in attachFiles)
                        {
                            UIDLLFile = new FileInfo(installPath + "\\" + attachFile);
                            updateStatus("Deleting File : " + UIDLLFile.Name);
                            if (UIDLLFile.Exists)
                            {
                                UIDLLFile.Delete();
                            }
                            //Delete unsymbol Both direcotry
                            UIDLLFile = new FileInfo(logFile.Directory.FullName + "\\" + attachFile);
                            if (UIDLLFile.Exists)
                            {
                                UIDLLFile.Delete();
                            }
                        }

                        //MNU File
                        UIDLLFile = new FileInfo(installPath + "\\" + Vars.vvsfilename + "_icon.mnu");
                        updateStatus("Deleting File : " + UIDLLFile.Name);
                        if (UIDLLFile.Exists)
                        {
                            UIDLLFile.Delete();
                        }

                        //Remove other file also
                        UIDLLFile = new FileInfo(installPath + "\\" + Vars.vvsfilename + "UI.dll.config");
                        updateStatus("Deleting File : " + UIDLLFile.Name);
                        if (UIDLLFile.Exists)
                        {
                            UIDLLFile.Delete();
                        }
                        // Helper libraries in the install path are deleted one by one; a missing
                        // file is skipped, while a locked one throws into the outer catches.
                        UIDLLFile = new FileInfo(installPath + "\\" + "Interop.IntelliCAD.dll");
                        updateStatus("Deleting File : " + UIDLLFile.Name);
                        if (UIDLLFile.Exists)
                        {
                            UIDLLFile.Delete();
                        }
                        UIDLLFile = new FileInfo(installPath + "\\" + "icondlg.dll");
                        updateStatus("Deleting File : " + UIDLLFile.Name);
                        if (UIDLLFile.Exists)
                        {
                            UIDLLFile.Delete();
                        }
                        
                       
                        UIDLLFile = new FileInfo(installPath + "\\" + "Interop.Slide.dll");
                        updateStatus("Deleting File : " + UIDLLFile.Name);
                        if (UIDLLFile.Exists)
                        {
                            UIDLLFile.Delete();
                        
                          
                        }
                        UIDLLFile = new FileInfo(installPath + "\\" + "AxInterop.Slide.dll");
                        updateStatus("Deleting File : " + UIDLLFile.Name);
                        if (UIDLLFile.Exists)
                        {
                            UIDLLFile.Delete();


                        }

                        UIDLLFile = new FileInfo(installPath + "\\" + "TabControlEX.dll");
                        updateStatus("Deleting File : " + UIDLLFile.Name);
                        if (UIDLLFile.Exists)
                        {
                            UIDLLFile.Delete();

                        }

                        UIDLLFile = new FileInfo(installPath + "\\" + "RoundButton.dll");
                        updateStatus("Deleting File : " + UIDLLFile.Name);
                        if (UIDLLFile.Exists)
                        {
                            UIDLLFile.Delete();

                        }

                    
                        UIDLLFile = new FileInfo(installPath + "\\" + "viutility.dll");
                        updateStatus("Deleting File : " + UIDLLFile.Name);
                        if (UIDLLFile.Exists)
                        {
                            UIDLLFile.Delete();

                        }

                        UIDLLFile = new FileInfo(installPath + "\\" + "VManagedWrapper.dll");
                        updateStatus("Deleting File : " + UIDLLFile.Name);
                        if (UIDLLFile.Exists)
                        {
                            UIDLLFile.Delete();

                        }                      

                        UIDLLFile = new FileInfo(installPath + "\\" + "DotRas.dll");
                        updateStatus("Deleting File : " + UIDLLFile.Name);
                        if (UIDLLFile.Exists)
                        {
                            UIDLLFile.Delete();

                        }                     

                        // These menu and customization files are named after vvsfilename, and each
                        // delete is guarded by File.Exists so absent files are skipped.
                        if(File.Exists(installPath+"\\"+Vars.vvsfilename+".mnc"))
                            File.Delete(installPath + "\\" + Vars.vvsfilename + ".mnc");
                        if (File.Exists(installPath + "\\" + Vars.vvsfilename + ".mns"))
                            File.Delete(installPath + "\\" + Vars.vvsfilename + ".mns");
                        if (File.Exists(installPath + "\\" + Vars.vvsfilename + ".mnr"))
                            File.Delete(installPath + "\\" + Vars.vvsfilename + ".mnr");
                        if (File.Exists(installPath + "\\" + Vars.vvsfilename + ".cui"))
                            File.Delete(installPath + "\\" + Vars.vvsfilename + ".cui");

                        // After these files, the version's uninstall key is removed. This happens
                        // inside the loop, so it runs once for each .in line.
                        if (File.Exists(installPath + "\\" + Vars.vvsfilename + ".cuix"))
                        {
                            File.Delete(installPath + "\\" + Vars.vvsfilename + ".cuix");
                        }

                        //Remove registry key
                        RFunct.DeleteSubKeyTree(Microsoft.Win32.Registry.LocalMachine, baseKey, Vars.vvsdirektVersion);
                    }
                    catch (System.IO.IOException)
                    {
                        // This has the same outcome as the earlier handlers: files and keys
                        // already removed stay removed, and the form closes with UnInstallResult
                        // false.
                        System.Windows.Forms.MessageBox.Show("Innan avinstallation av " + Vars.vvscaption + " kan utföras måste " + strProductName + " stängas.");
                        Vars.UnInstallResult = false;
                        this.Close();
                        return;
                    }
                    catch (System.UnauthorizedAccessException)
                    {
                        System.Windows.Forms.MessageBox.Show("Innan avinstallation av " + Vars.vvscaption + " kan utföras måste " + strProductName + " stängas.");
                        Vars.UnInstallResult = false;
                        this.Close();
                        return;
                    }
                    catch (System.Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show("Error : " + ex.Message, Vars.vvsdirektVersion, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        Vars.UnInstallResult = false;
                        this.Close();
                        return;
                    }
                }
            }

            // Final cleanup after every install location has been handled: the desktop shortcut,
            // the log file itself and the start menu folder.
            try
            {
                // The desktop shortcut is named after the version string; for example, version "X"
                // gives X.lnk on the current user's desktop.
                System.IO.FileInfo deskTopDir = new System.IO.FileInfo(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory) + "\\" + Vars.vvsdirektVersion + ".lnk");
                if (deskTopDir.Exists)
                {
                    deskTopDir.Delete();
                }
                logFile.Delete();

                //Delete Exsiting shortcutlist Folder
                System.IO.DirectoryInfo shortcutdirInfo = new DirectoryInfo(Vars.ProgramData + "\\Microsoft\\Windows\\Start Menu\\Programs\\IxdeRo\\" + Vars.vvscaption + "\\");
                if (shortcutdirInfo.Exists)
                {
                    // Only .lnk files are deleted before the folder; DirectoryInfo.Delete()
                    // without recursion throws IOException if anything else remains, which lands
                    // in the catch below.
                    System.IO.FileInfo[] delFiles = shortcutdirInfo.GetFiles("*.lnk");
                    foreach (FileInfo file in delFiles)
                    {
                        file.Delete();
                    }
                    shortcutdirInfo.Delete();
                }                
            }
            catch (System.Exception ex)
            {
                // This handler closes the form but does not return, so execution continues to the
                // final message and UnInstallResult is then set to true.
                System.Windows.Forms.MessageBox.Show("Error : " + ex.Message, Vars.vvsdirektVersion, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                Vars.UnInstallResult = false;
                this.Close();
            }

            updateStatus("");

            // When the product name contains a particular CAD product's name, an extra notice
            // about unloading its menu is shown; ToLower makes the match ignore case.
            if (strProductName.ToLower().Contains("progecad"))
            {
                System.Windows.Forms.MessageBox.Show("OBS! Innan flytt av licens till annan möjlig CAD plattform måste progeCAD startas och sen direkt avsluta för att menun skall laddas ur.\r\n "+
                    "Där efter kan ni fortsätta flytten genom att klicka på OK.", Vars.vvsdirektVersion, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Applikationen är avinstallerad.", Vars.vvsdirektVersion, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
            // This is the only place in this file that sets UnInstallResult to true.
            Vars.UnInstallResult = true;
            this.Close();
        }

        /// <summary>
        /// Only prepares the label and touches no files. A missing registry value, log file or .in
        /// file, or a malformed .in line, ends the process through Environment.Exit(0) before the
        /// form is first shown.
        /// </summary>
        private void frm_pslUninstall_Load(object sender, EventArgs e)
        {
            lbl_Status.Text = "";

            string baseKey = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall";
            string logPath = RFunct.ReadValue(Microsoft.Win32.Registry.LocalMachine, baseKey + "\\" + Vars.vvsdirektVersion, "UnstLogPath");
            if (logPath == null)
            {
                for (int i = 0; i < Vars.vvsdirektVersionPrevious.Length; i++)
                {
                    try {
                        logPath = RFunct.ReadValue(Microsoft.Win32.Registry.LocalMachine, baseKey + "\\" + Vars.vvsdirektVersionPrevious[i], "UnstLogPath");
                        if (logPath != null)
                        {
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show("Error UnstLogPath "+ex.Message+" "+ex.StackTrace);
                    }
                }
            }
            if (logPath == null)
            {
                System.Windows.Forms.MessageBox.Show("Error: Saknar installations LOG fil. Avisntallation misslyckades", Vars.vvsdirektVersion, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                System.Environment.Exit(0);
            }

            FileInfo logFile = new FileInfo(logPath);
            if (!logFile.Exists)
            {
                System.Windows.Forms.MessageBox.Show("Saknar installations LOG fil. Några filer kunde inte avinstalleras.", Vars.vvsdirektVersion, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                System.Environment.Exit(0);
            }
            FileInfo UIFile = new FileInfo(logFile.Directory.FullName + "\\" + Vars.vvsfilename + ".in");
            if (!UIFile.Exists)
            {
                System.Windows.Forms.MessageBox.Show("Några filer har blivit modifierade eller raderade.", Vars.vvsdirektVersion, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                System.Environment.Exit(0);
            }
            string strProductName = string.Empty;
            using (StreamReader sr = new StreamReader(UIFile.FullName))
            {
                String line;
                while ((line = sr.ReadLine()) != null)
                {
                    try
                    {
                        // As in the uninstall handler, field 1 of the last line wins, and a line
                        // without '$' ends the process.
                        strProductName = line.Trim().Split('$')[1];
                    }
                    catch (Exception)
                    {
                        System.Windows.Forms.MessageBox.Show("Några filer har blivit modifierade eller raderade.", Vars.vvsdirektVersion, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        System.Environment.Exit(0);
                    }

                }
            }

            // Published through Vars; frmYesNo sets the same value from the same file.
            Vars.InstalledProductName = strProductName;
            this.lbl_Status.Text = "Avinstallerar "+ Vars.vvscaption +" "+strProductName;
        }

        /// <summary>
        /// Cancel only records a negative result, since nothing has been deleted at this point.
        /// </summary>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            Vars.UnInstallResult = false;
            this.Close();
        }

        /// <summary>
        /// Refresh repaints right away, which matters because the uninstall runs synchronously on
        /// the UI thread and no paint messages are processed until it finishes.
        /// </summary>
        private void updateStatus(String strStatus){
            this.lbl_Status.Text = strStatus;
            this.Refresh();
        }       
    }
}
