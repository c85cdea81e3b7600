/*
 * Finds which IxdeRo products are installed by reading the subkey names under the machine-wide
 * Uninstall registry key, then fills GblVal's per-product tables for the products it finds. One
 * filtered list of matching names is built first, and every later test reads only that list, so
 * all the tables agree on which products were found. The IsSelnonia flag decides whether any of
 * the nine product keys can be recorded or only the SkalaFormat key. Each table is filled in its
 * own pass over the same tests, and the select-all menu handler runs only after the last table is
 * built.
 */
using Microsoft.Win32;
using System;
using System.Collections;
using System.Linq;
using System.Management;
using System.Windows.Forms;

namespace TelmeNix
{
    public partial class frmMain
    {
        /// <summary>
        /// Builds six product tables from the installed uninstall entries, then selects everything.
        /// Every table is recreated here, so products found on an earlier load do not linger. All
        /// six tables use the same key for a product, such as "IxdeRoEL", and get an entry under
        /// the same match test. If you add a product, add it to all six with an identical
        /// condition.
        /// </summary>
        private void Form1_Load_Auto()
        {
            // Reset on every load, before any product table is rebuilt, so the value does not
            // carry over from an earlier load.
            tabselectedindex = 0;
            // A Hashtable uses the key's own Equals, so string keys are matched case-sensitively
            // and readers must use the exact mixed-case keys written below, such as
            // "IxdeRoSkalaFormatLT".
            GblVal.Guids = new Hashtable();
            // The path is relative, with no leading backslash, and is opened under the
            // Registry.LocalMachine root passed to ReadSubKeys below.
            string uninstallpath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
            // Only the subkey names under the HKLM Uninstall key are matched, after lowercasing,
            // by substring. So "ixdero brand" also matches "ixdero brand lt", and the same
            // holds for EL and VVS. The per-product tests below exclude the LT names to tell the
            // two apart. If nothing matches, the array is empty, every table stays empty, and
            // select-all still runs.
            string[] ixderoSCenterList = RFunct.ReadSubKeys(Registry.LocalMachine, uninstallpath).Where(f => (f.ToLower().Contains("ixdero brand")
                                || f.ToLower().Contains("ixdero bom")
                                || f.ToLower().Contains("ixdero el")
                                || f.ToLower().Contains("ixdero vvs")
                                || f.ToLower().Contains("ixdero brand lt")
                                || f.ToLower().Contains("ixdero el lt")
                                || f.ToLower().Contains("ixdero vvs lt")
                                || f.ToLower().Contains("ixdero tele"))
                                || f.ToLower().Contains("ixdero skalaformat")).ToArray();
            // When IsSelnonia is false, only SkalaFormat is recorded. Each of the six blocks
            // repeats this branch, so a product's full set of entries appears only under the same
            // flag value.
            if (GblVal.IsSelnonia)
            {
                // A product counts as installed if any subkey name matches. When both "ixdero
                // brand" and "ixdero brand lt" entries exist, the full and LT products are each
                // recorded.
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero brand") && !c.ToLower().Contains("ixdero brand lt")).ToArray().Length > 0)
                {
                    // Writing through the Hashtable indexer adds the key or replaces its value.
                    // Setting "IxdeRoBRAND" twice therefore raises no duplicate-key error, and the
                    // table keeps the value from the later line.
                    GblVal.Guids["IxdeRoBRAND"] = "{57406ABE-89B7-4DC9-A508-A57DE68F245D}";
                    GblVal.Guids["IxdeRoBRAND"] = "{6FE34333-4AFA-4432-9501-C125C2F2BBBE}";
                }
                // The LT exclusion keeps an "ixdero el lt" entry alone from registering the full
                // EL product. "ixdero el" still matches any name containing that text, for
                // example "ixdero elx".
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero el") && !c.ToLower().Contains("ixdero el lt")).ToArray().Length > 0)
                {
                    // Worked case: for the name "IxdeRo EL 2", the lowercased text contains
                    // "ixdero el" and not "ixdero el lt", so this block runs. For "IxdeRo EL LT"
                    // it does not run, and only the ELLT test below passes.
                    GblVal.Guids["IxdeRoEL"] = "{5EB86C04-4F3E-4D2C-B7BB-693BBF510075}";
                    GblVal.Guids["IxdeRoEL"] = "{18BFAAFC-28A0-4885-BD06-9DE48AACEB3C}";
                }
                // Each test lowercases every name again and builds a new array only to read its
                // length. The list does not change between tests, so every table gets the same yes
                // or no for a given product.
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero el lt")).ToArray().Length > 0)
                    GblVal.Guids["IxdeRoELLT"] = "{BE97B0EB-C301-4563-BAF6-F1974BB95E32}";
                // Test order does not matter here. Each test writes only its own key, and the full
                // VVS test below excludes LT names by itself.
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero vvs lt")).ToArray().Length > 0)
                    GblVal.Guids["IxdeRoVVSLT"] = "{AEA9D498-C05B-4AB3-BBC2-09A9786F6064}";
                // For the list ["IxdeRo BRAND LT"], this test passes and the BRAND test above
                // fails, so only IxdeRoBRANDLT is stored. Adding "IxdeRo BRAND" to the list makes
                // both tests pass.
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero brand lt")).ToArray().Length > 0)
                {
                    GblVal.Guids["IxdeRoBRANDLT"] = "{B2B52D2A-871D-465B-95C2-246DE8B39272}";
                    GblVal.Guids["IxdeRoBRANDLT"] = "{EC1A5192-2CCD-4D48-B474-23E4EACC61D6}";
                }
                // For "IxdeRo VVS LT", the first condition holds but the second fails, so
                // IxdeRoVVS is not stored. That name is counted only by the VVSLT test above.
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero vvs") && !c.ToLower().Contains("ixdero vvs lt")).ToArray().Length > 0)
                    GblVal.Guids["IxdeRoVVS"] = "{5E5E7A57-BCAA-4D56-9EE3-7103AF661FF5}";
                // TELE, SkalaFormat and BOM have no LT variant to exclude, so one substring test
                // decides each of them.
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero tele")).ToArray().Length > 0)
                    GblVal.Guids["IxdeRoTELE"] = "{A9BE1D45-90A8-406D-AC39-F35DCB493FFD}";
                // The match text has no LT, yet the key used in all six tables is
                // "IxdeRoSkalaFormatLT". Any name containing "ixdero skalaformat" is recorded
                // under that key.
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero skalaformat")).ToArray().Length > 0)
                {
                    GblVal.Guids["IxdeRoSkalaFormatLT"] = "{6B8E65CF-F640-4AD4-818D-C2260F3CF0F7}";
                    GblVal.Guids["IxdeRoSkalaFormatLT"] = "{947DEC6E-0287-4BF7-BA4D-4CE2F31F010E}";
                }
                // The first filter also lists "ixdero bom", so an install with only BOM gives a
                // one-name list, and only this block runs in the flag-true branch.
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero bom")).ToArray().Length > 0)
                    GblVal.Guids["IxdeRoBOM"] = "{E8268023-6067-40D0-9C01-0C8D1B6099B8}";
            }
            else
            {
                // With IsSelnonia false, this is the only test. A list holding just "IxdeRo EL",
                // for example, leaves Guids empty even though that name passed the first filter.
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero skalaformat")).ToArray().Length > 0)
                {
                    GblVal.Guids["IxdeRoSkalaFormatLT"] = "{6B8E65CF-F640-4AD4-818D-C2260F3CF0F7}";
                    GblVal.Guids["IxdeRoSkalaFormatLT"] = "{947DEC6E-0287-4BF7-BA4D-4CE2F31F010E}";
                }
            }

            // The version strings are fixed texts set here and none is read from the uninstall
            // entry. Every detected product gets its "Ver 1.0.0" text whatever build is installed.
            GblVal.Productversion = new Hashtable();
            if (GblVal.IsSelnonia) 
            {
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero brand") && !c.ToLower().Contains("ixdero brand lt")).ToArray().Length > 0)
                    GblVal.Productversion["IxdeRoBRAND"] = "IxdeRo BRAND Ver 1.0.0";
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero el") && !c.ToLower().Contains("ixdero el lt")).ToArray().Length > 0)
                    GblVal.Productversion["IxdeRoEL"] = "IxdeRo EL Ver 1.0.0";
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero el lt")).ToArray().Length > 0)
                    GblVal.Productversion["IxdeRoELLT"] = "IxdeRo EL LT Ver 1.0.0";
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero brand lt")).ToArray().Length > 0)
                    GblVal.Productversion["IxdeRoBRANDLT"] = "IxdeRo BRAND LT Ver 1.0.0";
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero vvs lt")).ToArray().Length > 0)
                    GblVal.Productversion["IxdeRoVVSLT"] = "IxdeRo VVS LT Ver 1.0.0";
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero vvs") && !c.ToLower().Contains("ixdero vvs lt")).ToArray().Length > 0)
                    GblVal.Productversion["IxdeRoVVS"] = "IxdeRo VVS Ver 1.0.0";
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero tele")).ToArray().Length > 0)
                    GblVal.Productversion["IxdeRoTELE"] = "IxdeRo TELE Ver 1.0.0";
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero skalaformat")).ToArray().Length > 0)
                    GblVal.Productversion["IxdeRoSkalaFormatLT"] = "IxdeRo SkalaFormat LT Ver 1.0.0";
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero bom")).ToArray().Length > 0)
                    GblVal.Productversion["IxdeRoBOM"] = "IxdeRo BOM Ver 1.0.0";
            }
            else 
            {
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero skalaformat")).ToArray().Length > 0)
                    GblVal.Productversion["IxdeRoSkalaFormatLT"] = "IxdeRo SkalaFormat LT Ver 1.0.0";
            }

            // Looking up a key that was never stored returns null from a Hashtable. A reader
            // asking for an undetected product gets null, not an exception.
            GblVal.Productcaption = new Hashtable();
            if (GblVal.IsSelnonia) 
            {
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero brand") && !c.ToLower().Contains("ixdero brand lt")).ToArray().Length > 0)
                    GblVal.Productcaption["IxdeRoBRAND"] = "IxdeRo BRAND";
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero el") && !c.ToLower().Contains("ixdero el lt")).ToArray().Length > 0)
                    GblVal.Productcaption["IxdeRoEL"] = "IxdeRo EL";
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero el lt")).ToArray().Length > 0)
                    GblVal.Productcaption["IxdeRoELLT"] = "IxdeRo EL LT";
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero brand lt")).ToArray().Length > 0)
                    GblVal.Productcaption["IxdeRoBRANDLT"] = "IxdeRo BRAND LT";
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero vvs lt")).ToArray().Length > 0)
                    GblVal.Productcaption["IxdeRoVVSLT"] = "IxdeRo VVS LT";
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero vvs") && !c.ToLower().Contains("ixdero vvs lt")).ToArray().Length > 0)
                    GblVal.Productcaption["IxdeRoVVS"] = "IxdeRo VVS";
                // Unlike the other captions, the TELE caption already ends in "Ver2", so its
                // caption and its folder-name value are the same string.
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero tele")).ToArray().Length > 0)
                    GblVal.Productcaption["IxdeRoTELE"] = "IxdeRo TELE Ver2";
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero skalaformat")).ToArray().Length > 0)
                    GblVal.Productcaption["IxdeRoSkalaFormatLT"] = "IxdeRo SkalaFormat LT";
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero bom")).ToArray().Length > 0)
                    GblVal.Productcaption["IxdeRoBOM"] = "IxdeRo BOM";
            }
            else 
            {
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero skalaformat")).ToArray().Length > 0)
                    GblVal.Productcaption["IxdeRoSkalaFormatLT"] = "IxdeRo SkalaFormat LT";
            }

            // Folder names add "Ver2" to the caption. For example, "IxdeRo EL" becomes "IxdeRo
            // EL Ver2".
            GblVal.ProductCaptionFolder = new Hashtable();
            if (GblVal.IsSelnonia) 
            {
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero brand") && !c.ToLower().Contains("ixdero brand lt")).ToArray().Length > 0)
                    GblVal.ProductCaptionFolder["IxdeRoBRAND"] = "IxdeRo BRAND Ver2";
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero el") && !c.ToLower().Contains("ixdero el lt")).ToArray().Length > 0)
                    GblVal.ProductCaptionFolder["IxdeRoEL"] = "IxdeRo EL Ver2";
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero el lt")).ToArray().Length > 0)
                    GblVal.ProductCaptionFolder["IxdeRoELLT"] = "IxdeRo EL LT Ver2";
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero brand lt")).ToArray().Length > 0)
                    GblVal.ProductCaptionFolder["IxdeRoBRANDLT"] = "IxdeRo BRAND LT Ver2";
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero vvs lt")).ToArray().Length > 0)
                    GblVal.ProductCaptionFolder["IxdeRoVVSLT"] = "IxdeRo VVS LT Ver2";
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero vvs") && !c.ToLower().Contains("ixdero vvs lt")).ToArray().Length > 0)
                    GblVal.ProductCaptionFolder["IxdeRoVVS"] = "IxdeRo VVS Ver2";
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero tele")).ToArray().Length > 0)
                    GblVal.ProductCaptionFolder["IxdeRoTELE"] = "IxdeRo TELE Ver2";
                // The folder value keeps the LT suffix from the caption, giving "IxdeRo
                // SkalaFormat LT Ver2" for any SkalaFormat match.
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero skalaformat")).ToArray().Length > 0)
                    GblVal.ProductCaptionFolder["IxdeRoSkalaFormatLT"] = "IxdeRo SkalaFormat LT Ver2";
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero bom")).ToArray().Length > 0)
                    GblVal.ProductCaptionFolder["IxdeRoBOM"] = "IxdeRo BOM Ver2";
            }
            else 
            {
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero skalaformat")).ToArray().Length > 0)
                    GblVal.ProductCaptionFolder["IxdeRoSkalaFormatLT"] = "IxdeRo SkalaFormat LT Ver2";
            }

            // Each detected product maps to an upper-case profile name. An LT variant uses its
            // full product's name with "LT" appended, for example "EPROFILE" and "EPROFILELT".
            // SkalaFormat has only the one name "SFLTPROFILE".
            GblVal.Registryvariable = new Hashtable();
            if (GblVal.IsSelnonia)
            {
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero brand") && !c.ToLower().Contains("ixdero brand lt")).ToArray().Length > 0)
                    GblVal.Registryvariable["IxdeRoBRAND"] = "BLAYSTANDARD";
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero el") && !c.ToLower().Contains("ixdero el lt")).ToArray().Length > 0)
                    GblVal.Registryvariable["IxdeRoEL"] = "EPROFILE";
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero el lt")).ToArray().Length > 0)
                    GblVal.Registryvariable["IxdeRoELLT"] = "EPROFILELT";
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero brand lt")).ToArray().Length > 0)
                    GblVal.Registryvariable["IxdeRoBRANDLT"] = "BLAYSTANDARDLT";
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero vvs lt")).ToArray().Length > 0)
                    GblVal.Registryvariable["IxdeRoVVSLT"] = "VPROFILELT";
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero vvs") && !c.ToLower().Contains("ixdero vvs lt")).ToArray().Length > 0)
                    GblVal.Registryvariable["IxdeRoVVS"] = "VPROFILE";
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero tele")).ToArray().Length > 0)
                    GblVal.Registryvariable["IxdeRoTELE"] = "TPROFILE";
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero skalaformat")).ToArray().Length > 0)
                    GblVal.Registryvariable["IxdeRoSkalaFormatLT"] = "SFLTPROFILE";
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero bom")).ToArray().Length > 0)
                    GblVal.Registryvariable["IxdeRoBOM"] = "BOMPROFILE";
            }
            else {
                // This is the same single SkalaFormat entry as the other else branches, so all six
                // tables hold just that key when the flag is false.
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero skalaformat")).ToArray().Length > 0)
                    GblVal.Registryvariable["IxdeRoSkalaFormatLT"] = "SFLTPROFILE";
            }

            // Menu group names follow no single suffix scheme, so each must be copied exactly when
            // a product is added. For example, full VVS is "VVSD" and its LT form is "VVSDLT",
            // while full BRAND is "BrandD" and its LT form starts "BRANDLT".
            GblVal.Menugroupname = new Hashtable();
            if (GblVal.IsSelnonia)
            {
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero brand") && !c.ToLower().Contains("ixdero brand lt")).ToArray().Length > 0)
                    GblVal.Menugroupname["IxdeRoBRAND"] = "BrandD";
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero el") && !c.ToLower().Contains("ixdero el lt")).ToArray().Length > 0)
                {
                    // As with the GUIDs, the second write replaces the first, so "IxdeRoEL" ends
                    // up mapped to "ELD2" and "IxdeRoBRANDLT" below ends up mapped to "BRANDLT2".
                    GblVal.Menugroupname["IxdeRoEL"] = "ELD";
                    GblVal.Menugroupname["IxdeRoEL"] = "ELD2";
                }
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero el lt")).ToArray().Length > 0)
                    GblVal.Menugroupname["IxdeRoELLT"] = "ELDLT";
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero brand lt")).ToArray().Length > 0)
                {
                    GblVal.Menugroupname["IxdeRoBRANDLT"] = "BRANDLT";
                    GblVal.Menugroupname["IxdeRoBRANDLT"] = "BRANDLT2";
                }
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero vvs lt")).ToArray().Length > 0)
                    GblVal.Menugroupname["IxdeRoVVSLT"] = "VVSDLT";
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero vvs") && !c.ToLower().Contains("ixdero vvs lt")).ToArray().Length > 0)
                    GblVal.Menugroupname["IxdeRoVVS"] = "VVSD";
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero tele")).ToArray().Length > 0)
                    GblVal.Menugroupname["IxdeRoTELE"] = "direktTELE";
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero skalaformat")).ToArray().Length > 0)
                    GblVal.Menugroupname["IxdeRoSkalaFormatLT"] = "SFLT";
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero bom")).ToArray().Length > 0)
                    GblVal.Menugroupname["IxdeRoBOM"] = "BOMD";
            }
            else
            {
                // With the flag false, "SFLT" is the only menu group entry, matching the flag-true
                // value for the same key.
                if (ixderoSCenterList.Where(c => c.ToLower().Contains("ixdero skalaformat")).ToArray().Length > 0)
                    GblVal.Menugroupname["IxdeRoSkalaFormatLT"] = "SFLT";
            }

            // Called last, after all six tables have been rebuilt. It passes null for both the
            // sender and the event arguments instead of being raised by a menu click.
            selectAllToolStripMenuItem_Click(null, null);
        }
    }
}
