/*
 * Runs a window that uninstalls an add-in, working from records left at install time. On load it
 * reads an uninstall log path from the local-machine Uninstall key in the Windows registry. It
 * then finds a ".in" file beside that log and shows the product name read from it, exiting if any
 * piece is missing. After a yes/no confirmation, the uninstall button repeats those lookups and
 * deletes every file listed in the log. Then, for each ".in" line, it deletes fixed files in that
 * line's folder, calls Regfun and removes the registry entry. It finishes by removing shortcuts
 * and the log and ending the process.
 */
using System;
using System.Windows.Forms;

namespace psluninst
{
    public partial class frm_pslUninstall : Form
    {
        public frm_pslUninstall()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs the whole uninstall synchronously on the UI thread; status text is pushed through
        /// updateStatus so each step is shown while the handler is still running.
        /// </summary>
        private void btn_UnInstall_Click(object sender, EventArgs e)
        {
            // Starts as Cancel so that any result other than an explicit Yes from the dialog
            // aborts before anything is touched.
            DialogResult result = DialogResult.Cancel;
            // The using block disposes the confirmation dialog as soon as it has returned its
            // result.
            using (frmYesNo dYesNo = new frmYesNo())
            {
                result = dYesNo.ShowDialog();
            }

            if (DialogResult.Yes != result)
                return;

            // The product's subkey under this path holds "UnstLogPath" and is the key deleted
            // later in the per-line loop.
            string strRegKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
            updateStatus("Deleting Registry Entries...");

            // Gets the full path of the install log. A null result means the value or key is
            // absent; that is the only case that exits with code 1, while every other exit in this
            // file uses 0.
            string strLogFile = RFunct.ReadValue(Microsoft.Win32.Registry.LocalMachine, 
                                              strRegKey + "\\" + Vars.ELdirektVersion, "UnstLogPath");

            if (strLogFile == null)
            {
                MessageBox.Show("Error: Saknar installations LOG fil. Avisntallation misslyckades",
                                    Vars.ELdirektVersion, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(1);
            }

            // A registry value that points at a log which no longer exists is reported as
            // information rather than an error, and the process stops there.
            System.IO.FileInfo fiLogFile = new System.IO.FileInfo(strLogFile);
            if (!fiLogFile.Exists)
            {
                MessageBox.Show("Saknar installations LOG fil. Några filer kunde inte avinstalleras.", 
                                    Vars.ELdirektVersion, MessageBoxButtons.OK, MessageBoxIcon.Information);
                Environment.Exit(0);
            }

            // The ".in" file is expected in the same directory as the log, named from
            // Vars.eldirektfilename, e.g. "name.in".
            System.IO.FileInfo fiInFile = new System.IO.FileInfo(fiLogFile.Directory.FullName + "\\" 
                                                        + Vars.eldirektfilename + ".in");

            // Each ".in" line holds '$'-separated fields. For "C:\Cad$Prod$K1", field 0 is the
            // folder "C:\Cad", field 1 is the product "Prod" and field 2 is "K1". Only the last
            // line's product name is kept.
            string strInstalledProduct = string.Empty;
            using (System.IO.StreamReader sreader = new System.IO.StreamReader(fiInFile.FullName))
            {
                string lstrReadLine = string.Empty; 
                while ((lstrReadLine = sreader.ReadLine()) != null)
                {
                    try
                    {
                        // A line with no '$', including a blank one, makes index 1 throw. The
                        // catch then reports modified files and exits.
                        strInstalledProduct = lstrReadLine.Trim().Split('$')[1];
                    }
                    catch (Exception exc)
                    {
                        MessageBox.Show("Några filer har blivit modifierade eller raderade.",
                                    Vars.ELdirektVersion, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Environment.Exit(0);
                    }
                }
            }

            if (!fiInFile.Exists)
            {
                MessageBox.Show("Några filer har blivit modifierade eller raderade.",
                                Vars.ELdirektVersion, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(0);
            }

            // Each log line is a path relative to the log's own directory; it is trimmed, joined
            // to that directory, and deleted only if present.
            using (System.IO.StreamReader sr = new System.IO.StreamReader(fiLogFile.FullName))
            {
                string lstrLogReadLine;
                while ((lstrLogReadLine = sr.ReadLine()) != null)
                {
                    try
                    {
                        System.IO.FileInfo lfi = new System.IO.FileInfo(fiLogFile.DirectoryName + 
                                                        "\\" + lstrLogReadLine.Trim());
                        updateStatus("Deleting File : " + lfi.Name);
                        if (lfi.Exists)
                        {
                            lfi.Delete();
                        }
                    }
                    catch (System.IO.IOException ioEx)
                    {
                        // A locked or access-denied file is reported as the product still running,
                        // asking the user to close it, and the process exits without touching the
                        // registry.
                        MessageBox.Show("Innan avinstallation av " + Vars.eldirektcaption
                            + " kan utföras måste " + strInstalledProduct + " stängas.");    
                        Environment.Exit(0);
                    }
                    catch (System.UnauthorizedAccessException uaeEx)
                    {
                        MessageBox.Show("Innan avinstallation av " + Vars.eldirektcaption +" kan utföras måste "
                            + strInstalledProduct + " stängas.");
                        Environment.Exit(0);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Error : " + ex.Message, Vars.ELdirektVersion, 
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Environment.Exit(0);
                    }
                }
            }

            // The second pass over the ".in" file handles each recorded folder in turn. Any
            // exception inside a line's work lands in the outer catches below and ends the
            // process.
            Regfun objReg = new Regfun();
            using (System.IO.StreamReader sreader = new System.IO.StreamReader(fiInFile.FullName))
            {
                string lstrReadLine;
                string strCadFolder;
                while ((lstrReadLine = sreader.ReadLine()) != null)
                {
                    try
                    {
                        // Field 0 is the folder into which the add-in files were copied for this
                        // entry.
                        strCadFolder = lstrReadLine.Trim().Split('$')[0];
                        System.IO.FileInfo fi1 = new System.IO.FileInfo(strCadFolder 
                                                                + "\\CADdirektELUI.dll");
                        updateStatus("Deleting File : " + fi1.Name);

                        // This delete has its own catches so that a locked DLL stops the run
                        // before doAutoCAD and the registry calls are made for the line.
                        try
                        {
                            if (fi1.Exists)
                            {
                                fi1.Delete();
                            }
                        }
                        catch (System.IO.IOException ioEx)
                        {
                            MessageBox.Show("Innan avinstallation av " + Vars.eldirektcaption
                                + " kan utföras måste " + strInstalledProduct + " stängas.");
                            Environment.Exit(0);
                        }
                        catch (System.UnauthorizedAccessException uaeEx)
                        {
                            MessageBox.Show("Innan avinstallation av " + Vars.eldirektcaption
                                + " kan utföras måste " + strInstalledProduct + " stängas.");
                            Environment.Exit(0);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("Error : " + ex.Message, Vars.ELdirektVersion, 
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                            Environment.Exit(0);
                        }
                        
                        // Field 2 of the line is passed to Regfun.doAutoCAD. The same field also
                        // selects the matching Vars.acadList entry below.
                        objReg.doAutoCAD(lstrReadLine.Trim().Split('$')[2]);

                        // Entries are string arrays compared on index 2, ignoring case. Only the
                        // first match calls doUnInstall with its indices 1 and 2; with no match,
                        // nothing is called.
                        foreach (string[] lstrArray in Vars.acadList)
                        {
                            if (string.Equals(lstrArray[2], lstrReadLine.Trim().Split('$')[2], StringComparison.OrdinalIgnoreCase))
                            {
                                objReg.doUnInstall(lstrArray[1], lstrArray[2]);
                                break;
                            }
                        }

                        // The remaining files are deleted without an inner catch, so a failure
                        // here falls through to the outer IOException or
                        // UnauthorizedAccessException handler for the line.
                        System.IO.FileInfo fi2 = new System.IO.FileInfo(strCadFolder 
                                                                + "\\CADdirektELUI.dll.config");
                        updateStatus("Deleting File : " + fi2.Name);
                        if (fi2.Exists)
                        {
                            fi2.Delete();
                        }

                        System.IO.FileInfo fiHelp = new System.IO.FileInfo(strCadFolder 
                                                                + "\\CADdirektEL.chm");
                        updateStatus("Deleting File : " + fiHelp.Name);
                        if (fiHelp.Exists)
                        {
                            fiHelp.Delete();
                        }

                        // Help may sit either directly in the folder or in its "help" subfolder,
                        // so both locations are tried.
                        System.IO.FileInfo fiHelpDir = new System.IO.FileInfo(strCadFolder 
                                                                    + "\\help\\CADdirektEL.chm");
                        updateStatus("Deleting File : " + fiHelpDir.Name);
                        if (fiHelpDir.Exists)
                        {
                            fiHelpDir.Delete();
                        }
                        

                        System.IO.FileInfo fi3 = new System.IO.FileInfo(strCadFolder 
                                                                + "\\RoundButton.dll");
                        updateStatus("Deleting File : " + fi3.Name);
                        if (fi3.Exists)
                        {
                            fi3.Delete();
                        }

                        System.IO.FileInfo fi4 = new System.IO.FileInfo(strCadFolder 
                                                                + "\\eiutility.dll");
                        updateStatus("Deleting File : " + fi4.Name);
                        if (fi4.Exists)
                        {
                            fi4.Delete();
                        }

                        System.IO.FileInfo fi5 = new System.IO.FileInfo(strCadFolder 
                                                                + "\\EManagedWrapper.dll");
                        updateStatus("Deleting File : " + fi5.Name);
                        if (fi5.Exists)
                        {
                            fi5.Delete();
                        }
                         
                        System.IO.FileInfo fi6 = new System.IO.FileInfo(strCadFolder
                                                                + "\\DotRas.dll");
                        updateStatus("Deleting File : " + fi6.Name);
                        if (fi6.Exists)
                        {
                            fi6.Delete();
                        }


                        // File.Exists guards keep a missing file from throwing. Five files named
                        // ELdirekt with different extensions are removed.
                        if (System.IO.File.Exists(strCadFolder + "\\ELdirekt.mnc"))
                            System.IO.File.Delete(strCadFolder + "\\ELdirekt.mnc");
                        if (System.IO.File.Exists(strCadFolder + "\\ELdirekt.mns"))
                            System.IO.File.Delete(strCadFolder + "\\ELdirekt.mns");
                        if (System.IO.File.Exists(strCadFolder + "\\ELdirekt.mnr"))
                            System.IO.File.Delete(strCadFolder + "\\ELdirekt.mnr");
                        if (System.IO.File.Exists(strCadFolder + "\\ELdirekt.cui"))
                            System.IO.File.Delete(strCadFolder + "\\ELdirekt.cui");
                        if (System.IO.File.Exists(strCadFolder + "\\ELdirekt.cuix"))
                        {
                            System.IO.File.Delete(strCadFolder + "\\ELdirekt.cuix");
                        }
                        // Runs once per ".in" line, deleting the product's Uninstall subkey. A
                        // failure here only shows the exception text and stack, and the loop
                        // continues with the next line.
                        try
                        {
                            RFunct.DeleteSubKeyTree(Microsoft.Win32.Registry.LocalMachine, 
                                                    strRegKey, Vars.ELdirektVersion);
                        }
                        catch (System.Exception ex)
                        {
                            MessageBox.Show(ex.Message + " " + ex.StackTrace + " Line no 247",Vars.ELdirektVersion);
                        }
                    }
                    catch (System.IO.IOException ioEx)
                    {
                        MessageBox.Show("Innan avinstallation av " + Vars.eldirektcaption
                            + " kan utföras måste " + strInstalledProduct + " stängas.");
                        Environment.Exit(0);
                    }
                    catch (System.UnauthorizedAccessException uaeEx)
                    {
                        MessageBox.Show("Innan avinstallation av " + Vars.eldirektcaption
                            + " kan utföras måste " + strInstalledProduct + " stängas.");
                        Environment.Exit(0);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Error : " + ex.Message, Vars.ELdirektVersion, 
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Environment.Exit(0);
                    }
                }
            }

            // Final cleanup runs after all folders are processed. A failure at any step shows the
            // message and exits, so the steps after it are skipped.
            try
            {
                System.IO.FileInfo fidesk = new System.IO.FileInfo(Environment.GetFolderPath
                    (Environment.SpecialFolder.DesktopDirectory) + "\\" + Vars.ELdirektVersion + ".lnk");
                if (fidesk.Exists)
                {
                    fidesk.Delete();
                }

                // The log is deleted only now, after both passes have used its path and directory.
                fiLogFile.Delete();

                System.IO.FileInfo fi = new System.IO.FileInfo(@"C:\Users\Public\Desktop\" 
                                    + Vars.eldirektfilename + " 1.0.0.lnk");
                if (fi.Exists)
                {
                    fi.Delete();
                }

                // Shortcuts are removed first because DirectoryInfo.Delete() without the recursive
                // flag throws if the folder is not empty. Any non-".lnk" file left in it therefore
                // lands in the catch below.
                System.IO.DirectoryInfo di = new System.IO.DirectoryInfo
                                            (@"C:\ProgramData\Microsoft\Windows\Start Menu\Programs\CADdirekt\CADdirekt EL\");
                   
                if (di.Exists)
                {
                    System.IO.FileInfo[] listOfLinks = di.GetFiles("*.lnk");

                        foreach (System.IO.FileInfo link in listOfLinks)
                            link.Delete();

                    di.Delete();
                }
                
                
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error : " + ex.Message, Vars.ELdirektVersion, 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(0);
            }

            updateStatus(string.Empty);
            // ToLower plus Contains gives a case-insensitive substring match on the product name
            // from the ".in" file. That product gets an extra instruction message; all others get
            // the plain completion message.
            if (strInstalledProduct.ToLower().Contains("progecad"))
            {
                MessageBox.Show("OBS! Innan flytt av licens till annan möjlig CAD plattform måste progeCAD startas och sen direkt avsluta för att menun skall laddas ur.\r\n Där efter kan ni fortsätta flytten genom att klicka på OK.",
                                    Vars.ELdirektVersion, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show("Applikationen är avinstallerad.",
                                    Vars.ELdirektVersion, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            // Ends the process instead of closing the form, so no further form events run after a
            // completed uninstall.
            Environment.Exit(0);
        }

        /// <summary>
        /// Repeats the registry, log and ".in" checks before the window is shown. If any piece is
        /// missing, the process exits during load and the uninstall button is never reachable.
        /// </summary>
        private void frm_pslUninstall_Load(object sender, EventArgs e)
        {
            lbl_Status.Text = "";

            string strRegKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
            string strLogFile = RFunct.ReadValue(Microsoft.Win32.Registry.LocalMachine, 
                                              strRegKey + "\\" + Vars.ELdirektVersion, "UnstLogPath");

            if (strLogFile == null)
            {
                MessageBox.Show("Error: Saknar installations LOG fil. Avisntallation misslyckades",
                                    Vars.ELdirektVersion, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(1);
            }

            System.IO.FileInfo fiLogFile = new System.IO.FileInfo(strLogFile);
            if (!fiLogFile.Exists)
            {
                MessageBox.Show("Saknar installations LOG fil. Några filer kunde inte avinstalleras.", 
                                    Vars.ELdirektVersion, MessageBoxButtons.OK, MessageBoxIcon.Information);
                Environment.Exit(0);
            }

            System.IO.FileInfo fiInFile = new System.IO.FileInfo(fiLogFile.Directory.FullName + "\\" 
                                                        + Vars.eldirektfilename + ".in");
            // Existence is checked before the StreamReader below is opened on the file.
            if (!fiInFile.Exists)
            {
                MessageBox.Show("Några filer har blivit modifierade eller raderade.",
                                Vars.ELdirektVersion, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(0);
            }

            string strInstalledProduct = string.Empty;
            using (System.IO.StreamReader sreader = new System.IO.StreamReader(fiInFile.FullName))
            {
                string lstrReadLine;
                while ((lstrReadLine = sreader.ReadLine()) != null)
                {
                    try
                    {
                        strInstalledProduct = lstrReadLine.Trim().Split('$')[1];
                    }
                    catch (Exception exc)
                    {
                        MessageBox.Show("Några filer har blivit modifierade eller raderade.",
                                    Vars.ELdirektVersion, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Environment.Exit(0);
                    }
                }
                
            }
            // Stores the product name from the last ".in" line in shared Vars state for other code
            // to read, and shows it in the status label.
            Vars.InstalledProductName = strInstalledProduct;
            lbl_Status.Text = "Avinstallerar " + Vars.eldirektcaption + " " +  strInstalledProduct;
        }

        /// <summary>
        /// Cancelling ends the process at once rather than closing the form.
        /// </summary>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            Environment.Exit(0);
        }

        /// <summary>
        /// Refresh repaints the form immediately. Without it, the label would not redraw until the
        /// click handler returned, because the handler blocks the message loop.
        /// </summary>
        private void updateStatus(string strStatus)
        {
            lbl_Status.Text = strStatus;
            this.Refresh();
        }
    }
}
