/*
 * The frmMain steps the cleanup calls and no other piece holds: checking the listed products, the
 * install folder of the selected version, and the removal of what the install left under HKCU,
 * on the desktops, in the Start menu and in the CAD program's folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using TelvaRix;

namespace TelmeNix
{
    public partial class frmMain
    {
        /// <summary>CAD program folders read from the install's .in file.</summary>
        private List<string> cadfolders = new List<string>();

        /// <summary>
        /// Checks every listed product; the checked entries are the selection the cleanup works
        /// on. Before FillProductList has built the list there is nothing to check.
        /// </summary>
        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            selecteditems = new List<string>();
            if (uninstallprograms == null)
                return;
            for (int i = 0; i < uninstallprograms.Items.Count; i++)
                uninstallprograms.SetItemChecked(i, true);
            selecteditems = uninstallprograms.CheckedItems.Cast<string>().ToList();
        }

        /// <summary>
        /// The folder of the UnstLogPath the install wrote under the selected version's uninstall
        /// key, or null. The .in file there (lines "CAD folder$product$CAD key") is read now,
        /// because DoWork empties the folder before it cleans the CAD program: its key becomes
        /// GblVal.RegistryKey and its folder is kept for RemoveFilesFromCADproductPath_EL_LT.
        /// </summary>
        private DirectoryInfo GetInstallationPath()
        {
            string unstlog = RFunct.ReadValue(Registry.LocalMachine, keyName + "\\" + GblVal.selectedVersion, "UnstLogPath");
            if (unstlog == null)
                return null;
            DirectoryInfo dir = new FileInfo(unstlog).Directory;
            FileInfo infile = new FileInfo(dir.FullName + "\\" + Vars.vvsfilename + ".in");
            if (infile.Exists)
            {
                foreach (string line in File.ReadAllLines(infile.FullName))
                {
                    string[] fields = line.Trim().Split('$');
                    if (fields.Length < 3)
                        continue;
                    GblVal.RegistryKey = fields[2];
                    if (!cadfolders.Contains(fields[0]))
                        cadfolders.Add(fields[0]);
                }
            }
            return dir;
        }

        /// <summary>
        /// Removes the value under Software named after the version, which holds its install
        /// folder, for the current user and every loaded user hive.
        /// </summary>
        private void RemoveHKUserSoftware()
        {
            RFunct.DeleteValue(Registry.CurrentUser, "Software", GblVal.selectedVersion);
            foreach (string sid in Registry.Users.GetSubKeyNames())
                RFunct.DeleteValue(Registry.Users, sid + "\\Software", GblVal.selectedVersion);
        }

        /// <summary>
        /// Deletes the desktop shortcuts of this and the earlier versions from the user's and the
        /// public desktop, and the product's Start menu folder.
        /// </summary>
        private void RemoveShortcuts()
        {
            string[] folders = { Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory) + "\\", Vars.Windows + @"Users\Public\Desktop\", Vars.Windows + @"Users\Public\Public Desktop\" };
            List<string> names = new List<string>(Vars.vvsdirektVersionPrevious) { GblVal.selectedVersion, Vars.vvsdirektVersion, Vars.vvscaptionVersion, Vars.vvscaption + " Verktyg" };
            names.AddRange(Vars.brandcaptionPrevious);
            foreach (string folder in folders)
                foreach (string name in names)
                    if (File.Exists(folder + name + ".lnk"))
                        File.Delete(folder + name + ".lnk");
            DirectoryInfo startmenu = new DirectoryInfo(Vars.ProgramData + @"\Microsoft\Windows\Start Menu\Programs\IxdeRo\" + Vars.vvscaption);
            if (startmenu.Exists)
                startmenu.Delete(true);
        }

        /// <summary>
        /// Deletes the files the install copies into each CAD program folder.
        /// </summary>
        private void RemoveFilesFromCADproductPath_EL_LT()
        {
            string[] files = { "IxdeRo_EL_manual.pdf", "IxdeRoRegisterEL.exe", "eiutility.dll", Vars.vvsfilename + "UI.exe", Vars.vvsfilename + "UI.exe.config" };
            foreach (string folder in cadfolders)
                foreach (string file in files)
                    if (File.Exists(folder + "\\" + file))
                        File.Delete(folder + "\\" + file);
        }

        // GblVal.filename is always this setup's product (Vars.vvsfilename + "LT"), so the other
        // products' cases of DoWork's switch never run and have nothing to remove here.
        private void RemoveFilesFromCADproductPath_BOM() { }
        private void RemoveFilesFromCADproductPath_BRAND() { }
        private void RemoveFilesFromCADproductPath_EL() { }
        private void RemoveFilesFromCADproductPath_VVS_LT() { }
        private void RemoveFilesFromCADproductPath_BRAND_LT() { }
        private void RemoveFilesFromCADproductPath_VVS() { }
        private void RemoveFilesFromCADproductPath_TELE() { }
    }
}
