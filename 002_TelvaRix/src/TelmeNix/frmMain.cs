/*
 * Detects which IxdeRo products are installed by listing the subkeys of the machine-wide Uninstall
 * registry key and matching their names against fixed product substrings. It then rebuilds six
 * shared lookup tables in GblVal: Guids, Productversion, Productcaption, ProductCaptionFolder,
 * Registryvariable and Menugroupname. All six use the same product key strings, so a key such as
 * "IxdeRoEL" finds its entry in each table. The constructor's Login call sets GblVal.IsSelnonia,
 * which picks the full product set over the SkalaFormat-only set. Only after every table is filled
 * does the load handler call selectAllToolStripMenuItem_Click and Form1_Load_Auto, so those calls
 * see the current tables.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Management;
using System.Windows.Threading;

namespace TelmeNix
{
    public partial class frmMain
    {
        #region fields
        List<string> selecteditems;

        public System.Windows.Threading.Dispatcher dispatcher;

        private List<string> keylist = new List<string>();
        /// <summary>
        /// Holds the same Uninstall path that Form1_Load spells out again in its local registry_key
        /// variable.
        /// </summary>
        private string keyName = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
        private DirectoryInfo ixderodir = null;
        public CheckedListBox uninstallprograms;
        private int previousIndex = -1;
        private int tabselectedindex = 0;
        private bool Manual = false;
        private List<TabPage> tabs;
        #endregion

        #region constructor
        /// <summary>
        /// Runs Login before any load event can fire, so GblVal.IsSelnonia is already true when
        /// Form1_Load checks it.
        /// </summary>
        public frmMain()
        {
            // The bool that Login returns is discarded here.
            Login();
        }
        
        #endregion

        #region Login
        /// <summary>
        /// Has no branch and no failure path: it sets the global flag and returns true on every
        /// call.
        /// </summary>
        private bool Login()
        {
           GblVal.IsSelnonia = true;

            return true;
        }
        #endregion

        #region Form1_Load
        /// <summary>
        /// Public handler with the standard event signature; it ignores both sender and e. The
        /// subkey names are read from the registry once into an array. Every later test rescans
        /// that in-memory array, nine products for each of six tables, without reading the registry
        /// again. If no subkey matches, all six tables end up empty but not null.
        /// </summary>
        public void Form1_Load(object sender, EventArgs e)
        {
            // A new Hashtable is made on each load rather than cleared, so a product uninstalled
            // since the last load loses its key in every table.
            GblVal.Guids = new Hashtable();

            // Only HKEY_LOCAL_MACHINE is searched, so products registered solely under a per-user
            // Uninstall key are not found.
            string registry_key = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall";

            // Matching is a case-insensitive substring test on the subkey name, so one key can
            // match several products. For example, "IxdeRo EL LT" contains both "ixdero el"
            // and "ixdero el lt". The LT entries in this filter are already covered by their
            // shorter prefixes but do no harm.
            string[] ixderosubkeys = RFunct.ReadSubKeys(Registry.LocalMachine, registry_key).Where(c => c.ToLower().Contains("ixdero brand") || c.ToLower().Contains("ixdero bom") || c.ToLower().Contains("ixdero el") || c.ToLower().Contains("ixdero vvs") || c.ToLower().Contains("ixdero brand lt") || c.ToLower().Contains("ixdero el lt") || c.ToLower().Contains("ixdero vvs lt") || c.ToLower().Contains("ixdero tele") || c.ToLower().Contains("ixdero skalaformat")).ToArray<string>();

            // Login sets IsSelnonia to true from the constructor, so this branch is taken unless
            // something resets the flag before load. The other branch registers only SkalaFormat.
            if (GblVal.IsSelnonia)
            {
                // "ixdero brand" is also a substring of "ixdero brand lt". The exclusion stops
                // an LT-only install from registering the full BRAND product. The same pattern
                // guards EL and VVS below.
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero brand") && !c.ToLower().Contains("ixdero brand lt")).ToArray<string>().Length > 0)
                {
                    // Worked example: subkeys "IxdeRo BRAND LT" and "IxdeRo TELE". In lower case
                    // the first contains "ixdero brand", but it also contains "ixdero brand lt",
                    // so this test fails. Only the BRANDLT and TELE tests pass, and every table
                    // ends with the keys IxdeRoBRANDLT and IxdeRoTELE alone.
                    GblVal.Guids["IxdeRoBRAND"] = "{57406ABE-89B7-4DC9-A508-A57DE68F245D}";
                    GblVal.Guids["IxdeRoBRAND"] = "{6FE34333-4AFA-4432-9501-C125C2F2BBBE}";
                }
                // Without the LT exclusion, a machine with only EL LT would also get a IxdeRoEL
                // entry.
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero el") && !c.ToLower().Contains("ixdero el lt")).ToArray<string>().Length > 0)
                {
                    GblVal.Guids["IxdeRoEL"] = "{5EB86C04-4F3E-4D2C-B7BB-693BBF510075}";
                    GblVal.Guids["IxdeRoEL"] = "{18BFAAFC-28A0-4885-BD06-9DE48AACEB3C}";
                }
                // The LT tests need no exclusion because the LT string is the longest pattern for
                // its product family. A subkey named "IxdeRo EL" therefore never reaches this
                // entry.
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero el lt")).ToArray<string>().Length > 0)
                    GblVal.Guids["IxdeRoELLT"] = "{BE97B0EB-C301-4563-BAF6-F1974BB95E32}";
                // Matches only names with the full "ixdero vvs lt" text. The plain VVS entry is
                // handled later by the excluded test.
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero vvs lt")).ToArray<string>().Length > 0)
                    GblVal.Guids["IxdeRoVVSLT"] = "{AEA9D498-C05B-4AB3-BBC2-09A9786F6064}";
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero brand lt")).ToArray<string>().Length > 0)
                {
                    // IxdeRoBRANDLT can sit beside IxdeRoBRAND when both an LT subkey and a non-LT
                    // BRAND subkey exist. Each of the two tests checks the subkey list on its own.
                    GblVal.Guids["IxdeRoBRANDLT"] = "{B2B52D2A-871D-465B-95C2-246DE8B39272}";
                    GblVal.Guids["IxdeRoBRANDLT"] = "{EC1A5192-2CCD-4D48-B474-23E4EACC61D6}";
                }
                // Same exclusion pattern as BRAND and EL. "IxdeRo VVS LT" alone gives only
                // IxdeRoVVSLT, while "IxdeRo VVS" gives IxdeRoVVS.
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero vvs") && !c.ToLower().Contains("ixdero vvs lt")).ToArray<string>().Length > 0)
                    GblVal.Guids["IxdeRoVVS"] = "{5E5E7A57-BCAA-4D56-9EE3-7103AF661FF5}";
                // TELE, SkalaFormat and BOM have no LT variant among the patterns, so a plain
                // substring test is enough for them.
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero tele")).ToArray<string>().Length > 0)
                    GblVal.Guids["IxdeRoTELE"] = "{A9BE1D45-90A8-406D-AC39-F35DCB493FFD}";
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero skalaformat")).ToArray<string>().Length > 0)
                {
                    // The table key ends in "LT" but the match does not require "lt". Any subkey
                    // containing "ixdero skalaformat" produces the IxdeRoSkalaFormatLT entry.
                    GblVal.Guids["IxdeRoSkalaFormatLT"] = "{6B8E65CF-F640-4AD4-818D-C2260F3CF0F7}";
                    GblVal.Guids["IxdeRoSkalaFormatLT"] = "{947DEC6E-0287-4BF7-BA4D-4CE2F31F010E}";
                }
                // BOM is checked last, but the order does not matter: each test writes its own key
                // and no key is written by two different tests.
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero bom")).ToArray<string>().Length > 0)
                    GblVal.Guids["IxdeRoBOM"] = "{E8268023-6067-40D0-9C01-0C8D1B6099B8}";
            }
            else
            {
                // In this mode SkalaFormat is the only product that can be registered. Other
                // installed products get no entries even if their subkeys were kept by the filter.
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero skalaformat")).ToArray<string>().Length > 0)
                {
                    GblVal.Guids["IxdeRoSkalaFormatLT"] = "{6B8E65CF-F640-4AD4-818D-C2260F3CF0F7}";
                    GblVal.Guids["IxdeRoSkalaFormatLT"] = "{947DEC6E-0287-4BF7-BA4D-4CE2F31F010E}";
                }
            }

            // Each version string is fixed text chosen only by which product matched. No version
            // value is read from the matched subkey.
            GblVal.Productversion = new Hashtable();

            // Repeats the product tests from the Guids block exactly, so a key exists here if and
            // only if it exists in Guids.
            if (GblVal.IsSelnonia)
            {
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero brand") && !c.ToLower().Contains("ixdero brand lt")).ToArray<string>().Length > 0)
                    GblVal.Productversion["IxdeRoBRAND"] = "IxdeRo BRAND Ver 1.0.0";
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero el") && !c.ToLower().Contains("ixdero el lt")).ToArray<string>().Length > 0)
                    GblVal.Productversion["IxdeRoEL"] = "IxdeRo EL Ver 1.0.0";
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero el lt")).ToArray<string>().Length > 0)
                    GblVal.Productversion["IxdeRoELLT"] = "IxdeRo EL LT Ver 1.0.0";
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero brand lt")).ToArray<string>().Length > 0)
                    GblVal.Productversion["IxdeRoBRANDLT"] = "IxdeRo BRAND LT Ver 1.0.0";
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero vvs lt")).ToArray<string>().Length > 0)
                    GblVal.Productversion["IxdeRoVVSLT"] = "IxdeRo VVS LT Ver 1.0.0";
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero vvs") && !c.ToLower().Contains("ixdero vvs lt")).ToArray<string>().Length > 0)
                    GblVal.Productversion["IxdeRoVVS"] = "IxdeRo VVS Ver 1.0.0";
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero tele")).ToArray<string>().Length > 0)
                    GblVal.Productversion["IxdeRoTELE"] = "IxdeRo TELE Ver 1.0.0";
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero skalaformat")).ToArray<string>().Length > 0)
                {
                    GblVal.Productversion["IxdeRoSkalaFormatLT"] = "IxdeRo SkalaFormat LT Ver 1.0.0";
                }
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero bom")).ToArray<string>().Length > 0)
                    GblVal.Productversion["IxdeRoBOM"] = "IxdeRo BOM Ver 1.0.0";
            }
            else
            {
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero skalaformat")).ToArray<string>().Length > 0)
                {
                    GblVal.Productversion["IxdeRoSkalaFormatLT"] = "IxdeRo SkalaFormat LT Ver 1.0.0";
                }
            }

            // Captions are the product names without a version suffix, keyed the same way as the
            // other tables.
            GblVal.Productcaption = new Hashtable();
            // Uses the same tests and exclusions as above. Changing a pattern in one block without
            // the others would leave the tables with different key sets.
            if (GblVal.IsSelnonia)
            {
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero brand") && !c.ToLower().Contains("ixdero brand lt")).ToArray<string>().Length > 0)
                    GblVal.Productcaption["IxdeRoBRAND"] = "IxdeRo BRAND";
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero el") && !c.ToLower().Contains("ixdero el lt")).ToArray<string>().Length > 0)
                    GblVal.Productcaption["IxdeRoEL"] = "IxdeRo EL";
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero el lt")).ToArray<string>().Length > 0)
                    GblVal.Productcaption["IxdeRoELLT"] = "IxdeRo EL LT";
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero brand lt")).ToArray<string>().Length > 0)
                    GblVal.Productcaption["IxdeRoBRANDLT"] = "IxdeRo BRAND LT";
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero vvs lt")).ToArray<string>().Length > 0)
                    GblVal.Productcaption["IxdeRoVVSLT"] = "IxdeRo VVS LT";
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero vvs") && !c.ToLower().Contains("ixdero vvs lt")).ToArray<string>().Length > 0)
                    GblVal.Productcaption["IxdeRoVVS"] = "IxdeRo VVS";
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero tele")).ToArray<string>().Length > 0)
                    GblVal.Productcaption["IxdeRoTELE"] = "IxdeRo TELE";
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero skalaformat")).ToArray<string>().Length > 0)
                    GblVal.Productcaption["IxdeRoSkalaFormatLT"] = "IxdeRo SkalaFormat LT";
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero bom")).ToArray<string>().Length > 0)
                    GblVal.Productcaption["IxdeRoBOM"] = "IxdeRo BOM";
            }
            else
            {
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero skalaformat")).ToArray<string>().Length > 0)
                    GblVal.Productcaption["IxdeRoSkalaFormatLT"] = "IxdeRo SkalaFormat LT";
            }

            // Folder captions are the caption text plus a fixed " Ver2" suffix. For example,
            // IxdeRoVVSLT maps to "IxdeRo VVS LT Ver2".
            GblVal.ProductCaptionFolder = new Hashtable();

            // Same IsSelnonia split as the earlier tables: the else branch can only add the
            // SkalaFormat folder caption.
            if (GblVal.IsSelnonia)
            {
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero brand") && !c.ToLower().Contains("ixdero brand lt")).ToArray<string>().Length > 0)
                    GblVal.ProductCaptionFolder["IxdeRoBRAND"] = "IxdeRo BRAND Ver2";
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero el") && !c.ToLower().Contains("ixdero el lt")).ToArray<string>().Length > 0)
                    GblVal.ProductCaptionFolder["IxdeRoEL"] = "IxdeRo EL Ver2";
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero el lt")).ToArray<string>().Length > 0)
                    GblVal.ProductCaptionFolder["IxdeRoELLT"] = "IxdeRo EL LT Ver2";
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero brand lt")).ToArray<string>().Length > 0)
                    GblVal.ProductCaptionFolder["IxdeRoBRANDLT"] = "IxdeRo BRAND LT Ver2";
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero vvs lt")).ToArray<string>().Length > 0)
                    GblVal.ProductCaptionFolder["IxdeRoVVSLT"] = "IxdeRo VVS LT Ver2";
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero vvs") && !c.ToLower().Contains("ixdero vvs lt")).ToArray<string>().Length > 0)
                    GblVal.ProductCaptionFolder["IxdeRoVVS"] = "IxdeRo VVS Ver2";
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero tele")).ToArray<string>().Length > 0)
                    GblVal.ProductCaptionFolder["IxdeRoTELE"] = "IxdeRo TELE Ver2";
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero skalaformat")).ToArray<string>().Length > 0)
                    GblVal.ProductCaptionFolder["IxdeRoSkalaFormatLT"] = "IxdeRo SkalaFormat LT Ver2";
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero bom")).ToArray<string>().Length > 0)
                    GblVal.ProductCaptionFolder["IxdeRoBOM"] = "IxdeRo BOM Ver2";
            }
            else
            {
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero skalaformat")).ToArray<string>().Length > 0)
                    GblVal.ProductCaptionFolder["IxdeRoSkalaFormatLT"] = "IxdeRo SkalaFormat LT Ver2";
            }

            // Maps each product key to a fixed uppercase name, such as IxdeRoEL to "EPROFILE".
            // These are plain strings and nothing here reads or writes the registry with them.
            GblVal.Registryvariable = new Hashtable();

            // The LT products get the non-LT name with "LT" appended, for example VPROFILE and
            // VPROFILELT. SkalaFormat and BOM use their own names.
            if (GblVal.IsSelnonia)
            {
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero brand") && !c.ToLower().Contains("ixdero brand lt")).ToArray<string>().Length > 0)
                    GblVal.Registryvariable["IxdeRoBRAND"] = "BLAYSTANDARD";
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero el") && !c.ToLower().Contains("ixdero el lt")).ToArray<string>().Length > 0)
                    GblVal.Registryvariable["IxdeRoEL"] = "EPROFILE";
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero el lt")).ToArray<string>().Length > 0)
                    GblVal.Registryvariable["IxdeRoELLT"] = "EPROFILELT";
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero brand lt")).ToArray<string>().Length > 0)
                    GblVal.Registryvariable["IxdeRoBRANDLT"] = "BLAYSTANDARDLT";
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero vvs lt")).ToArray<string>().Length > 0)
                    GblVal.Registryvariable["IxdeRoVVSLT"] = "VPROFILELT";
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero vvs") && !c.ToLower().Contains("ixdero vvs lt")).ToArray<string>().Length > 0)
                    GblVal.Registryvariable["IxdeRoVVS"] = "VPROFILE";
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero tele")).ToArray<string>().Length > 0)
                    GblVal.Registryvariable["IxdeRoTELE"] = "TPROFILE";
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero skalaformat")).ToArray<string>().Length > 0)
                    GblVal.Registryvariable["IxdeRoSkalaFormatLT"] = "SFLTPROFILE";
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero bom")).ToArray<string>().Length > 0)
                    GblVal.Registryvariable["IxdeRoBOM"] = "BOMPROFILE";
            }
            else
            {
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero skalaformat")).ToArray<string>().Length > 0)
                    GblVal.Registryvariable["IxdeRoSkalaFormatLT"] = "SFLTPROFILE";
            }

            // Last table built before the selection and auto-load steps run.
            GblVal.Menugroupname = new Hashtable();

            // Same nine product tests as every earlier table, with the same LT exclusions for
            // BRAND, EL and VVS.
            if (GblVal.IsSelnonia)
            {
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero brand") && !c.ToLower().Contains("ixdero brand lt")).ToArray<string>().Length > 0)
                    GblVal.Menugroupname["IxdeRoBRAND"] = "BrandD";
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero el") && !c.ToLower().Contains("ixdero el lt")).ToArray<string>().Length > 0)
                {
                    // For EL and BRANDLT two values are written to the same key in turn, and the
                    // later write is the one the table keeps.
                    GblVal.Menugroupname["IxdeRoEL"] = "ELD";
                    GblVal.Menugroupname["IxdeRoEL"] = "ELD2";
                }

                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero el lt")).ToArray<string>().Length > 0)
                    GblVal.Menugroupname["IxdeRoELLT"] = "ELDLT";
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero brand lt")).ToArray<string>().Length > 0)
                {
                    GblVal.Menugroupname["IxdeRoBRANDLT"] = "BRANDLT";
                    GblVal.Menugroupname["IxdeRoBRANDLT"] = "BRANDLT2";
                }

                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero vvs lt")).ToArray<string>().Length > 0)
                    GblVal.Menugroupname["IxdeRoVVSLT"] = "VVSDLT";
                // Names follow the product code plus "D", with an "LT" suffix for LT products:
                // VVSD for VVS and VVSDLT for VVS LT.
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero vvs") && !c.ToLower().Contains("ixdero vvs lt")).ToArray<string>().Length > 0)
                    GblVal.Menugroupname["IxdeRoVVS"] = "VVSD";
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero tele")).ToArray<string>().Length > 0)
                    GblVal.Menugroupname["IxdeRoTELE"] = "direktTELE";
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero skalaformat")).ToArray<string>().Length > 0)
                    GblVal.Menugroupname["IxdeRoSkalaFormatLT"] = "SFLT";
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero bom")).ToArray<string>().Length > 0)
                    GblVal.Menugroupname["IxdeRoBOM"] = "BOMD";
            }
            else
            {
                // As in the other tables, only the SkalaFormat entry is possible when IsSelnonia
                // is false.
                if (ixderosubkeys.Where(c => c.ToLower().Contains("ixdero skalaformat")).ToArray<string>().Length > 0)
                    GblVal.Menugroupname["IxdeRoSkalaFormatLT"] = "SFLT";
            }
            

            // check all checkboxes
            selectAllToolStripMenuItem_Click(null,null);

            // Runs after all six tables are filled and the select-all handler has run, so it sees
            // the tables for this load.
            Form1_Load_Auto();
        }
        #endregion
    }
}
