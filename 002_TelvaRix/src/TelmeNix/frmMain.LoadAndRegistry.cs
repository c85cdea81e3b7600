/*
 * Builds the per-product lookup tables that the rest of the form reads, and provides the file-lock
 * and registry-removal helpers it relies on. Form1_Load fills six shared GblVal hashtables, all
 * keyed by the same product keys, so one key such as "CADdirektEL" finds that product's GUID,
 * version text, caption, folder name, registry variable and menu group name in turn.
 * ValidateFilesClosed walks a folder and uses IsFileLocked to stop at the first file another
 * process still holds. The DeleteSubKeyTree variants remove a registry key together with
 * everything under it, and differ only in how they report the outcome. SetProgressBarValue lets
 * background work move a progress bar through the UI dispatcher.
 */
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace TelmeNix
{
    public partial class frmMain
    {
        /// <summary>
        /// Resets the tab index and rebuilds every product table from scratch, then refreshes the
        /// buttons. Each block in the method runs the same sequence of name tests against the fixed
        /// appnames list. The tables therefore end up with matching key sets: when IsSelnonia is
        /// true, a key is present in all of them or in none of them.
        /// </summary>
        private void Form1_Load()
        {
            // Starts the form on the first tab, index 0, regardless of the tab that was selected
            // before.
            tabselectedindex = 0;
            // Assigning a new Hashtable drops every entry from an earlier call, so running this
            // method again yields only the keys that the current IsSelnonia branch adds.
            GblVal.Guids = new Hashtable();
            // Every test below lowercases an entry here and checks it with Contains, so matching
            // ignores case and accepts any entry that holds the phrase anywhere in its text.
            // Because the list is fixed, each test gives the same answer on every run. Only the
            // IsSelnonia flag changes which keys are added.
            String[] appnames = { "caddirekt brand", "caddirekt el", "caddirekt vvs"
            , "caddirekt brand lt", "caddirekt el lt", "caddirekt vvs lt"
            , "caddirekt tele", "caddirekt skalaformat"
            };

            // When IsSelnonia is false, only SkalaFormat LT is registered, in this table and in
            // every table below. When it is true, every product whose name matches the list is
            // registered.
            if (GblVal.IsSelnonia)
            {
                // A plain substring test on "caddirekt brand" would also match "caddirekt brand
                // lt", so the second clause excludes the LT entry. For example, with a list
                // holding only "caddirekt brand lt", no entry passes and CADdirektBRAND is not
                // added. With the list above, "caddirekt brand" itself passes, so the key is
                // added.
                if (
                     (
                     appnames.Where(c => c.ToLower().Contains("caddirekt brand") &&
                     !c.ToLower().Contains("caddirekt brand lt")).ToArray().Length > 0
                     )
                     )
                {
                    GblVal.Guids["CADdirektBRAND"] = "{57406ABE-89B7-4DC9-A508-A57DE68F245D}";
                    GblVal.Guids["CADdirektBRAND"] = "{6FE34333-4AFA-4432-9501-C125C2F2BBBE}";
                }
                // The same exclusion applies here: "caddirekt el lt" contains "caddirekt el" and
                // would otherwise satisfy this test by itself.
                if (
                     (
                     appnames.Where(c => c.ToLower().Contains("caddirekt el")
                     && !c.ToLower().Contains("caddirekt el lt")).ToArray().Length > 0
                     )
                     )
                {
                    GblVal.Guids["CADdirektEL"] = "{5EB86C04-4F3E-4D2C-B7BB-693BBF510075}";
                    GblVal.Guids["CADdirektEL"] = "{18BFAAFC-28A0-4885-BD06-9DE48AACEB3C}";
                }
                // No exclusion clause is needed because "caddirekt el lt" is the longest phrase in
                // its family and only matches LT entries.
                if (
                     (
                     appnames.Where(c => c.ToLower().Contains("caddirekt el lt")).ToArray().Length > 0
                     )
                     )
                    GblVal.Guids["CADdirektELLT"] = "{BE97B0EB-C301-4563-BAF6-F1974BB95E32}";
                if (
                     (
                     appnames.Where(c => c.ToLower().Contains("caddirekt vvs lt")).ToArray().Length > 0
                     )
                     )
                    GblVal.Guids["CADdirektVVSLT"] = "{AEA9D498-C05B-4AB3-BBC2-09A9786F6064}";
                if (
                     (
                     appnames.Where(c => c.ToLower().Contains("caddirekt brand lt")).ToArray().Length > 0
                     )
                     )
                {
                    GblVal.Guids["CADdirektBRANDLT"] = "{B2B52D2A-871D-465B-95C2-246DE8B39272}";
                    GblVal.Guids["CADdirektBRANDLT"] = "{EC1A5192-2CCD-4D48-B474-23E4EACC61D6}";
                }
                // "caddirekt vvs lt" also contains "caddirekt vvs", so this test excludes it in
                // the same way as the BRAND and EL tests do.
                if (
                     (
                     appnames.Where(c => c.ToLower().Contains("caddirekt vvs")
                     && !c.ToLower().Contains("caddirekt vvs lt")).ToArray().Length > 0
                     )
                     )
                    GblVal.Guids["CADdirektVVS"] = "{5E5E7A57-BCAA-4D56-9EE3-7103AF661FF5}";
                if (
                     (
                     appnames.Where(c => c.ToLower().Contains("caddirekt tele")).ToArray().Length > 0
                     )
                     )
                    GblVal.Guids["CADdirektTELE"] = "{A9BE1D45-90A8-406D-AC39-F35DCB493FFD}";
                // The phrase has no "lt", yet the entry is stored under the key
                // CADdirektSkalaFormatLT. Every table uses that same key, so lookups by it stay
                // consistent.
                if (
                     (
                     appnames.Where(c => c.ToLower().Contains("caddirekt skalaformat")).ToArray().Length > 0
                     )
                     )
                {
                    GblVal.Guids["CADdirektSkalaFormatLT"] = "{6B8E65CF-F640-4AD4-818D-C2260F3CF0F7}";
                    GblVal.Guids["CADdirektSkalaFormatLT"] = "{947DEC6E-0287-4BF7-BA4D-4CE2F31F010E}";
                }
                if (
                    (
                    appnames.Where(c => c.ToLower().Contains("caddirekt bom")).ToArray().Length > 0
                    )
                    )
                    GblVal.Guids["CADdirektBOM"] = "{E8268023-6067-40D0-9C01-0C8D1B6099B8}";
            }
            else
            {
                // In this branch, CADdirektSkalaFormatLT is the only key added to any of the six
                // tables.
                if (
                     (
                     appnames.Where(c => c.ToLower().Contains("caddirekt skalaformat")).ToArray().Length > 0
                     )
                     )
                {
                    GblVal.Guids["CADdirektSkalaFormatLT"] = "{6B8E65CF-F640-4AD4-818D-C2260F3CF0F7}";
                    GblVal.Guids["CADdirektSkalaFormatLT"] = "{947DEC6E-0287-4BF7-BA4D-4CE2F31F010E}";
                }
            }

            // Holds the display version string for each product key, built with the same tests and
            // the same keys as the GUID table above.
            GblVal.Productversion = new Hashtable();
            // This branch adds a version string for each key that the GUID table also received, so
            // both tables can be looked up with one product key.
            if (GblVal.IsSelnonia)
            {
                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt brand")
                && !c.ToLower().Contains("caddirekt brand lt")).ToArray().Length > 0
                )
                )
                    GblVal.Productversion["CADdirektBRAND"] = "CADdirekt BRAND Ver 1.0.0";

                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt el")
                && !c.ToLower().Contains("caddirekt el lt")).ToArray().Length > 0
                )
                )
                    GblVal.Productversion["CADdirektEL"] = "CADdirekt EL Ver 1.0.0";

                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt el lt")).ToArray().Length > 0
                )
                )
                    GblVal.Productversion["CADdirektELLT"] = "CADdirekt EL LT Ver 1.0.0";

                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt brand lt")).ToArray().Length > 0
                )
                )
                    GblVal.Productversion["CADdirektBRANDLT"] = "CADdirekt BRAND LT Ver 1.0.0";

                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt vvs lt")).ToArray().Length > 0
                )
                )
                    GblVal.Productversion["CADdirektVVSLT"] = "CADdirekt VVS LT Ver 1.0.0";

                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt vvs")
                && !c.ToLower().Contains("caddirekt vvs lt")).ToArray().Length > 0
                )
                )
                    GblVal.Productversion["CADdirektVVS"] = "CADdirekt VVS Ver 1.0.0";

                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt tele")).ToArray().Length > 0
                )
                )
                    GblVal.Productversion["CADdirektTELE"] = "CADdirekt TELE Ver 1.0.0";

                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt skalaformat")).ToArray().Length > 0
                )
                )
                    GblVal.Productversion["CADdirektSkalaFormatLT"] = "CADdirekt SkalaFormat LT Ver 1.0.0";

                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt bom")).ToArray().Length > 0
                )
                )
                    GblVal.Productversion["CADdirektBOM"] = "CADdirekt BOM Ver 1.0.0";
            }
            else
            {
                // Mirrors the GUID table's else branch: only the SkalaFormat LT version string is
                // stored.
                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt skalaformat")).ToArray().Length > 0
                )
                )
                    GblVal.Productversion["CADdirektSkalaFormatLT"] = "CADdirekt SkalaFormat LT Ver 1.0.0";
            }

            // Holds the plain product caption for each key, without a version suffix. It uses the
            // same tests as the tables above.
            GblVal.Productcaption = new Hashtable();
            if (GblVal.IsSelnonia)
            {
                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt brand")
                && !c.ToLower().Contains("caddirekt brand lt")).ToArray().Length > 0
                )
                )
                    GblVal.Productcaption["CADdirektBRAND"] = "CADdirekt BRAND";

                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt el")
                && !c.ToLower().Contains("caddirekt el lt")).ToArray().Length > 0
                )
                )
                    GblVal.Productcaption["CADdirektEL"] = "CADdirekt EL";

                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt el lt")).ToArray().Length > 0
                )
                )
                    GblVal.Productcaption["CADdirektELLT"] = "CADdirekt EL LT";

                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt brand lt")).ToArray().Length > 0
                )
                )
                    GblVal.Productcaption["CADdirektBRANDLT"] = "CADdirekt BRAND LT";

                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt vvs lt")).ToArray().Length > 0
                )
                )
                    GblVal.Productcaption["CADdirektVVSLT"] = "CADdirekt VVS LT";

                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt vvs")
                && !c.ToLower().Contains("caddirekt vvs lt")).ToArray().Length > 0
                )
                )
                    GblVal.Productcaption["CADdirektVVS"] = "CADdirekt VVS";

                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt tele")).ToArray().Length > 0
                )
                )
                    GblVal.Productcaption["CADdirektTELE"] = "CADdirekt TELE";

                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt skalaformat")).ToArray().Length > 0
                )
                )
                    GblVal.Productcaption["CADdirektSkalaFormatLT"] = "CADdirekt SkalaFormat LT";

                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt bom")).ToArray().Length > 0
                )
                )
                    GblVal.Productcaption["CADdirektBOM"] = "CADdirekt BOM";
            }
            else
            {
                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt skalaformat")).ToArray().Length > 0
                )
                )
                    GblVal.Productcaption["CADdirektSkalaFormatLT"] = "CADdirekt SkalaFormat LT";
            }

            // Holds the folder-style name for each product, which is the caption followed by "
            // Ver2". For example, CADdirektEL maps to "CADdirekt EL Ver2".
            GblVal.ProductCaptionFolder = new Hashtable();
            if (GblVal.IsSelnonia)
            {
                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt brand")
                && !c.ToLower().Contains("caddirekt brand lt")).ToArray().Length > 0
                )
                )
                    GblVal.ProductCaptionFolder["CADdirektBRAND"] = "CADdirekt BRAND Ver2";

                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt el")
                && !c.ToLower().Contains("caddirekt el lt")).ToArray().Length > 0
                )
                )
                    GblVal.ProductCaptionFolder["CADdirektEL"] = "CADdirekt EL Ver2";

                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt el lt")).ToArray().Length > 0
                )
                )
                    GblVal.ProductCaptionFolder["CADdirektELLT"] = "CADdirekt EL LT Ver2";

                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt brand lt")).ToArray().Length > 0
                )
                )
                    GblVal.ProductCaptionFolder["CADdirektBRANDLT"] = "CADdirekt BRAND LT Ver2";

                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt vvs lt")).ToArray().Length > 0
                )
                )
                    GblVal.ProductCaptionFolder["CADdirektVVSLT"] = "CADdirekt VVS LT Ver2";

                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt vvs")
                && !c.ToLower().Contains("caddirekt vvs lt")).ToArray().Length > 0
                )
                )
                    GblVal.ProductCaptionFolder["CADdirektVVS"] = "CADdirekt VVS Ver2";

                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt tele")).ToArray().Length > 0
                )
                )
                    GblVal.ProductCaptionFolder["CADdirektTELE"] = "CADdirekt TELE Ver2";

                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt skalaformat")).ToArray().Length > 0
                )
                )
                    GblVal.ProductCaptionFolder["CADdirektSkalaFormatLT"] = "CADdirekt SkalaFormat LT Ver2";

                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt bom")).ToArray().Length > 0
                )
                )
                    GblVal.ProductCaptionFolder["CADdirektBOM"] = "CADdirekt BOM Ver2";
            }
            else
            {
                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt skalaformat")).ToArray().Length > 0
                )
                )
                    GblVal.ProductCaptionFolder["CADdirektSkalaFormatLT"] = "CADdirekt SkalaFormat LT Ver2";
            }

            // Maps each product key to the name of its registry variable. The values are stored
            // exactly as written here, and the tests match those used for the other tables.
            GblVal.Registryvariable = new Hashtable();
            if (GblVal.IsSelnonia)
            {
                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt brand")
                && !c.ToLower().Contains("caddirekt brand lt")).ToArray().Length > 0
                )
                )
                    GblVal.Registryvariable["CADdirektBRAND"] = "BLAYSTANDARD";

                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt el")
                && !c.ToLower().Contains("caddirekt el lt")).ToArray().Length > 0
                )
                )
                    GblVal.Registryvariable["CADdirektEL"] = "EPROFILE";

                // The LT variants get their own variable names, distinct from those of the full
                // products. This keeps the two products apart in any lookup that uses these
                // values.
                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt el lt")).ToArray().Length > 0
                )
                )
                    GblVal.Registryvariable["CADdirektELLT"] = "EPROFILELT";

                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt brand lt")).ToArray().Length > 0
                )
                )
                    GblVal.Registryvariable["CADdirektBRANDLT"] = "BLAYSTANDARDLT";

                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt vvs lt")).ToArray().Length > 0
                )
                )
                    GblVal.Registryvariable["CADdirektVVSLT"] = "VPROFILELT";

                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt vvs")
                && !c.ToLower().Contains("caddirekt vvs lt")).ToArray().Length > 0
                )
                )
                    GblVal.Registryvariable["CADdirektVVS"] = "VPROFILE";

                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt tele")).ToArray().Length > 0
                )
                )
                    GblVal.Registryvariable["CADdirektTELE"] = "TPROFILE";

                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt skalaformat")).ToArray().Length > 0
                )
                )
                    GblVal.Registryvariable["CADdirektSkalaFormatLT"] = "SFLTPROFILE";

                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt bom")).ToArray().Length > 0
                )
                )
                    GblVal.Registryvariable["CADdirektBOM"] = "BOMPROFILE";
            }
            else
            {
                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt skalaformat")).ToArray().Length > 0
                )
                )
                    GblVal.Registryvariable["CADdirektSkalaFormatLT"] = "SFLTPROFILE";
            }

            // Maps each product key to its menu group name. It is built last, with the same tests,
            // so its keys match those of the five tables above.
            GblVal.Menugroupname = new Hashtable();
            if (GblVal.IsSelnonia)
            {
                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt brand")
                && !c.ToLower().Contains("caddirekt brand lt")).ToArray().Length > 0
                )
                )
                    GblVal.Menugroupname["CADdirektBRAND"] = "BrandD";

                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt el")
                && !c.ToLower().Contains("caddirekt el lt")).ToArray().Length > 0
                )
                )
                {
                    GblVal.Menugroupname["CADdirektEL"] = "ELD";
                    GblVal.Menugroupname["CADdirektEL"] = "ELD2";
                }

                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt el lt")).ToArray().Length > 0
                )
                )
                    GblVal.Menugroupname["CADdirektELLT"] = "ELDLT";

                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt brand lt")).ToArray().Length > 0
                )
                )
                {
                    GblVal.Menugroupname["CADdirektBRANDLT"] = "BRANDLT";
                    GblVal.Menugroupname["CADdirektBRANDLT"] = "BRANDLT2";
                }
                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt vvs lt")).ToArray().Length > 0
                )
                )
                    GblVal.Menugroupname["CADdirektVVSLT"] = "VVSDLT";

                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt vvs")
                && !c.ToLower().Contains("caddirekt vvs lt")).ToArray().Length > 0
                )
                )
                    GblVal.Menugroupname["CADdirektVVS"] = "VVSD";

                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt tele")).ToArray().Length > 0
                )
                )
                    GblVal.Menugroupname["CADdirektTELE"] = "direktTELE";

                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt skalaformat")).ToArray().Length > 0
                )
                )
                    GblVal.Menugroupname["CADdirektSkalaFormatLT"] = "SFLT";

                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt bom")).ToArray().Length > 0
                )
                )
                    GblVal.Menugroupname["CADdirektBOM"] = "BOMD";
            }
            else
            {
                // Outside IsSelnonia, only SkalaFormat LT receives a menu group name, matching
                // every other else branch in this method.
                if (
                (
                appnames.Where(c => c.ToLower().Contains("caddirekt skalaformat")).ToArray().Length > 0
                )
                )
                    GblVal.Menugroupname["CADdirektSkalaFormatLT"] = "SFLT";
            }


            // The handler is called directly, with no sender and no event data. It therefore runs
            // here without any user click, after every table above has been filled.
            this.selectAllToolStripMenuItem_Click(null, null); //tvinga uppdatera knappar innan man har valt något...
        }

        /// <summary>
        /// Returns true only if no file in finfo's folder is held open by another process. The two
        /// allowed names are skipped. On the first locked file, the method shows its full path to
        /// the user and returns false. Any unexpected exception is logged and also gives false, so
        /// the caller only proceeds after a clean pass.
        /// </summary>
        private bool ValidateFilesClosed(FileInfo finfo)
        {
            //lista med dll-filer som behövs stänas
            List<FileInfo> files = new List<FileInfo>();
            // The pattern matches go into the list first, so when one of them is locked, that file
            // is the one reported. The full listing follows them.
            files.AddRange(finfo.Directory.GetFiles("*.arx"));
            files.AddRange(finfo.Directory.GetFiles("*32.dll"));
            files.AddRange(finfo.Directory.GetFiles("*64.dll"));
            files.AddRange(finfo.Directory.GetFiles("*.brx"));
            // GetFiles() with no pattern returns every file in the folder, including the ones
            // already added above. The walk therefore covers every file in the directory, not only
            // the plugin and DLL types.
            var allfiles = finfo.Directory.GetFiles();
            files.AddRange(allfiles);
            try
            {
                foreach (FileInfo fi in files)
                {
                    // Both sides are compared in lowercase, so these two names are skipped
                    // whatever their case on disk. Such a file can still be in use when this check
                    // runs.
                    if (fi.Name.ToLower() == "caddirektelui.dll" || //dennna fil kan vara kvar pga den har använts för att installera
                        fi.Name.ToLower() == "telvarix.exe")
                    { }
                    else
                    if ((IsFileLocked(fi)) && (fi.Exists))
                    {
                        // IsFileLocked treats a file that no longer exists as locked, because
                        // opening it throws an IOException. The Exists test after it stops a file
                        // removed since the listing from being reported.
                        System.Windows.Forms.MessageBox.Show("Innan avinstallation av stänga filer " + fi.FullName);
                        return false;
                    }
                }
            }
            catch (Exception e1)
            {
                // Exceptions that are not IOException are not caught inside IsFileLocked, for
                // example access denied on a protected file, so they arrive here. Validation then
                // fails rather than assuming the files are closed.
                appendlog("error isfilelocked " + e1.Message + " " + e1.StackTrace);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Tries to open the file for read and write with no sharing, and uses the result to infer
        /// whether another handle is open. Success means no other process holds it, so the stream
        /// is closed at once and false is returned. An IOException, including file-not-found, gives
        /// true. Other exception types leave this method.
        /// </summary>
        private bool IsFileLocked(FileInfo file)
        {
            FileStream stream = null;

            try
            {
                // FileShare.None asks for exclusive access. The open fails with an IOException
                // whenever any other handle on the file exists, even one that is only reading.
                stream = file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch (IOException)
            {
                //the file is unavailable because it is:
                //still being written to
                //or being processed by another thread
                //or does not exist (has already been processed)
                return true;
            }
            finally
            {
                // The finally block closes the stream whether the open succeeded or not. Without
                // it, a successful check would itself leave the file locked, and every later check
                // would then report it as in use.
                if (stream != null)
                    stream.Close();
            }

            //file is not locked
            return false;
        }
        /// <summary>
        /// Deletes subKey\keyName and everything beneath it under regGroup, but only if that key
        /// can be opened first. A missing key is skipped silently. Every exception, including
        /// missing rights, is swallowed, so the caller cannot tell success from failure. regGroup
        /// is not disposed here, so the caller keeps ownership of it.
        /// </summary>
        public static void DeleteSubKeyTree(RegistryKey regGroup, string subKey, string keyName)
        {
            try
            {
                RegistryKey regKey1 = regGroup;
                // The path is built by joining the two parts with a single backslash. For example,
                // "Software\\Vendor" and "App" give "Software\\Vendor\\App", relative to regGroup.
                RegistryKey regKey2 = regKey1.OpenSubKey(subKey + "\\" + keyName);
                // The probe handle is released before deletion, so this method leaves no handle of
                // its own open on the key it removes.
                if (regKey2 != null) { regKey2.Dispose(); regKey1.DeleteSubKeyTree(subKey + "\\" + keyName); }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Performs the same probe and delete as DeleteSubKeyTree, but returns true only when the
        /// key existed and the delete did not throw. A missing key and a failed delete both return
        /// false, so callers that need to tell them apart should use the string variant.
        /// </summary>
        public static bool DeleteSubKeyTreeBool(RegistryKey regGroup, string subKey, string keyName)
        {
            try
            {
                RegistryKey regKey1 = regGroup;
                RegistryKey regKey2 = regKey1.OpenSubKey(subKey + "\\" + keyName);
                if (regKey2 != null)
                {
                    regKey2.Dispose();
                    regKey1.DeleteSubKeyTree(subKey + "\\" + keyName);
                    return true;
                }
                else
                    return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Performs the same probe and delete, but reports three outcomes as text: "found and
        /// removed", "not found" or "error". This lets a caller write the result straight into a
        /// log.
        /// </summary>
        public static string DeleteSubKeyTreeString(RegistryKey regGroup, string subKey, string keyName)
        {
            try
            {
                RegistryKey regKey1 = regGroup;
                RegistryKey regKey2 = regKey1.OpenSubKey(subKey + "\\" + keyName);
                if (regKey2 != null)
                {
                    regKey2.Dispose();
                    regKey1.DeleteSubKeyTree(subKey + "\\" + keyName);
                    return "found and removed";
                }
                else
                    return "not found";
            }
            catch (Exception)
            {
                return "error";
            }
        }
        /// <summary>
        /// Removes subKey\keyName from each hive loaded under HKEY_USERS. This reaches the per-user
        /// settings of every user whose hive is currently loaded, not only those of the current
        /// user. Hives that are not loaded are not touched.
        /// </summary>
        public static void DeleteSubKeyTreeUsers(string subKey, string keyName)
        {
            try
            {
                // Registry.Users is a shared base key, so it is used without disposal. Each of its
                // subkey names is the root of one loaded user hive.
                RegistryKey regKeyBG = Registry.Users;
                string[] keynamesBG = regKeyBG.GetSubKeyNames();
                foreach (string keynameBG in keynamesBG)
                {
                    // The try block is inside the loop, so a hive that cannot be opened or cleaned
                    // is skipped and the remaining hives are still processed.
                    RegistryKey regKeyB = null;
                    try
                    {
                        // The full path starts with the hive name, for example
                        // "<hive>\\Software\\X\\Y", and both the open and the delete run relative
                        // to HKEY_USERS.
                        regKeyB = regKeyBG.OpenSubKey(keynameBG + "\\" + subKey + "\\" + keyName);
                        if (regKeyB != null) { regKeyB.Dispose(); regKeyBG.DeleteSubKeyTree(keynameBG + "\\" + subKey + "\\" + keyName); }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Queues the value change on the UI dispatcher instead of setting it directly, so worker
        /// threads can call this method. BeginInvoke returns at once, which means the bar may
        /// change after the caller has moved on.
        /// </summary>
        private void SetProgressBarValue(ProgressBar progressbar, double value)
        {
            {
                bool invokeICMT = true;
                // DispatcherPriority.Background runs the update only after higher-priority UI
                // work, such as input and rendering, has been handled. Progress updates therefore
                // never hold up the interface.
                dispatcher.BeginInvoke(DispatcherPriority.Background, new SendOrPostCallback((a) =>
                {
                    progressbar.SetValue(ProgressBar.ValueProperty, value);
                }), null);
            }
        }
    }
}
