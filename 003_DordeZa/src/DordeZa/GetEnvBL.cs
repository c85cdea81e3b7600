/*
 * Loads the add-in's property configuration into a shared settings class and builds a
 * per-discipline view of it. GetEnvValues hands a new iutility.Properties to GetPropertyList. That
 * method first loads cproperties.config from the application folder, then, when configfilename is
 * non-empty, loads that file into the same XmlDocument, so the second file replaces the first.
 * Each loaded document gets any missing SETENV defaults appended in memory only, and is never
 * saved. Reflection then pairs the public static ...ENV fields, which hold ENV keys, with their
 * ...value fields, and fills both data and those fields from the document. Finally it groups nine
 * layer, colour and line entries per discipline and slot into savedata.
 */
using System;
using System.Collections;
using System.Text;
using System.IO;
using System.Xml;
using System.Linq;
using System.Reflection;
using iutility;

using System.Windows.Forms;

namespace DordeZa
{
    /// <summary>
    /// Callers set configfilename first, then call GetEnvValues. Afterwards data and savedata hold
    /// the results, and the static fields of iutility.Properties hold the values read from the XML.
    /// </summary>
    public class GetEnvBL
    {
        /// <summary>
        /// Path of a second configuration file. When it differs from string.Empty it is loaded
        /// after cproperties.config into the same document, so its entries are the ones read. The
        /// empty string skips it.
        /// </summary>
        public string configfilename;
        /// <summary>
        /// Map from ENV key to VALUE text, rebuilt on every GetPropertyList run. Keys are the ENV
        /// strings held by the Properties key fields, except that SysLT&lt;slot&gt;R keys are
        /// stored as SysLTR&lt;slot&gt;; for example SysLT6602R becomes SysLTR6602.
        /// </summary>
        public DataMap data;
        /// <summary>
        /// Built last. Keys such as "Kraft 6203" are a discipline label plus a slot 1 to 10, and
        /// each holds a DataMap of that slot's layer and line settings. It keeps its previous
        /// contents if GetPropertyList returns early.
        /// </summary>
        public Hashtable savedata;
        /// <summary>
        /// The new Properties instance only supplies the type to reflect on. Every field read or
        /// written is static, so the values end up in process-wide state rather than in this
        /// instance.
        /// </summary>
        public void GetEnvValues()
        {
            GetPropertyList(new iutility.Properties());
        }
        /// <summary>
        /// Runs in three phases whose order matters: add defaults to the loaded XML, copy XML
        /// values into data and the static fields, then read those fields back to build savedata.
        /// The third phase reads the value fields, not the XML, so it must come after the second.
        /// </summary>
        private void GetPropertyList(object to)
        {
            XmlDocument doc = new XmlDocument();
            // Stops Load from resolving external resources such as DTDs or entities referenced by
            // the file.
            doc.XmlResolver = null;
            // The base file sits in the application folder. If it is absent, doccreated stays
            // false and this whole defaults block is skipped.
            FileInfo f1 = new FileInfo(GblVal.AppPath + "\\cproperties.config");

            // Records whether any document content came from cproperties.config. Together with
            // configfilename it later decides whether lookups against doc are attempted at all.
            bool doccreated = false;
            if (f1.Exists == true)
            {
                // Set before loading, and still true after a later Load of configfilename replaces
                // this content.
                doccreated = true;
                // Load throws if the file is not well-formed XML, and nothing in this method
                // catches that.
                doc.Load(f1.FullName);
                // All SETENV elements as loaded, at any depth. Every presence check below scans
                // this list for its ENV attribute.
                XmlNodeList sn = doc.GetElementsByTagName("SETENV");

                // Each check below follows one pattern: scan for a key, and if it is absent append
                // its default entry, or a whole group, to the configuration element.
                bool exist = false;
                foreach (XmlNode nd in sn)
                {
                    // Exact, case-sensitive comparison, so a key spelled ekoppla does not count as
                    // present.
                    if (nd.Attributes["ENV"].Value == "EKOPPLA")
                    {
                        exist = true;
                    }
                }
                if (!exist) //Add parameter EKOPPLA
                {
                    // InnerXml += serialises every child of the configuration element to text,
                    // appends the new markup and reparses the whole string, so each append
                    // rebuilds all children. The document is never written back to disk here, so
                    // the default exists only for this run.
                    doc.GetElementsByTagName("configuration")[0].InnerXml += "<SETENV ENV=\"EKOPPLA\" VALUE=\"false\" />";
                }

                bool ladder = false;
                foreach (XmlNode node in sn)
                {
                    // Unlike the EKOPPLA check, ToUpper makes this one case-insensitive:
                    // CDLadderLT, cdladderlt and CDLADDERLT all count as present, and then no
                    // default is added.
                    if (node.Attributes["ENV"].Value.ToUpper() == "CDLADDERLT")
                    {
                        ladder = true;
                    }
                }
                if (!ladder) //Add parameter CDLADDERLT
                {
                    // The appended default uses the mixed-case spelling CDLadderLT, even though
                    // the check above ignores case.
                    doc.GetElementsByTagName("configuration")[0].InnerXml += "<SETENV ENV=\"CDLadderLT\" VALUE=\"CDLadder\" />";
                }

                bool tray = false;
                foreach (XmlNode node in sn)
                {
                    // Case-insensitive like the CDLADDERLT check; the default below is spelled
                    // CDTrayLT.
                    if (node.Attributes["ENV"].Value.ToUpper() == "CDTRAYLT")
                    {
                        tray = true;
                    }
                }
                if (!tray) //Add parameter CDTRAYLT
                {
                    doc.GetElementsByTagName("configuration")[0].InnerXml += "<SETENV ENV=\"CDTrayLT\" VALUE=\"CDTray\" />";
                }
                // exist is reused here, so it must be reset before each scan; otherwise a hit on
                // the previous key would suppress this default.
                exist = false;
                foreach (XmlNode nd in sn)
                {
                    // Back to exact-case matching, as for EKOPPLA.
                    if (nd.Attributes["ENV"].Value == "ELEDNINGTYP")
                    {
                        exist = true;
                    }
                }
                if (!exist) //Add parameter ELEDNINGTYP
                {
                    doc.GetElementsByTagName("configuration")[0].InnerXml += "<SETENV ENV=\"ELEDNINGTYP\" VALUE=\"pline\" />";
                }
                exist = false;
                foreach (XmlNode nd in sn)
                {
                    if (nd.Attributes["ENV"].Value == "E_64680")
                    {
                        exist = true;
                    }
                }
                if (!exist) //Add parameter E_64680
                {
                    // Default values for the E_ keys repeat the key with a hyphen in place of the
                    // underscore, followed by trailing dashes.
                    doc.GetElementsByTagName("configuration")[0].InnerXml += "<SETENV ENV=\"E_64680\" VALUE=\"E-64680----\" />";
                }

                // E_66000 and SysName660 act as sentinels that each stand for a whole group, and
                // one pass records both flags. The groups are appended further down, after the 2D
                // and app bar defaults.
                bool E66000 = false;
                bool SysName = false;
                foreach (XmlNode node in sn)
                {
                    if (node.Attributes["ENV"].Value == "E_66000")
                    {
                        E66000 = true;
                    }
                    else if (node.Attributes["ENV"].Value == "SysName660")
                    {
                        SysName = true;
                    }

                }
                //Config file 2D Layout --- new environment variables
                exist = false;
                // Only Stege2D is tested. If it is absent, all nine 2D layout entries are
                // appended, so a file that already holds some of the others without Stege2D ends
                // up with two entries for those keys. The later lookup takes the first in document
                // order.
                foreach (XmlNode nd in sn)
                {
                    if (nd.Attributes["ENV"].Value == "Stege2D")
                    {
                        exist = true;
                    }
                }
                if (!exist) //Add parameter Stege2D
                {
                    // Each 2D value is a semicolon-terminated list of comma pairs, here Name,Bred
                    // followed by Beskrivning,Längd.
                    doc.GetElementsByTagName("configuration")[0].InnerXml += "<SETENV ENV=\"Stege2D\" VALUE=\"Name,Bred;Beskrivning,Längd;\" />" +
                                                                             "<SETENV ENV=\"Ränna2D\" VALUE=\"Name,Bred;Beskrivning,Längd;\" />" +
                                                                             "<SETENV ENV=\"Trade2D\" VALUE=\"Name,Bred;Beskrivning,Längd;\" />" +
                                                                             "<SETENV ENV=\"FBK2D\" VALUE=\"Name,Bred;Beskrivning,Längd;\" />" +
                                                                             "<SETENV ENV=\"FBKT2D\" VALUE=\"Name,Bred;Beskrivning,Längd;\" />" +
                                                                             "<SETENV ENV=\"chkLine1\" VALUE=\"true\" />" +
                                                                             "<SETENV ENV=\"chkLine2\" VALUE=\"true\" />" +
                                                                             "<SETENV ENV=\"chkLine3\" VALUE=\"true\" />" +
                                                                             "<SETENV ENV=\"listcomponent\" VALUE=\"Stege - 2D\" />";
                }

                // The app bar settings are stored as elements with their own tag names rather than
                // as SETENV entries, so presence is tested by tag name.
                XmlNodeList appBarList = doc.GetElementsByTagName("edialogruta");
                bool appbar = false;
                // Count is zero only when no edialogruta element exists anywhere in the document.
                // Any one of them suppresses all three defaults below.
                if (appBarList.Count != 0)
                    appbar = true;

                if (!appbar) //Add parameter apbar
                {
                    // These three elements still carry ENV attributes. The later lookup scans
                    // every child element of configuration by ENV value, so it finds them just
                    // like SETENV entries.
                    doc.GetElementsByTagName("configuration")[0].InnerXml += "<eavstang ENV=\"eavstang\" VALUE=\"false\" />" +
                                                                             "<ekommandorad ENV=\"ekommandorad\" VALUE=\"false\" />" +
                                                                             "<edialogruta ENV=\"edialogruta\" VALUE=\"true\" />";
                }
                // Appends fifteen E_66… entries, but only E_66000 is tested, in the same way as
                // Stege2D.
                if (!E66000) //Add parameter E66000
                {
                    // E_66000V is the one default in this group without trailing dashes.
                    doc.GetElementsByTagName("configuration")[0].InnerXml += "<SETENV ENV=\"E_66000\" VALUE=\"E-66000----\" />" +
                  "  <SETENV ENV=\"E_66001\" VALUE=\"E-66001----\" />" +
                  "  <SETENV ENV=\"E_66020\" VALUE=\"E-66020----\" />" +
                  "  <SETENV ENV=\"E_66021\" VALUE=\"E-66021----\" />" +
                  "  <SETENV ENV=\"E_66022\" VALUE=\"E-66022----\" />" +
                  "  <SETENV ENV=\"E_66040\" VALUE=\"E-66040----\" />" +
                  "  <SETENV ENV=\"E_66041\" VALUE=\"E-66041----\" />" +
                  "  <SETENV ENV=\"E_66042\" VALUE=\"E-66042----\" />" +
                  "  <SETENV ENV=\"E_66050\" VALUE=\"E-66050----\" />" +
                  "  <SETENV ENV=\"E_66051\" VALUE=\"E-66051----\" />" +
                  "  <SETENV ENV=\"E_66052\" VALUE=\"E-66052----\" />" +
                  "  <SETENV ENV=\"E_66053\" VALUE=\"E-66053----\" />" +
                  "  <SETENV ENV=\"E_66090\" VALUE=\"E-66090----\" />" +
                  "  <SETENV ENV=\"E_66091\" VALUE=\"E-66091----\" />" +
                  "  <SETENV ENV=\"E_66000V\" VALUE=\"E-66000V\" />";
                }
                // Appends defaults for eleven slots, 660 and 6601 to 66010, across nine prefixes:
                // SysName, LayCol, LayLT, SysLT, SysLT…R, SysCol, SysLTW, LayDetD and LayColD.
                // That makes 99 entries in all, gated only by SysName660.
                if (!SysName)//add parameter SysName
                {
                    // Slots 660 and 6601 share the same defaults, PUS1 and LayCol 60. From 6602
                    // on, LayCol runs 70, 80, 90, 100, then 62, 72, 82, 92, 102.
                    doc.GetElementsByTagName("configuration")[0].InnerXml += "<SETENV ENV=\"SysName660\" VALUE=\"PUS1\" />" +
                                                                             "<SETENV ENV=\"SysName6601\" VALUE=\"PUS1\" />" +
                                                                             "<SETENV ENV=\"SysName6602\" VALUE=\"PUS2\" />" +
                                                                             "<SETENV ENV=\"SysName6603\" VALUE=\"PUS3\" />" +
                                                                             "<SETENV ENV=\"SysName6604\" VALUE=\"PUS4\" />" +
                                                                             "<SETENV ENV=\"SysName6605\" VALUE=\"PUS5\" />" +
                                                                             "<SETENV ENV=\"SysName6606\" VALUE=\"PUS6\" />" +
                                                                             "<SETENV ENV=\"SysName6607\" VALUE=\"PUS7\" />" +
                                                                             "<SETENV ENV=\"SysName6608\" VALUE=\"PUS8\" />" +
                                                                             "<SETENV ENV=\"SysName6609\" VALUE=\"PUS9\" />" +
                                                                             "<SETENV ENV=\"SysName66010\" VALUE=\"PUS10\" />" +

                                                                             "<SETENV ENV=\"LayCol660\" VALUE=\"60\" />" +
                                                                             "<SETENV ENV=\"LayCol6601\" VALUE=\"60\" />" +
                                                                             "<SETENV ENV=\"LayCol6602\" VALUE=\"70\" />" +
                                                                             "<SETENV ENV=\"LayCol6603\" VALUE=\"80\" />" +
                                                                             "<SETENV ENV=\"LayCol6604\" VALUE=\"90\" />" +
                                                                             "<SETENV ENV=\"LayCol6605\" VALUE=\"100\" />" +
                                                                             "<SETENV ENV=\"LayCol6606\" VALUE=\"62\" />" +
                                                                             "<SETENV ENV=\"LayCol6607\" VALUE=\"72\" />" +
                                                                             "<SETENV ENV=\"LayCol6608\" VALUE=\"82\" />" +
                                                                             "<SETENV ENV=\"LayCol6609\" VALUE=\"92\" />" +
                                                                             "<SETENV ENV=\"LayCol66010\" VALUE=\"102\" />" +

                                                                             "<SETENV ENV=\"LayLT660\" VALUE=\"Continuous\" />" +
                                                                             "<SETENV ENV=\"LayLT6601\" VALUE=\"Continuous\" />" +
                                                                             "<SETENV ENV=\"LayLT6602\" VALUE=\"Continuous\" />" +
                                                                             "<SETENV ENV=\"LayLT6603\" VALUE=\"Continuous\" />" +
                                                                             "<SETENV ENV=\"LayLT6604\" VALUE=\"Continuous\" />" +
                                                                             "<SETENV ENV=\"LayLT6605\" VALUE=\"Continuous\" />" +
                                                                             "<SETENV ENV=\"LayLT6606\" VALUE=\"Continuous\" />" +
                                                                             "<SETENV ENV=\"LayLT6607\" VALUE=\"Continuous\" />" +
                                                                             "<SETENV ENV=\"LayLT6608\" VALUE=\"Continuous\" />" +
                                                                             "<SETENV ENV=\"LayLT6609\" VALUE=\"Continuous\" />" +
                                                                             "<SETENV ENV=\"LayLT66010\" VALUE=\"Continuous\" />" +

                                                                             "<SETENV ENV=\"SysLT660\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"SysLT6601\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"SysLT6602\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"SysLT6603\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"SysLT6604\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"SysLT6605\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"SysLT6606\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"SysLT6607\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"SysLT6608\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"SysLT6609\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"SysLT66010\" VALUE=\"ByLayer\" />" +

                                                                             "<SETENV ENV=\"SysLT660R\" VALUE=\"Dashed_4\" />" +
                                                                             "<SETENV ENV=\"SysLT6601R\" VALUE=\"Dashed_4\" />" +
                                                                             "<SETENV ENV=\"SysLT6602R\" VALUE=\"Dashed_4\" />" +
                                                                             "<SETENV ENV=\"SysLT6603R\" VALUE=\"Dashed_4\" />" +
                                                                             "<SETENV ENV=\"SysLT6604R\" VALUE=\"Dashed_4\" />" +
                                                                             "<SETENV ENV=\"SysLT6605R\" VALUE=\"Dashed_4\" />" +
                                                                             "<SETENV ENV=\"SysLT6606R\" VALUE=\"Dashed_4\" />" +
                                                                             "<SETENV ENV=\"SysLT6607R\" VALUE=\"Dashed_4\" />" +
                                                                             "<SETENV ENV=\"SysLT6608R\" VALUE=\"Dashed_4\" />" +
                                                                             "<SETENV ENV=\"SysLT6609R\" VALUE=\"Dashed_4\" />" +
                                                                             "<SETENV ENV=\"SysLT66010R\" VALUE=\"Dashed_4\" />" +


                                                                             "<SETENV ENV=\"SysCol660\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"SysCol6601\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"SysCol6602\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"SysCol6603\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"SysCol6604\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"SysCol6605\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"SysCol6606\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"SysCol6607\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"SysCol6608\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"SysCol6609\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"SysCol66010\" VALUE=\"ByLayer\" />" +

                                                                             "<SETENV ENV=\"SysLTW660\" VALUE=\"1\" />" +
                                                                             "<SETENV ENV=\"SysLTW6601\" VALUE=\"1\" />" +
                                                                             "<SETENV ENV=\"SysLTW6602\" VALUE=\"1\" />" +
                                                                             "<SETENV ENV=\"SysLTW6603\" VALUE=\"1\" />" +
                                                                             "<SETENV ENV=\"SysLTW6604\" VALUE=\"1\" />" +
                                                                             "<SETENV ENV=\"SysLTW6605\" VALUE=\"1\" />" +
                                                                             "<SETENV ENV=\"SysLTW6606\" VALUE=\"1\" />" +
                                                                             "<SETENV ENV=\"SysLTW6607\" VALUE=\"1\" />" +
                                                                             "<SETENV ENV=\"SysLTW6608\" VALUE=\"1\" />" +
                                                                             "<SETENV ENV=\"SysLTW6609\" VALUE=\"1\" />" +
                                                                             "<SETENV ENV=\"SysLTW66010\" VALUE=\"1\" />" +



                                                                             "<SETENV ENV=\"LayDetD660\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"LayDetD6601\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"LayDetD6602\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"LayDetD6603\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"LayDetD6604\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"LayDetD6605\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"LayDetD6606\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"LayDetD6607\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"LayDetD6608\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"LayDetD6609\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"LayDetD66010\" VALUE=\"ByLayer\" />" +

                                                                             "<SETENV ENV=\"LayColD660\" VALUE=\"Red\" />" +
                                                                             "<SETENV ENV=\"LayColD6601\" VALUE=\"Red\" />" +
                                                                             "<SETENV ENV=\"LayColD6602\" VALUE=\"Red\" />" +
                                                                             "<SETENV ENV=\"LayColD6603\" VALUE=\"Red\" />" +
                                                                             "<SETENV ENV=\"LayColD6604\" VALUE=\"Red\" />" +
                                                                             "<SETENV ENV=\"LayColD6605\" VALUE=\"Red\" />" +
                                                                             "<SETENV ENV=\"LayColD6606\" VALUE=\"Red\" />" +
                                                                             "<SETENV ENV=\"LayColD6607\" VALUE=\"Red\" />" +
                                                                             "<SETENV ENV=\"LayColD6608\" VALUE=\"Red\" />" +
                                                                             "<SETENV ENV=\"LayColD6609\" VALUE=\"Red\" />" +
                                                                             "<SETENV ENV=\"LayColD66010\" VALUE=\"Red\" />";
                }
            } //Checking cproperties.config file is avilable in folder
            //CCPropertiesread Config file

            XmlNodeList sn1;
            // Runs whether or not cproperties.config existed. Loading replaces the whole document,
            // so the defaults appended above are discarded, and this file's content plus its own
            // defaults is what the later lookups see.
            if (configfilename != string.Empty) //cpropertiesread.config
            {
                doc.Load(configfilename);
                // A fresh SETENV list for the newly loaded document. The checks below repeat the
                // ones above against it, with the same case rules.
                sn1 = doc.GetElementsByTagName("SETENV");
                // Checking visibility of new tags

                bool exist = false;
                foreach (XmlNode nd in sn1)
                {
                    if (nd.Attributes["ENV"].Value == "EKOPPLA")
                    {
                        exist = true;
                    }
                }
                if (!exist) //Add parameter EKOPPLA
                {
                    doc.GetElementsByTagName("configuration")[0].InnerXml += "<SETENV ENV=\"EKOPPLA\" VALUE=\"false\" />";
                }

                // Case-insensitive, as for the first file; EKOPPLA and ELEDNINGTYP stay
                // exact-case.
                bool ladder = false;
                foreach (XmlNode node in sn1)
                {
                    if (node.Attributes["ENV"].Value.ToUpper() == "CDLADDERLT")
                    {
                        ladder = true;
                    }
                }
                if (!ladder) //Add parameter CDLADDERLT
                {
                    doc.GetElementsByTagName("configuration")[0].InnerXml += "<SETENV ENV=\"CDLadderLT\" VALUE=\"CDLadder\" />";
                }

                bool tray = false;
                foreach (XmlNode node in sn1)
                {
                    if (node.Attributes["ENV"].Value.ToUpper() == "CDTRAYLT")
                    {
                        tray = true;
                    }
                }
                if (!tray) //Add parameter CDTRAYLT
                {
                    doc.GetElementsByTagName("configuration")[0].InnerXml += "<SETENV ENV=\"CDTrayLT\" VALUE=\"CDTray\" />";
                }
                exist = false;
                foreach (XmlNode nd in sn1)
                {
                    if (nd.Attributes["ENV"].Value == "ELEDNINGTYP")
                    {
                        exist = true;
                    }
                }
                if (!exist) //Add parameter ELEDNINGTYP
                {
                    doc.GetElementsByTagName("configuration")[0].InnerXml += "<SETENV ENV=\"ELEDNINGTYP\" VALUE=\"pline\" />";
                }
                exist = false;
                foreach (XmlNode nd in sn1)
                {
                    if (nd.Attributes["ENV"].Value == "E_64680")
                    {
                        exist = true;
                    }
                }
                if (!exist) //Add parameter E_64680
                {
                    doc.GetElementsByTagName("configuration")[0].InnerXml += "<SETENV ENV=\"E_64680\" VALUE=\"E-64680----\" />";
                }

                // Same sentinel scheme: the E_66… and slot groups are added only when E_66000 or
                // SysName660 is missing from this file.
                bool E66000 = false;
                bool SysName = false;
                foreach (XmlNode node in sn1)
                {
                    if (node.Attributes["ENV"].Value == "E_66000")
                    {
                        E66000 = true;
                    }
                    else if (node.Attributes["ENV"].Value == "SysName660")
                    {
                        SysName = true;
                    }

                }

                //Config file 2D Layout --- new environment variables
                exist = false;
                // Again only Stege2D decides whether all nine 2D entries are appended.
                foreach (XmlNode nd in sn1)
                {
                    if (nd.Attributes["ENV"].Value == "Stege2D")
                    {
                        exist = true;
                    }
                }
                if (!exist) //Add parameter Stege2D
                {
                    doc.GetElementsByTagName("configuration")[0].InnerXml += "<SETENV ENV=\"Stege2D\" VALUE=\"Name,Bred;Beskrivning,Längd;\" />" +
                                                                             "<SETENV ENV=\"Ränna2D\" VALUE=\"Name,Bred;Beskrivning,Längd;\" />" +
                                                                             "<SETENV ENV=\"Trade2D\" VALUE=\"Name,Bred;Beskrivning,Längd;\" />" +
                                                                             "<SETENV ENV=\"FBK2D\" VALUE=\"Name,Bred;Beskrivning,Längd;\" />" +
                                                                             "<SETENV ENV=\"FBKT2D\" VALUE=\"Name,Bred;Beskrivning,Längd;\" />" +
                                                                             "<SETENV ENV=\"chkLine1\" VALUE=\"true\" />" +
                                                                             "<SETENV ENV=\"chkLine2\" VALUE=\"true\" />" +
                                                                             "<SETENV ENV=\"chkLine3\" VALUE=\"true\" />" +
                                                                             "<SETENV ENV=\"listcomponent\" VALUE=\"Stege - 2D\" />";
                }

                // Searches the newly loaded document at any depth for an edialogruta element.
                XmlNodeList appBarList = doc.GetElementsByTagName("edialogruta");
                bool appbar = false;
                if (appBarList.Count != 0)
                    appbar = true;

                if (!appbar) //Add parameter apbar
                {
                    doc.GetElementsByTagName("configuration")[0].InnerXml += "<eavstang ENV=\"eavstang\" VALUE=\"false\" />" +
                                                                             "<ekommandorad ENV=\"ekommandorad\" VALUE=\"false\" />" +
                                                                             "<edialogruta ENV=\"edialogruta\" VALUE=\"true\" />";
                }

                // Same fifteen entries as for the first file.
                if (!E66000) //Add parameter E66000
                {
                    doc.GetElementsByTagName("configuration")[0].InnerXml += "<SETENV ENV=\"E_66000\" VALUE=\"E-66000----\" />" +
                 "  <SETENV ENV=\"E_66001\" VALUE=\"E-66001----\" />" +
                 "  <SETENV ENV=\"E_66020\" VALUE=\"E-66020----\" />" +
                 "  <SETENV ENV=\"E_66021\" VALUE=\"E-66021----\" />" +
                 "  <SETENV ENV=\"E_66022\" VALUE=\"E-66022----\" />" +
                 "  <SETENV ENV=\"E_66040\" VALUE=\"E-66040----\" />" +
                 "  <SETENV ENV=\"E_66041\" VALUE=\"E-66041----\" />" +
                 "  <SETENV ENV=\"E_66042\" VALUE=\"E-66042----\" />" +
                 "  <SETENV ENV=\"E_66050\" VALUE=\"E-66050----\" />" +
                 "  <SETENV ENV=\"E_66051\" VALUE=\"E-66051----\" />" +
                 "  <SETENV ENV=\"E_66052\" VALUE=\"E-66052----\" />" +
                 "  <SETENV ENV=\"E_66053\" VALUE=\"E-66053----\" />" +
                 "  <SETENV ENV=\"E_66090\" VALUE=\"E-66090----\" />" +
                 "  <SETENV ENV=\"E_66091\" VALUE=\"E-66091----\" />" +
                 "  <SETENV ENV=\"E_66000V\" VALUE=\"E-66000V\" />";
                }
                // Same 99 slot entries as for the first file, with identical default values.
                if (!SysName)//add parameter SysName
                {
                    doc.GetElementsByTagName("configuration")[0].InnerXml += "<SETENV ENV=\"SysName660\" VALUE=\"PUS1\" />" +
                                                                             "<SETENV ENV=\"SysName6601\" VALUE=\"PUS1\" />" +
                                                                             "<SETENV ENV=\"SysName6602\" VALUE=\"PUS2\" />" +
                                                                             "<SETENV ENV=\"SysName6603\" VALUE=\"PUS3\" />" +
                                                                             "<SETENV ENV=\"SysName6604\" VALUE=\"PUS4\" />" +
                                                                             "<SETENV ENV=\"SysName6605\" VALUE=\"PUS5\" />" +
                                                                             "<SETENV ENV=\"SysName6606\" VALUE=\"PUS6\" />" +
                                                                             "<SETENV ENV=\"SysName6607\" VALUE=\"PUS7\" />" +
                                                                             "<SETENV ENV=\"SysName6608\" VALUE=\"PUS8\" />" +
                                                                             "<SETENV ENV=\"SysName6609\" VALUE=\"PUS9\" />" +
                                                                             "<SETENV ENV=\"SysName66010\" VALUE=\"PUS10\" />" +

                                                                             "<SETENV ENV=\"LayCol660\" VALUE=\"60\" />" +
                                                                             "<SETENV ENV=\"LayCol6601\" VALUE=\"60\" />" +
                                                                             "<SETENV ENV=\"LayCol6602\" VALUE=\"70\" />" +
                                                                             "<SETENV ENV=\"LayCol6603\" VALUE=\"80\" />" +
                                                                             "<SETENV ENV=\"LayCol6604\" VALUE=\"90\" />" +
                                                                             "<SETENV ENV=\"LayCol6605\" VALUE=\"100\" />" +
                                                                             "<SETENV ENV=\"LayCol6606\" VALUE=\"62\" />" +
                                                                             "<SETENV ENV=\"LayCol6607\" VALUE=\"72\" />" +
                                                                             "<SETENV ENV=\"LayCol6608\" VALUE=\"82\" />" +
                                                                             "<SETENV ENV=\"LayCol6609\" VALUE=\"92\" />" +
                                                                             "<SETENV ENV=\"LayCol66010\" VALUE=\"102\" />" +

                                                                             "<SETENV ENV=\"LayLT660\" VALUE=\"Continuous\" />" +
                                                                             "<SETENV ENV=\"LayLT6601\" VALUE=\"Continuous\" />" +
                                                                             "<SETENV ENV=\"LayLT6602\" VALUE=\"Continuous\" />" +
                                                                             "<SETENV ENV=\"LayLT6603\" VALUE=\"Continuous\" />" +
                                                                             "<SETENV ENV=\"LayLT6604\" VALUE=\"Continuous\" />" +
                                                                             "<SETENV ENV=\"LayLT6605\" VALUE=\"Continuous\" />" +
                                                                             "<SETENV ENV=\"LayLT6606\" VALUE=\"Continuous\" />" +
                                                                             "<SETENV ENV=\"LayLT6607\" VALUE=\"Continuous\" />" +
                                                                             "<SETENV ENV=\"LayLT6608\" VALUE=\"Continuous\" />" +
                                                                             "<SETENV ENV=\"LayLT6609\" VALUE=\"Continuous\" />" +
                                                                             "<SETENV ENV=\"LayLT66010\" VALUE=\"Continuous\" />" +

                                                                             "<SETENV ENV=\"SysLT660\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"SysLT6601\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"SysLT6602\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"SysLT6603\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"SysLT6604\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"SysLT6605\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"SysLT6606\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"SysLT6607\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"SysLT6608\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"SysLT6609\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"SysLT66010\" VALUE=\"ByLayer\" />" +

                                                                             "<SETENV ENV=\"SysLT660R\" VALUE=\"Dashed_4\" />" +
                                                                             "<SETENV ENV=\"SysLT6601R\" VALUE=\"Dashed_4\" />" +
                                                                             "<SETENV ENV=\"SysLT6602R\" VALUE=\"Dashed_4\" />" +
                                                                             "<SETENV ENV=\"SysLT6603R\" VALUE=\"Dashed_4\" />" +
                                                                             "<SETENV ENV=\"SysLT6604R\" VALUE=\"Dashed_4\" />" +
                                                                             "<SETENV ENV=\"SysLT6605R\" VALUE=\"Dashed_4\" />" +
                                                                             "<SETENV ENV=\"SysLT6606R\" VALUE=\"Dashed_4\" />" +
                                                                             "<SETENV ENV=\"SysLT6607R\" VALUE=\"Dashed_4\" />" +
                                                                             "<SETENV ENV=\"SysLT6608R\" VALUE=\"Dashed_4\" />" +
                                                                             "<SETENV ENV=\"SysLT6609R\" VALUE=\"Dashed_4\" />" +
                                                                             "<SETENV ENV=\"SysLT66010R\" VALUE=\"Dashed_4\" />" +


                                                                             "<SETENV ENV=\"SysCol660\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"SysCol6601\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"SysCol6602\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"SysCol6603\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"SysCol6604\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"SysCol6605\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"SysCol6606\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"SysCol6607\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"SysCol6608\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"SysCol6609\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"SysCol66010\" VALUE=\"ByLayer\" />" +

                                                                             "<SETENV ENV=\"SysLTW660\" VALUE=\"1\" />" +
                                                                             "<SETENV ENV=\"SysLTW6601\" VALUE=\"1\" />" +
                                                                             "<SETENV ENV=\"SysLTW6602\" VALUE=\"1\" />" +
                                                                             "<SETENV ENV=\"SysLTW6603\" VALUE=\"1\" />" +
                                                                             "<SETENV ENV=\"SysLTW6604\" VALUE=\"1\" />" +
                                                                             "<SETENV ENV=\"SysLTW6605\" VALUE=\"1\" />" +
                                                                             "<SETENV ENV=\"SysLTW6606\" VALUE=\"1\" />" +
                                                                             "<SETENV ENV=\"SysLTW6607\" VALUE=\"1\" />" +
                                                                             "<SETENV ENV=\"SysLTW6608\" VALUE=\"1\" />" +
                                                                             "<SETENV ENV=\"SysLTW6609\" VALUE=\"1\" />" +
                                                                             "<SETENV ENV=\"SysLTW66010\" VALUE=\"1\" />" +



                                                                             "<SETENV ENV=\"LayDetD660\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"LayDetD6601\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"LayDetD6602\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"LayDetD6603\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"LayDetD6604\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"LayDetD6605\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"LayDetD6606\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"LayDetD6607\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"LayDetD6608\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"LayDetD6609\" VALUE=\"ByLayer\" />" +
                                                                             "<SETENV ENV=\"LayDetD66010\" VALUE=\"ByLayer\" />" +

                                                                             "<SETENV ENV=\"LayColD660\" VALUE=\"Red\" />" +
                                                                             "<SETENV ENV=\"LayColD6601\" VALUE=\"Red\" />" +
                                                                             "<SETENV ENV=\"LayColD6602\" VALUE=\"Red\" />" +
                                                                             "<SETENV ENV=\"LayColD6603\" VALUE=\"Red\" />" +
                                                                             "<SETENV ENV=\"LayColD6604\" VALUE=\"Red\" />" +
                                                                             "<SETENV ENV=\"LayColD6605\" VALUE=\"Red\" />" +
                                                                             "<SETENV ENV=\"LayColD6606\" VALUE=\"Red\" />" +
                                                                             "<SETENV ENV=\"LayColD6607\" VALUE=\"Red\" />" +
                                                                             "<SETENV ENV=\"LayColD6608\" VALUE=\"Red\" />" +
                                                                             "<SETENV ENV=\"LayColD6609\" VALUE=\"Red\" />" +
                                                                             "<SETENV ENV=\"LayColD66010\" VALUE=\"Red\" />";
                }
            }
            // Replaced on every run, so keys from an earlier call do not carry over.
            data = new DataMap();
            Type t = to.GetType();
            // Only public static fields are read. Names ending in env, in any case, hold ENV keys,
            // and names ending in value hold the settings. The two arrays are paired by name
            // further down, not by position.
            FieldInfo[] fields1 = t.GetFields(BindingFlags.Static | BindingFlags.Public).Where(field => field.Name.ToLower().EndsWith("env")).ToArray();
            FieldInfo[] fieldsValue = t.GetFields(BindingFlags.Static | BindingFlags.Public).Where(field => field.Name.ToLower().EndsWith("value")).ToArray();
            // One pass per key field: look up its VALUE in doc, store it in data, then write it
            // into the paired value field.
            for (int i = 0; i < fields1.Length; i++)
            {
                string variablename = fields1[i].Name;
                // Starts empty. If the lookup is skipped or fails it stays empty, and the empty
                // string is what gets stored.
                StringBuilder value1 = new StringBuilder(1000);
                // The try covers only the XML lookup. The conversion and field write below run
                // outside it, so their exceptions leave the method.
                try
                {
                    // With neither file loaded, doc has no configuration element, so the lookup is
                    // skipped and value1 stays empty.
                    if (doccreated == true || configfilename != string.Empty)
                    {
                        // Only the first configuration element in document order is searched;
                        // entries outside it are never read.
                        XmlNode rootNode = doc.GetElementsByTagName("configuration")[0];
                        // Scans only the direct children of configuration. Attributes is null for
                        // text and comment nodes, so the Where drops them before the ENV test. The
                        // match is exact and case-sensitive, and with duplicate keys the first in
                        // document order wins. If nothing matches, node1 is null.
                        XmlNode node1 = (from XmlNode n in rootNode.ChildNodes.Cast<XmlNode>().Where(n => n.Attributes != null) where n.Attributes["ENV"] != null && n.Attributes["ENV"].Value == Convert.ToString(fields1[i].GetValue(to)) select n).FirstOrDefault();
                        string vale = Convert.ToString(fields1[i].GetValue(to));
                        if (vale.StartsWith("SysLT") && vale.EndsWith("R"))
                        {
                            vale = "SysLTR" + vale.Replace("SysLT", string.Empty).Replace("R", string.Empty);
                        }
                        // Only the VALUE attribute is read. A null node1, or a matching node
                        // without VALUE, throws into the catch below.
                        value1.Append(node1.Attributes["VALUE"].Value);
                    }
                }
                catch (Exception)
                {
                    // A missing key is reported per field, and the loop continues with the empty
                    // value rather than stopping.
                    MessageBox.Show(variablename + " cad not available", GblVal.productname);
                }
                // Key for data. SysLT<slot>R is rewritten as SysLTR<slot>: for SysLT660R, removing
                // SysLT gives 660R, removing every R gives 660, and the result is SysLTR660.
                // SysLTW660 ends in 0, not R, so it is kept as it is.
                string vale1 = Convert.ToString(fields1[i].GetValue(to));
                if (vale1.StartsWith("SysLT") && vale1.EndsWith("R"))
                {
                    vale1 = "SysLTR" + vale1.Replace("SysLT", string.Empty).Replace("R", string.Empty);
                }
                data[vale1] = value1.ToString();

                // Pairs by name: the key field's name with ENV removed, plus value, compared in
                // lower case. For EKOPPLAENV it looks for ekopplavalue, so EKOPPLAvalue and
                // EkopplaValue would both match. Replace is case-sensitive, so only an upper-case
                // ENV is stripped.
                var field1 = fieldsValue.Where(field => field.Name.ToLower().Equals(variablename.Replace("ENV", "").ToLower() + "value")).ToArray();
                // Two value fields whose names differ only in case would both match. That stops
                // the whole method, leaving data partly filled and savedata not rebuilt.
                if (field1.Length > 1)
                {
                    System.Windows.Forms.MessageBox.Show("sequence contains multiple elements " + variablename, GblVal.productname);
                    return;
                }
                var field2 = field1.FirstOrDefault();
                // EKOPPLA is the one boolean setting. An empty value, left when the lookup is
                // skipped or fails, is taken as false, matching the appended default. Otherwise
                // its VALUE must read true or false (case and surrounding spaces are ignored),
                // because Convert.ToBoolean accepts no other text. All other settings are stored
                // as strings.
                if (variablename == "EKOPPLAENV")
                    field2.SetValue(to, value1.Length == 0 ? false : Convert.ToBoolean(value1.ToString()));
                else
                    field2.SetValue(to, value1.ToString());
            }

            #region "Save Data"
            StringBuilder svedata = new StringBuilder(1000);
            int k = 0;
            // Rebuilt from scratch: 12 disciplines times 10 slots gives 120 entries, each present
            // even when no key field matched.
            savedata = new Hashtable();
            // Each label is a name and a three-digit number separated by one space. Only the part
            // after the space builds the keys, while the full label names the savedata entry.
            string[] distangel = { "Kanalisation 610", "Kraft 620", "Belysning 631", "Elvärme 632", "Motordrift 633", "Nödbelysning 634", "Tele 641", "Data 643", "Säkerhet 644", "Brand 646", "KNXStyr 681", "IHCStyr 682" };
            // Slot numbers are appended as text, so 620 with slot 10 gives 62010, and 620 with
            // slot 1 gives 6201.
            string[] cnt = { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10" };

            // Every label and slot pair produces a distinct key, so the loop order does not change
            // the result.
            for (int i = 0; i < distangel.Length; ++i)
            {
                for (int j = 0; j < cnt.Length; ++j)
                {
                    string tab = distangel[i];
                    // For example "Kraft 620" with slot 3 gives angel 6203.
                    string angel = tab.Split(' ')[1] + cnt[j];

                    // The nine key names this slot may have, from SysName6203 to LayColD6203,
                    // including the R variant SysLT6203R.
                    string[] configtetx = { "SysName" + angel, "LayCol" + angel, "SysCol" + angel, "LayLT" + angel, "SysLT" + angel, "SysLT" + angel + "R", "SysLTW" + angel, "LayDetD" + angel, "LayColD" + angel };
                    // Selects key fields whose current ENV string equals one of the nine names
                    // exactly; Contains compares the object from GetValue with each name using
                    // string equality. Fields for other slots are ignored, and a slot with no
                    // matching fields gets an empty map.
                    var fields2 = fields1.Where(field => configtetx.Contains(field.GetValue(to))).ToArray();
                    // One map per discipline and slot, filled from the value fields set in the
                    // loop above.
                    DataMap subdata = new DataMap();
                    for (int h = 0; h < fields2.Length; ++h)
                    {
                        string variablename = fields2[h].Name;
                        // SingleOrDefault cannot see two matches here, because the loop above has
                        // already returned on any key field with more than one value field.
                        var field1 = fieldsValue.Where(f => f.Name.ToLower().Equals(variablename.Replace("ENV", "").ToLower() + "value")).SingleOrDefault();
                        string values = Convert.ToString(fields2[h].GetValue(to));
                        // Same SysLTR renaming as for data, so both maps use one key form; for
                        // example SysLT6203R is stored as SysLTR6203.
                        if (values.StartsWith("SysLT") && values.EndsWith("R"))
                        {
                            values = "SysLTR" + values.Replace("SysLT", string.Empty).Replace("R", string.Empty);
                            // Reads the static value field as set by the loop above, not the XML,
                            // so a key that was missing from the file appears here as an empty
                            // string.
                            subdata[values] = field1.GetValue(to);

                        }
                        else
                        {
                            // Every other key, including SysLTW<slot>, is stored under its ENV
                            // string unchanged.
                            subdata[values] = field1.GetValue(to);
                        }
                    }
                    // Keyed by the full discipline label plus the slot, keeping the space, for
                    // example "Kraft 6203". The keys inside subdata carry no label.
                    savedata[tab + cnt[j]] = subdata;
                }
            }
            #endregion
        }
    }
}
