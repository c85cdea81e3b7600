/*
 * Drives a settings dialog that moves electrical CAD settings between stored configuration and a
 * tree of panels, one panel per system class plus up to ten numbered sub-tabs per class. Loading
 * fills every combo list, pushes the global `data` map into the panels, and keeps per-class,
 * per-tab maps in `savedata`, keyed by class key plus tab text. `dataloaded` records which of
 * those pages have been shown. A class button hides the other panels and saves the page being
 * left, and the tab-change handler reloads the page being entered. OK, Save and Import validate
 * and write through `SetEnvBL`, and Import or a follow-up to Save reruns the load path against
 * another file. The About tab is rebuilt from registry licence values and machine data.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using iutility;
using useful;
using System.IO;
using System.Runtime.InteropServices;
using System.Drawing;
using Microsoft.Win32;
using System.Xml;
using System.Linq;
using Microsoft.VisualBasic.Devices;
using System.Globalization;

namespace DordeZa
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// The most recently constructed form; the constructor overwrites it, so `getInstance` only
        /// creates a form when none has been built yet in this process.
        /// </summary>
        private static frmMain _vm;
        /// <summary>
        /// Set to true around direct calls to `klasstabControl_SelectedIndexChanged`, so that a
        /// call the code makes itself does not save the page recorded in `previoustabindex`.
        /// </summary>
        bool manual = false;
        /// <summary>
        /// Current class label, built as the class button text plus a space plus the selected
        /// sub-tab text (for example "Kraft 3"). `SaveValues` and `SetText` derive keys and
        /// captions from it.
        /// </summary>
        private string vvsklass;
        /// <summary>
        /// Text of the class button last chosen. `klasstabControl_SelectedIndexChanged` prefixes it
        /// to the tab text to rebuild `vvsklass`.
        /// </summary>
        private string lastklass;
        /// <summary>
        /// Property loader, replaced by each reset or ISO load. Reset takes its `data` and
        /// `savedata` from it.
        /// </summary>
        private PropertiesBL DataList;
        /// <summary>
        /// Flat map of all panel settings that are not per tab. It is replaced on load, reset and
        /// OK, and it is the fallback source for a numbered tab that has no saved map yet.
        /// </summary>
        public DataMap data;
        /// <summary>
        /// Per-page maps keyed by class key plus tab text, for example "Kraft 6203" for Kraft tab
        /// 3. OK writes each entry through `SetEnvBL`, and Save appends each entry to the exported
        /// file.
        /// </summary>
        public Hashtable savedata = new Hashtable();
        /// <summary>
        /// Marks page keys (same format as `savedata`) whose controls have been filled at least
        /// once. `SaveValues` reads controls back only for marked pages, so defaults on a page
        /// never shown are not captured. Each load creates a new table.
        /// </summary>
        Hashtable dataloaded;
        /// <summary>
        /// Sub-tab index that was selected before the latest tab change, so the change handler can
        /// save that page before the new one is loaded.
        /// </summary>
        int previoustabindex;
        /// <summary>
        /// Holds sub-tabs 1 to 10 while `HideTabs` has removed them from the tab control, so
        /// `ShowTabs` can put the same page objects back.
        /// </summary>
        List<TabPage> klasstabs;

        /// <summary>
        /// Button found by name during load to replay the last used class view.
        /// </summary>
        private Button ButtonToRestore;
        /// <summary>
        /// Name of the class button last clicked. OK stores it as "EL_ButtonToRestore", and load
        /// reads it back to reopen the same class.
        /// </summary>
        string el_activesystemkey;

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer setup runs first, then the instance registers itself for `getInstance`.
        /// </summary>
        public frmMain()
        {
            InitializeComponent();
            _vm = this;

        }

        /// <summary>
        /// Returns the registered form, creating one only when none exists yet. A form that has
        /// been closed stays registered.
        /// </summary>
        public static frmMain getInstance()
        {
            if (_vm == null)
            {
                _vm = new frmMain();
            }
            return _vm;
        }

        /// <summary>
        /// Get available installed RAM.
        /// </summary>
        /// <returns> Returns the installed physical memory as a string with IEC byte prefix.</returns>
        public String getAvailableRAM()
        {
            // The total physical memory is read as a byte count.
            ComputerInfo ci = new ComputerInfo();
            ulong mem = ulong.Parse(ci.TotalPhysicalMemory.ToString());
            // Integer division by 1024³ truncates to whole gibibytes, so 17,000,000,000 bytes
            // shows as "15 GB" and anything under 1 GiB shows as "0 GB".
            string str_returnvalue = ((mem / (1024 * 1024 * 1024)).ToString() + " GB").ToString();
            return str_returnvalue;
        }
        
       /// <summary>
       /// Get available space on system drive
       /// </summary>
       /// <returns> Returns the available free space as a string with IEC byte prefix.</returns>
        public String getAvailableHDSpace()
        {
            // The root of the Windows directory's path (for example "C:\") picks the drive whose
            // free space is reported.
            string driveLetter = Path.GetPathRoot(Environment.GetEnvironmentVariable("WINDIR"));
            DriveInfo di = new DriveInfo(driveLetter);
            // Uses floating-point division, so the value keeps fractions. For example,
            // 53,687,091,200 free bytes gives 50.0.
            double availablespace = (((double)di.AvailableFreeSpace * 1.0) / (1024.0 * 1024.0 * 1024.0));
            // The format gives two decimals, using the current culture's decimal separator, so
            // 50.0 becomes "50.00 GB" or "50,00 GB".
            String strReturnvalue = string.Format("{0:0.00}", availablespace) + " GB"; 
            return strReturnvalue;
        }

        /// <summary>
        /// Get Current Screen Resolution.
        /// </summary>
        /// <returns> Returns the Current Screen Resolution.</returns>
        public String GetScreenResolution()
        {
            // A Graphics object for the whole screen (a null window handle) supplies a device
            // context for the device-capability queries.
            Graphics g = Graphics.FromHwnd(IntPtr.Zero);
            IntPtr desktop = g.GetHdc();
            try
            {
            int LogicalScreenHeight = GetDeviceCaps(desktop, (int)DeviceCap.VERTRES);
            // Builds "<first value> x <second value>". Note that the first value comes from the
            // `HORSIZE` index and the second from `VERTRES`.
            return GetDeviceCaps(desktop, (int)DeviceCap.HORSIZE).ToString()+ " x "+LogicalScreenHeight.ToString();
            }
            finally
            {
                // The device context is handed back before the Graphics goes, also when a query throws.
                g.ReleaseHdc(desktop);
                g.Dispose();
            }
        }

        /// <summary>
        /// Get Scaling Factor.
        /// </summary>
        /// <returns> Returns the Scaling Factor.</returns>
        public float GetScalingFactor()
        {
            // Any failure in the device queries is reported and falls through to the neutral
            // factor of 1.0.
            try
            {
                Graphics g = Graphics.FromHwnd(IntPtr.Zero);
                IntPtr desktop = g.GetHdc();
                int LogicalScreenHeight, LogicalScreenWidth, PhysicalScreenWidth, PhysicalScreenHeight, PixelsPerInch;
                try
                {
                LogicalScreenHeight = GetDeviceCaps(desktop, (int)DeviceCap.VERTRES);
                LogicalScreenWidth = GetDeviceCaps(desktop, (int)DeviceCap.HORSIZE);

                PhysicalScreenWidth = GetDeviceCaps(desktop, (int)DeviceCap.DESKTOPHORZRES);
                PhysicalScreenHeight = GetDeviceCaps(desktop, (int)DeviceCap.DESKTOPVERTRES);

                PixelsPerInch = GetDeviceCaps(desktop, (int)DeviceCap.LOGPIXELSY);
                }
                finally
                {
                    g.ReleaseHdc(desktop);
                    g.Dispose();
                }
                // Physical-to-logical height ratio. For example, 1080 physical over 864 logical
                // gives 1.25, which means 125% scaling.
                float ScreenScalingFactor = (float)PhysicalScreenHeight / (float)LogicalScreenHeight;
                float ScreenScalingFactor2 = (float)PhysicalScreenWidth / (float)LogicalScreenWidth;
                // DPI-based factor relative to the 96-DPI baseline. For example, 120 DPI / 96 =
                // 1.25 and 144 DPI / 96 = 1.5.
                float ScreenScalingFactor3 = PixelsPerInch / 96f;
              
                // The height ratio wins whenever it shows scaling. The DPI ratio is consulted only
                // when the height ratio is 1.0 or less.
                if (ScreenScalingFactor > 1.0)
                {
                    return ScreenScalingFactor;
                }

                if (ScreenScalingFactor3 > 1.0)
                {
                    return ScreenScalingFactor3;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message +" "+ e.StackTrace);
            }
            // Reached when neither ratio exceeds 1.0 or a query threw, so callers display 100%.
            return 1.0f;
        }
       
        /// <summary>
        /// Native GDI call that returns one integer capability of a device context, chosen by the
        /// index argument.
        /// </summary>
        [DllImport("gdi32.dll")]
        static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

        /// <summary>
        /// Capability indexes passed to `GetDeviceCaps` by the screen and scaling helpers.
        /// </summary>
        public enum DeviceCap
        {
            HORSIZE = 8,       // Logical screen vertical width 
            VERTRES = 10,      // Logical screen vertical height
            DESKTOPVERTRES = 117, // Physical screen vertical height
            DESKTOPHORZRES = 118, //Physical screen Horizontal Height
            LOGPIXELSY = 90,   //Logical pixels/inch in Y
        }

        /// <summary>
        /// Rewrites the numbered tab's group caption and field labels from `vvsklass`. Page 0 has
        /// no `SystemSettings` control, so it is skipped.
        /// </summary>
        private void SetText()
        {
            if (klasstabControl.SelectedIndex == 0) return;

            // Tab indexes 1 to 10 map to `systemSettings1` to `systemSettings10`. Index 0 has
            // already returned above.
            SystemSettings pg = GetVVSSystemSettings(klasstabControl.SelectedIndex);
           
            // Labels containing "Regler" get a fixed caption. The doubled ampersand is needed
            // because WinForms treats a single '&' in control text as a mnemonic marker.
            if (vvsklass.Contains("Regler"))
            {
                pg.groupBoxbrand.Text = "Styr && Reglersystem";
            }
            else
            {
                // Removes the trailing tab number to leave the class name. For example, "Kraft 3"
                // splits to last word "3", so " 3" is removed, giving "Kraft". `LoadValues` feeds
                // this caption to `GetKeyFromklass`, so it must still contain the class keyword.
                pg.groupBoxbrand.Text = vvsklass.Replace(" " + vvsklass.Split(' ').Last(), string.Empty);
            }

           
            // Every label starts with the full class and tab label, for example "Kraft 3 - Namn".
            pg.lblname15.Text = vvsklass  + " - Namn";
            pg.lblstock15.Text = vvsklass  + " - Lagerfärg";
            pg.lbllinecolor15.Text = vvsklass + " - Linjefärg";
            pg.lbllagelinetyp15.Text = vvsklass  + " - Lagerets linjetyp";
            pg.lbllinetyp15.Text = vvsklass  + " - Linjens linjetyp";
            pg.lbllinetyp16.Text = vvsklass  + " - Kabelrörlinjens linjetyp";
            pg.lbllinewidth15.Text = vvsklass  + " - Linjens bredd";
            pg.lbllayerdetail1.Text = vvsklass  + " - Färg på detaljer";
            pg.lbllayerdetail2.Text = vvsklass  + " - Lagerfärg på detaljer";
        }

        /// <summary>
        /// Returns the `SystemSettings` user control hosted on numbered sub-tab 1 to 10, or null
        /// for any other index. Callers skip index 0 before calling.
        /// </summary>
        private SystemSettings GetVVSSystemSettings(int tabindex)
        {
            SystemSettings selectedcontrol = null;
            // The tab index equals the control's number because the designer adds `tabPage15` to
            // `tabPage24` in order after page 0.
            switch (tabindex)
            {
                case 1:
                    selectedcontrol = systemSettings1;
                    break;
                case 2:
                    selectedcontrol = systemSettings2;
                    break;
                case 3:
                    selectedcontrol = systemSettings3;
                    break;
                case 4:
                    selectedcontrol = systemSettings4;
                    break;
                case 5:
                    selectedcontrol = systemSettings5;
                    break;
                case 6:
                    selectedcontrol = systemSettings6;
                    break;
                case 7:
                    selectedcontrol = systemSettings7;
                    break;
                case 8:
                    selectedcontrol = systemSettings8;
                    break;
                case 9:
                    selectedcontrol = systemSettings9;
                    break;
                case 10:
                    selectedcontrol = systemSettings10;
                    break;
            }
            return selectedcontrol;
        }

        /// <summary>
        /// Fills the selected numbered tab's controls from the best available source: the page's
        /// own saved map if it exists, otherwise the global defaults in `data`.
        /// </summary>
        private void LoadValues()
        {
            // Page 0 holds the class panels, which `DataMapToCtls` fills. Only numbered pages are
            // handled here.
            if (klasstabControl.SelectedIndex == 0) return;

            // `data` is null until the first load has run, so a tab event fired during designer
            // setup does nothing.
            if (data != null)
            {
                var selectedcontrol = GetVVSSystemSettings(klasstabControl.SelectedIndex);

                // The key comes from the group caption that `SetText` has just written. For
                // example, caption "Kraft" gives "Kraft 620".
                string key = GetKeyFromklass(selectedcontrol.groupBoxbrand.Text);
                // The page key appends the tab text, so Kraft tab 3 becomes "Kraft 6203". Tab 10
                // gives "Kraft 62010".
                string key2 = key + klasstabControl.TabPages[klasstabControl.SelectedIndex].Text;
                // A missing key returns null from the Hashtable, which means the page has not been
                // shown since the last load.
                var value = dataloaded[key2];
                // Publishes the class key of the page now shown through the shared `GblVal` state.
                GblVal.cklass = key;
                // A page shown before reads back whatever `SaveValues` stored for it.
                if (value != null && Convert.ToBoolean(value))
                {
                    DataConverter.DataMapToCtls((DataMap)savedata[key2], selectedcontrol.Controls[0].Controls);
                }
                else if (savedata.ContainsKey(key2))
                {
                    DataConverter.DataMapToCtls((DataMap)savedata[key2], selectedcontrol.Controls[0].Controls);
                }
                else
                {
                    // When the page has no stored map, the global defaults fill it. Only the keys
                    // that match these controls take effect.
                    DataConverter.DataMapToCtls(data, selectedcontrol.Controls[0].Controls);
                }

                // From now on `SaveValues` may copy this page's controls into `savedata`.
                dataloaded[key2] = true;
            }
        }

        /// <summary>
        /// Copies the controls of numbered tab `index` into `savedata` under the current class key.
        /// The class key comes from `vvsklass`, so callers must save before they change `vvsklass`.
        /// </summary>
        private void SaveValues(int index)
        {
            // The check is on the tab selected now, not on `index`. Nothing is saved while page 0
            // is showing.
            if (klasstabControl.SelectedIndex == 0) return;

            // Uses `vvsklass` rather than the group caption. For example, "Kraft 3" contains
            // "kraft", which gives "Kraft 620".
            string key = GetKeyFromklass(vvsklass);
            string key2 = key + klasstabControl.TabPages[index].Text;

            // `dataloaded` is created by the load path, so saves triggered before the first load
            // are ignored.
            if (dataloaded == null) return;

            // Only pages that `LoadValues` has filled are read back, so a page with untouched
            // defaults never overwrites stored data.
            var value = dataloaded[key2];

            // Publishes the class key of the page being saved through the shared `GblVal` state.
            GblVal.pklass = key;
            if (value != null && Convert.ToBoolean(value))
            {

                if (index != 0)
                {
                    // Replaces any earlier map for the page, so the last edit wins.
                    savedata[key2] = DataConverter.CtlsToDataMap(GetVVSSystemSettings(index).Controls[0].Controls);
                }
            }
        }

        /// <summary>
        /// Maps a class label or caption to its fixed class key by keyword, case-insensitively. For
        /// example, "Tele 4" gives "Tele 641", and "PUS / Åskledare" gives "Spänningsutj 660"
        /// through "pus". A label with no keyword, such as "Grundinst. / Text", gives an empty
        /// string.
        /// </summary>
        private string GetKeyFromklass(string vvsklass)
        {

           // The tests run in order and the first match wins, so moving a test can change which
           // key a label gets.
           if (vvsklass.ToLower().Contains("kanalisation")) {
             return "Kanalisation 610";
           } else if (vvsklass.ToLower().Contains("kraft")) {
             return "Kraft 620";
           } else if (vvsklass.ToLower().StartsWith("belysning")) {
             return "Belysning 631";
           } else if (vvsklass.ToLower().Contains("elvärme")) {
             return "Elvärme 632";
           } else if (vvsklass.ToLower().Contains("motordrift")) {
             return "Motordrift 633";
           } else if (vvsklass.ToLower().StartsWith("nödbelysning")) {
             return "Nödbelysning 634";
           } else if (vvsklass.ToLower().Contains("tele")) {
             return "Tele 641";
           } else if (vvsklass.ToLower().Contains("data")) {
             return "Data 643";
           } else if (vvsklass.ToLower().Contains("säkerhet")) {
             return "Säkerhet 644";
           } else if (vvsklass.ToLower().Contains("brand")) {
             return "Brand 646";
           } else if (vvsklass.ToLower().Contains("pus")) {
             return "Spänningsutj 660";
           } else if (vvsklass.ToLower().Contains("knx")) {
             return "KNXStyr 681";
           } else if (vvsklass.ToLower().Contains("ihc")) {
             return "IHCStyr 682";
           }
           else return string.Empty;
        }

        /// <summary>
        /// Designer Load handler. It loads the default properties file, then marks the startup
        /// slider as done and stops its thread before bringing the dialog to the front.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            // Loading from the default file makes the overload treat the call as a normal start
            // rather than an import, and leaves the window title unchanged.
            frmMain_Load(sender, e, GblVal.AppPath + "\\properties.config");
            GblVal.SliderCompleted = true;
            try
            {
                // A `ThreadAbortException` raised here is swallowed. Any other exception
                // propagates to the Load event.
                GblVal.sliderThread?.Abort();
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
            // Brings the dialog to the front once loading is finished, which also raises the
            // Activated handler that rebuilds the About text.
            this.Activate();
        }

        /// <summary>
        /// Returns the line-type names for the combo boxes, read from the line-type configuration
        /// file beside the application. If reading fails for any reason, such as a missing file or
        /// bad XML, a built-in list is used instead.
        /// </summary>
        public List<string> GetLineTypeList()
        {
            List<string> lt = new List<string>();
            try
            {
                XmlDocument doc = new XmlDocument();
                // Without a resolver, external DTDs and entities in the file are not fetched.
                doc.XmlResolver = null;
                doc.Load(GblVal.AppPath + "\\IxdeRoELLTLine.config");
                XmlNodeList ltlist = doc.GetElementsByTagName("LineType");
                // Takes each `LineType` element's inner markup as one entry. A readable file with
                // no `LineType` elements gives an empty list and does not use the built-in
                // fallback.
                lt = ltlist.Cast<XmlNode>().Select(n=>n.InnerXml).ToList();
            }
            catch (Exception e)
            {
                XmlDocument doc = new XmlDocument();
                // Built-in fallback list. ByBlock and ByLayer come first, and the load path later
                // removes them for the layer line-type combos.
                string xml = "<configuration><LineTypes><LineType>ByBlock</LineType><LineType>ByLayer</LineType><LineType>Continuous</LineType><LineType>ACAD_ISO02W100</LineType><LineType>ACAD_ISO03W100</LineType><LineType>ACAD_ISO04W100</LineType><LineType>ACAD_ISO05W100</LineType><LineType>ACAD_ISO06W100</LineType><LineType>ACAD_ISO07W100</LineType><LineType>ACAD_ISO08W100</LineType><LineType>ACAD_ISO09W100</LineType><LineType>ACAD_ISO10W100</LineType><LineType>ACAD_ISO11W100</LineType><LineType>ACAD_ISO12W100</LineType><LineType>ACAD_ISO13W100</LineType><LineType>ACAD_ISO14W100</LineType><LineType>ACAD_ISO15W100</LineType><LineType>BATTING</LineType><LineType>BORDER</LineType><LineType>BORDER2</LineType><LineType>BORDERX2</LineType><LineType>CENTER</LineType><LineType>CENTER2</LineType><LineType>CENTERX2</LineType><LineType>DASHDOT</LineType><LineType>DASHDOT2</LineType><LineType>DASHDOTX2</LineType><LineType>DASHED</LineType><LineType>DASHED2</LineType><LineType>DASHEDX2</LineType><LineType>DIVIDE</LineType><LineType>DIVIDE2</LineType><LineType>DIVIDEX2</LineType><LineType>DOT</LineType><LineType>DOT2</LineType><LineType>DOTX2</LineType><LineType>FENCELINE1</LineType><LineType>FENCELINE2</LineType><LineType>GAS_LINE</LineType><LineType>HIDDEN</LineType><LineType>HIDDEN2</LineType><LineType>HIDDENX2</LineType><LineType>HOT_WATER_SUPPLY</LineType><LineType>JIS_02_0.7</LineType><LineType>JIS_02_1.0</LineType><LineType>JIS_02_1.2</LineType><LineType>JIS_02_2.0</LineType><LineType>JIS_02_4.0</LineType><LineType>JIS_08_11</LineType><LineType>JIS_08_15</LineType><LineType>JIS_08_25</LineType><LineType>JIS_08_37</LineType><LineType>JIS_08_50</LineType><LineType>JIS_09_08</LineType><LineType>JIS_09_15</LineType><LineType>JIS_09_29</LineType><LineType>JIS_09_50</LineType><LineType>PHANTOM</LineType><LineType>PHANTOM2</LineType><LineType>PHANTOMX2</LineType><LineType>TRACKS</LineType><LineType>ZIGZAG</LineType><LineType>Dashed_4</LineType><LineType>Dashed_KB</LineType><LineType>DASHDOT1</LineType><LineType>DASHDOT3</LineType><LineType>DASHDOT4</LineType><LineType>DASHED_2</LineType><LineType>DASHED_3</LineType><LineType>DASHED_1</LineType><LineType>DemolishLine1</LineType><LineType>BD-E</LineType><LineType>BD-EI</LineType><LineType>BD-EW</LineType><LineType>BD-R</LineType><LineType>BD-RE</LineType><LineType>BD-REI</LineType><LineType>BD-E120</LineType><LineType>BD-E15</LineType><LineType>BD-E180</LineType><LineType>BD-E240</LineType><LineType>BD-E30</LineType><LineType>BD-E360</LineType><LineType>BD-E45</LineType><LineType>BD-E60</LineType><LineType>BD-E90</LineType><LineType>BD-EI120</LineType><LineType>BD-EI15</LineType><LineType>BD-EI180</LineType><LineType>BD-EI240</LineType><LineType>BD-EI30</LineType><LineType>BD-EI360</LineType><LineType>BD-EI45</LineType><LineType>BD-EI60</LineType><LineType>BD-EI90</LineType><LineType>BD-EW120</LineType><LineType>BD-EW15</LineType><LineType>BD-EW180</LineType><LineType>BD-EW240</LineType><LineType>BD-EW30</LineType><LineType>BD-EW360</LineType><LineType>BD-EW45</LineType><LineType>BD-EW60</LineType><LineType>BD-EW90</LineType><LineType>BD-R120</LineType><LineType>BD-R15</LineType><LineType>BD-R180</LineType><LineType>BD-R240</LineType><LineType>BD-R30</LineType><LineType>BD-R360</LineType><LineType>BD-R45</LineType><LineType>BD-R60</LineType><LineType>BD-R90</LineType><LineType>BD-RE120</LineType><LineType>BD-RE15</LineType><LineType>BD-RE180</LineType><LineType>BD-RE240</LineType><LineType>BD-RE30</LineType><LineType>BD-RE360</LineType><LineType>BD-RE45</LineType><LineType>BD-RE60</LineType><LineType>BD-RE90</LineType><LineType>BD-REI120</LineType><LineType>BD-REI15</LineType><LineType>BD-REI180</LineType><LineType>BD-REI240</LineType><LineType>BD-REI30</LineType><LineType>BD-REI360</LineType><LineType>BD-REI45</LineType><LineType>BD-REI60</LineType><LineType>BD-REI90</LineType><LineType>CDLadder</LineType><LineType>CDTray</LineType></LineTypes></configuration>";
                doc.LoadXml(xml); 
                XmlNodeList ltlist = doc.GetElementsByTagName("LineType");
                lt = ltlist.Cast<XmlNode>().Select(n => n.InnerXml).ToList();
            }
            return lt;
        }

        /// <summary>
        /// Same pattern as `GetLineTypeList`, but it reads `TextStyle` elements from the same file
        /// and falls back to a short built-in style list when reading fails.
        /// </summary>
        public List<string> GetTextStyleList()
        {
            List<string> lt = new List<string>();
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(GblVal.AppPath + "\\IxdeRoELLTLine.config");
                XmlNodeList ltlist = doc.GetElementsByTagName("TextStyle");
                lt = ltlist.Cast<XmlNode>().Select(n => n.InnerXml).ToList();
            }
            catch (Exception e)
            {
                XmlDocument doc = new XmlDocument();
                // Fallback text styles used only when the configuration file cannot be read.
                string xml = "<configuration><TextStyles><TextStyle>Standard</TextStyle><TextStyle>Arial</TextStyle><TextStyle>Isocp</TextStyle><TextStyle>Isocp2</TextStyle></TextStyles></configuration>";
                doc.LoadXml(xml);
                XmlNodeList ltlist = doc.GetElementsByTagName("TextStyle");
                lt = ltlist.Cast<XmlNode>().Select(n => n.InnerXml).ToList();
            }
            return lt;
        }

        /// <summary>
        /// Full load path, used at startup and again for imported or exported files. It reads
        /// settings from `filename`, refills every combo list, pushes values into the panels, wires
        /// change handlers and rebuilds the About text. It then reopens the last used class and
        /// tab.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e, string filename)
        {

            // Tooltips for the bottom-row buttons. They are reassigned on every load.
            toolTip1.SetToolTip(btnImport, "Hämta sparad inställnings fil.."); 
            toolTip1.SetToolTip(btnSave, "Spara nuvarande inställningar till fil..");
            toolTip1.SetToolTip(btnReset, "Återställ alla inställningar till ursprungs värden");
            toolTip1.SetToolTip(btnok, "Aktivera nuvarande inställningar och stäng dialog");
            toolTip1.SetToolTip(btncancel, "Avbryt och ändra inga inställningar och stäng dialog");
            toolTip1.SetToolTip(btnhelp, "Öppna hjälpfil");

            // A new table makes every page count as not yet shown, so old control contents are not
            // saved over the newly loaded maps.
            dataloaded = new Hashtable();

          // Loads the property store from the chosen file before `GetEnvBL` reads values from it.
          iutility.Properties.Load(filename);

            GetEnvBL getdata = new GetEnvBL();

                try
                {
                    // For the default file, `configfilename` is set to empty, which selects the
                    // normal environment. Any other path is passed on as the file to read.
                    if (!filename.ToLower().Contains("properties.config")) {
                        getdata.configfilename = filename;
                    } else {
                        getdata.configfilename =String.Empty;
                    }
                    
                    // Failures are reported, but execution continues and the next lines still take
                    // whatever `data` and `savedata` the reader holds.
                    getdata.GetEnvValues();
                }
                catch (Exception ex)
                {
                   MessageBox.Show(ex.Message, GblVal.productcaption);
                }


                // Replaces both the global map and the per-page maps, so edits not yet written are
                // lost on import.
                data = getdata.data;
                savedata = getdata.savedata;

            // Text-height choices come from the wrapper's height map. Only its keys are listed.
            this.elText1.ETEXTHOJD.Items.Clear();
            DataMap cadDetekText_Height = DLLWraper.GetTexHeightList();
                this.elText1.ETEXTHOJD.Items.AddRange(cadDetekText_Height.Keys.ToArray());
            
                this.elText1.ETEXTSTYLE.Items.Clear();
                
                // A failure in the text-style list is reported separately, so the line-type lists
                // below are still filled.
                try
                {
                    this.elText1.ETEXTSTYLE.Items.AddRange(GetTextStyleList().ToArray());
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error:TTEXTSTYLE TextStyleList " + ex.Message + " " + ex.StackTrace);
                }

                // All line-type and line-width combos are cleared before refilling, so a repeated
                // load does not duplicate entries in the cleared combos.
                try
                {
                    this.systemSettings1.SysLTR.Items.Clear();
                    this.systemSettings2.SysLTR.Items.Clear();
                    this.systemSettings3.SysLTR.Items.Clear();
                    this.systemSettings4.SysLTR.Items.Clear();
                    this.systemSettings5.SysLTR.Items.Clear();
                    this.systemSettings6.SysLTR.Items.Clear();
                    this.systemSettings7.SysLTR.Items.Clear();
                    this.systemSettings8.SysLTR.Items.Clear();
                    this.systemSettings9.SysLTR.Items.Clear();
                    this.systemSettings10.SysLTR.Items.Clear();

                    this.systemSettings1.SysLT.Items.Clear();
                    this.systemSettings2.SysLT.Items.Clear();
                    this.systemSettings3.SysLT.Items.Clear();
                    this.systemSettings4.SysLT.Items.Clear();
                    this.systemSettings5.SysLT.Items.Clear();
                    this.systemSettings6.SysLT.Items.Clear();
                    this.systemSettings7.SysLT.Items.Clear();
                    this.systemSettings8.SysLT.Items.Clear();
                    this.systemSettings9.SysLT.Items.Clear();
                    this.systemSettings10.SysLT.Items.Clear();

                    this.systemSettings1.LayLT.Items.Clear();
                    this.systemSettings2.LayLT.Items.Clear();
                    this.systemSettings3.LayLT.Items.Clear();
                    this.systemSettings4.LayLT.Items.Clear();
                    this.systemSettings5.LayLT.Items.Clear();
                    this.systemSettings6.LayLT.Items.Clear();
                    this.systemSettings7.LayLT.Items.Clear();
                    this.systemSettings8.LayLT.Items.Clear();
                    this.systemSettings9.LayLT.Items.Clear();
                    this.systemSettings10.LayLT.Items.Clear();

                    this.kanalisation1.LayLT610.Items.Clear();
                    this.kanalisation1.SysLT610.Items.Clear();
                    this.kanalisation1.SysLTR610.Items.Clear();
                    this.kanalisation1.SysLTKB610.Items.Clear();

                    // The list is read once and copied into each combo. The all-types combos
                    // (`SysLT`, `SysLTR` and the class page equivalents) get every entry,
                    // including ByLayer and ByBlock.
                    List<string> lts = GetLineTypeList();
                    this.systemSettings1.SysLTR.Items.AddRange(lts.ToArray());
                    this.systemSettings2.SysLTR.Items.AddRange(lts.ToArray());
                    this.systemSettings3.SysLTR.Items.AddRange(lts.ToArray());
                    this.systemSettings4.SysLTR.Items.AddRange(lts.ToArray());
                    this.systemSettings5.SysLTR.Items.AddRange(lts.ToArray());
                    this.systemSettings6.SysLTR.Items.AddRange(lts.ToArray());
                    this.systemSettings7.SysLTR.Items.AddRange(lts.ToArray());
                    this.systemSettings8.SysLTR.Items.AddRange(lts.ToArray());
                    this.systemSettings9.SysLTR.Items.AddRange(lts.ToArray());
                    this.systemSettings10.SysLTR.Items.AddRange(lts.ToArray());

                    this.systemSettings1.SysLT.Items.AddRange(lts.ToArray());
                    this.systemSettings2.SysLT.Items.AddRange(lts.ToArray());
                    this.systemSettings3.SysLT.Items.AddRange(lts.ToArray());
                    this.systemSettings4.SysLT.Items.AddRange(lts.ToArray());
                    this.systemSettings5.SysLT.Items.AddRange(lts.ToArray());
                    this.systemSettings6.SysLT.Items.AddRange(lts.ToArray());
                    this.systemSettings7.SysLT.Items.AddRange(lts.ToArray());
                    this.systemSettings8.SysLT.Items.AddRange(lts.ToArray());
                    this.systemSettings9.SysLT.Items.AddRange(lts.ToArray());
                    this.systemSettings10.SysLT.Items.AddRange(lts.ToArray());

                    this.kanalisation1.SysLT610.Items.AddRange(lts.ToArray());
                    this.kanalisation1.SysLTR610.Items.AddRange(lts.ToArray());
                    this.kanalisation1.SysLTKB610.Items.AddRange(lts.ToArray());

                    // Layer line-type combos drop ByLayer and ByBlock (case-insensitive) before
                    // being filled. All-type combos must be filled before this line.
                    lts.RemoveAll(lt => lt.ToLower() == "bylayer" || lt.ToLower() == "byblock");

                    this.systemSettings1.LayLT.Items.AddRange(lts.ToArray());
                    this.systemSettings2.LayLT.Items.AddRange(lts.ToArray());
                    this.systemSettings3.LayLT.Items.AddRange(lts.ToArray());
                    this.systemSettings4.LayLT.Items.AddRange(lts.ToArray());
                    this.systemSettings5.LayLT.Items.AddRange(lts.ToArray());
                    this.systemSettings6.LayLT.Items.AddRange(lts.ToArray());
                    this.systemSettings7.LayLT.Items.AddRange(lts.ToArray());
                    this.systemSettings8.LayLT.Items.AddRange(lts.ToArray());
                    this.systemSettings9.LayLT.Items.AddRange(lts.ToArray());
                    this.systemSettings10.LayLT.Items.AddRange(lts.ToArray());

                    this.kanalisation1.LayLT610.Items.AddRange(lts.ToArray());


                    // Each line-width combo gets its own fresh list from the wrapper.
                    this.systemSettings1.SysLTW.Items.Clear();
                    this.systemSettings1.SysLTW.Items.AddRange(DLLWraper.getLTWList());
                    this.systemSettings2.SysLTW.Items.Clear();
                    this.systemSettings2.SysLTW.Items.AddRange(DLLWraper.getLTWList());
                    this.systemSettings3.SysLTW.Items.Clear();
                    this.systemSettings3.SysLTW.Items.AddRange(DLLWraper.getLTWList());
                    this.systemSettings4.SysLTW.Items.Clear();
                    this.systemSettings4.SysLTW.Items.AddRange(DLLWraper.getLTWList());
                    this.systemSettings5.SysLTW.Items.Clear();
                    this.systemSettings5.SysLTW.Items.AddRange(DLLWraper.getLTWList());
                    this.systemSettings6.SysLTW.Items.Clear();
                    this.systemSettings6.SysLTW.Items.AddRange(DLLWraper.getLTWList());
                    this.systemSettings7.SysLTW.Items.Clear();
                    this.systemSettings7.SysLTW.Items.AddRange(DLLWraper.getLTWList());
                    this.systemSettings8.SysLTW.Items.Clear();
                    this.systemSettings8.SysLTW.Items.AddRange(DLLWraper.getLTWList());
                    this.systemSettings9.SysLTW.Items.Clear();
                    this.systemSettings9.SysLTW.Items.AddRange(DLLWraper.getLTWList());
                    this.systemSettings10.SysLTW.Items.Clear();
                    this.systemSettings10.SysLTW.Items.AddRange(DLLWraper.getLTWList());

                    this.kanalisation1.SysLTW610.Items.Clear();
                    this.kanalisation1.SysLTW610.Items.AddRange(DLLWraper.getLTWList());

                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error: LineTypeList " + ex.Message + " " + ex.StackTrace);
                }

            // Start-up visibility shows only the Kanalisation class panel. The calls to
            // `btnText_Click` and to the restore code further down then switch to the proper
            // panel.
            this.kanalisation1.Visible = true;
            this.kraft1.Visible = false;
            this.belysning1.Visible = false;
            this.elvarmee1.Visible = false;
            this.motordrift1.Visible = false;
            this.nodbelysning1.Visible = false;
            this.tele1.Visible = false;
            this.lData1.Visible = false;
            this.sakerhet1.Visible = false;
            this.brand1.Visible = false;
            this.pus1.Visible = false;

            // Sets up the 2D detail text picker with its five fixed component names. These names
            // are also the `GblVal.AplusText` keys below.
            this.elText1.customText1.groupBox1.Text = "Inställningar för textning av 2D detaljer";
            this.elText1.customText1.listcomponents.Items.Clear();
            this.elText1.customText1.listcomponents.Items.Add("Stege - 2D");
            this.elText1.customText1.listcomponents.Items.Add("Ränna - 2D");
            this.elText1.customText1.listcomponents.Items.Add("Trådstege - 2D");
            this.elText1.customText1.listcomponents.Items.Add("FBK Typ1 - 2D");
            this.elText1.customText1.listcomponents.Items.Add("FBK Typ2 - 2D");

            // Selects the class and tab and pushes `data` into all panels. This must run after the
            // combos are filled, so stored values find their items.
            DataMapToCtls();

            // The shared map of 2D detail texts is created once and kept across loads. Each load
            // refills it from `data`.
            if (GblVal.AplusText == null)
            {
                GblVal.AplusText = new DataMap();
            }
            // Copies each 2D component's stored text from `data` into the shared map, keyed by the
            // display names added to the picker above.
            GblVal.AplusText["Stege - 2D"] = data[GblVal.ELOMBYT_GUISetting.Stege2D.ToString()];
            GblVal.AplusText["Ränna - 2D"] = data[GblVal.ELOMBYT_GUISetting.Ränna2D.ToString()];
            GblVal.AplusText["FBK Typ1 - 2D"] = data[GblVal.ELOMBYT_GUISetting.FBK2D.ToString()];
            GblVal.AplusText["FBK Typ2 - 2D"] = data[GblVal.ELOMBYT_GUISetting.FBKT2D.ToString()];
            GblVal.AplusText["Trådstege - 2D"] = data[GblVal.ELOMBYT_GUISetting.Trade2D.ToString()];

            // `autocheck` stays true only while the picker is set and its values are loaded, then
            // it is cleared.
            this.elText1.customText1.autocheck = true;
            // Restores the last chosen component by its text. Without a stored value, the first
            // entry is used.
            if (iutility.Properties.listcomponentVALUE != null)
            {
                this.elText1.customText1.listcomponents.Text = iutility.Properties.listcomponentVALUE;
            }
            else
            {
                this.elText1.customText1.listcomponents.SelectedIndex = 0;
            }
            this.elText1.customText1.listcomponents_load();
            this.elText1.customText1.autocheck = false;

            // Every field on every numbered page saves that page on each text change, so
            // `savedata` is up to date before a tab or class switch. These subscriptions are added
            // on every run of this method.
            systemSettings1.SysName.TextChanged += SysName_TextChanged;
            systemSettings1.SysCol.TextChanged += SysName_TextChanged;
            systemSettings1.SysLT.TextChanged += SysName_TextChanged;
            systemSettings1.SysLTR.TextChanged += SysName_TextChanged;
            systemSettings1.SysLTW.TextChanged += SysName_TextChanged;
            systemSettings1.LayCol.TextChanged += SysName_TextChanged;
            systemSettings1.LayLT.TextChanged += SysName_TextChanged;
            systemSettings1.LayDetD.TextChanged += SysName_TextChanged;
            systemSettings1.LayColD.TextChanged += SysName_TextChanged;

            systemSettings2.SysName.TextChanged += SysName_TextChanged;
            systemSettings2.SysCol.TextChanged += SysName_TextChanged;
            systemSettings2.SysLT.TextChanged += SysName_TextChanged;
            systemSettings2.SysLTR.TextChanged += SysName_TextChanged;
            systemSettings2.SysLTW.TextChanged += SysName_TextChanged;
            systemSettings2.LayCol.TextChanged += SysName_TextChanged;
            systemSettings2.LayLT.TextChanged += SysName_TextChanged;
            systemSettings2.LayDetD.TextChanged += SysName_TextChanged;
            systemSettings2.LayColD.TextChanged += SysName_TextChanged;

            systemSettings3.SysName.TextChanged += SysName_TextChanged;
            systemSettings3.SysCol.TextChanged += SysName_TextChanged;
            systemSettings3.SysLT.TextChanged += SysName_TextChanged;
            systemSettings3.SysLTR.TextChanged += SysName_TextChanged;
            systemSettings3.SysLTW.TextChanged += SysName_TextChanged;
            systemSettings3.LayCol.TextChanged += SysName_TextChanged;
            systemSettings3.LayLT.TextChanged += SysName_TextChanged;
            systemSettings3.LayDetD.TextChanged += SysName_TextChanged;
            systemSettings3.LayColD.TextChanged += SysName_TextChanged;

            systemSettings4.SysName.TextChanged += SysName_TextChanged;
            systemSettings4.SysCol.TextChanged += SysName_TextChanged;
            systemSettings4.SysLT.TextChanged += SysName_TextChanged;
            systemSettings4.SysLTR.TextChanged += SysName_TextChanged;
            systemSettings4.SysLTW.TextChanged += SysName_TextChanged;
            systemSettings4.LayCol.TextChanged += SysName_TextChanged;
            systemSettings4.LayLT.TextChanged += SysName_TextChanged;
            systemSettings4.LayDetD.TextChanged += SysName_TextChanged;
            systemSettings4.LayColD.TextChanged += SysName_TextChanged;

            systemSettings5.SysName.TextChanged += SysName_TextChanged;
            systemSettings5.SysCol.TextChanged += SysName_TextChanged;
            systemSettings5.SysLT.TextChanged += SysName_TextChanged;
            systemSettings5.SysLTR.TextChanged += SysName_TextChanged;
            systemSettings5.SysLTW.TextChanged += SysName_TextChanged;
            systemSettings5.LayCol.TextChanged += SysName_TextChanged;
            systemSettings5.LayLT.TextChanged += SysName_TextChanged;
            systemSettings5.LayDetD.TextChanged += SysName_TextChanged;
            systemSettings5.LayColD.TextChanged += SysName_TextChanged;

            systemSettings6.SysName.TextChanged += SysName_TextChanged;
            systemSettings6.SysCol.TextChanged += SysName_TextChanged;
            systemSettings6.SysLT.TextChanged += SysName_TextChanged;
            systemSettings6.SysLTR.TextChanged += SysName_TextChanged;
            systemSettings6.SysLTW.TextChanged += SysName_TextChanged;
            systemSettings6.LayCol.TextChanged += SysName_TextChanged;
            systemSettings6.LayLT.TextChanged += SysName_TextChanged;
            systemSettings6.LayDetD.TextChanged += SysName_TextChanged;
            systemSettings6.LayColD.TextChanged += SysName_TextChanged;

            systemSettings7.SysName.TextChanged += SysName_TextChanged;
            systemSettings7.SysCol.TextChanged += SysName_TextChanged;
            systemSettings7.SysLT.TextChanged += SysName_TextChanged;
            systemSettings7.SysLTR.TextChanged += SysName_TextChanged;
            systemSettings7.SysLTW.TextChanged += SysName_TextChanged;
            systemSettings7.LayCol.TextChanged += SysName_TextChanged;
            systemSettings7.LayLT.TextChanged += SysName_TextChanged;
            systemSettings7.LayDetD.TextChanged += SysName_TextChanged;
            systemSettings7.LayColD.TextChanged += SysName_TextChanged;

            systemSettings8.SysName.TextChanged += SysName_TextChanged;
            systemSettings8.SysCol.TextChanged += SysName_TextChanged;
            systemSettings8.SysLT.TextChanged += SysName_TextChanged;
            systemSettings8.SysLTR.TextChanged += SysName_TextChanged;
            systemSettings8.SysLTW.TextChanged += SysName_TextChanged;
            systemSettings8.LayCol.TextChanged += SysName_TextChanged;
            systemSettings8.LayLT.TextChanged += SysName_TextChanged;
            systemSettings8.LayDetD.TextChanged += SysName_TextChanged;
            systemSettings8.LayColD.TextChanged += SysName_TextChanged;

            systemSettings9.SysName.TextChanged += SysName_TextChanged;
            systemSettings9.SysCol.TextChanged += SysName_TextChanged;
            systemSettings9.SysLT.TextChanged += SysName_TextChanged;
            systemSettings9.SysLTR.TextChanged += SysName_TextChanged;
            systemSettings9.SysLTW.TextChanged += SysName_TextChanged;
            systemSettings9.LayCol.TextChanged += SysName_TextChanged;
            systemSettings9.LayLT.TextChanged += SysName_TextChanged;
            systemSettings9.LayDetD.TextChanged += SysName_TextChanged;
            systemSettings9.LayColD.TextChanged += SysName_TextChanged;

            systemSettings10.SysName.TextChanged += SysName_TextChanged;
            systemSettings10.SysCol.TextChanged += SysName_TextChanged;
            systemSettings10.SysLT.TextChanged += SysName_TextChanged;
            systemSettings10.SysLTR.TextChanged += SysName_TextChanged;
            systemSettings10.SysLTW.TextChanged += SysName_TextChanged;
            systemSettings10.LayCol.TextChanged += SysName_TextChanged;
            systemSettings10.LayLT.TextChanged += SysName_TextChanged;
            systemSettings10.LayDetD.TextChanged += SysName_TextChanged;
            systemSettings10.LayColD.TextChanged += SysName_TextChanged;

            // `CreateSubKey` opens the per-user settings key, creating it when it is absent, so
            // the reads below never run against a null key.
            RegistryKey localKey = Registry.CurrentUser;
            localKey = localKey.CreateSubKey(GblVal.HKEY_CURRENT_USER_SETTINGS);

            // Both values are read as strings. A missing value comes back null.
            string registered = (string)localKey.GetValue("Registered");
            string daysleft = (string)localKey.GetValue("DaysLeft");

            // The licence object supplies the installed host product name for the first About
            // line.
            BrandLicense bl = new BrandLicense();
            this.richTextBox1.Text = GblVal.productcaption + " \n\nFör " + bl.GetInstalledProductName() + "." + "\n\nSkapad 2019-01-01.\n\nWelvaDex AB Copyright © 1999.";
            // Version and compile date come from the application's configuration settings. A
            // missing setting makes this line throw.
            string compiledt = GblVal.LocalConfiguration.AppSettings.Settings["CompileDate"].Value;
            string version = GblVal.LocalConfiguration.AppSettings.Settings["Version"].Value;

            // Licence text has three outcomes: registered with days remaining, registered but
            // expired or flagged false, or never registered. The last two show the same evaluation
            // text.
            if (localKey.GetValue("Registered") != null)
            {
                // Registered mode requires the value "true" (case-insensitive) and a day count of
                // 0 or more.
                if (registered.ToLower().Equals("true") && Convert.ToInt32(daysleft) >= 0)
                {
                    var value = localKey.GetValue("SerialKey");
                    this.richTextBox1.AppendText("\n");
                    this.richTextBox1.AppendText("\n");
                    this.richTextBox1.AppendText(GblVal.productcaption + " är registrerad");
                    this.richTextBox1.AppendText("\n\nLicens Type\t: Kommersiell licens");
                    this.richTextBox1.AppendText("\n\nVersion\t\t: " + version);
                    this.richTextBox1.AppendText("\tDatum : " + compiledt);
                    string configname = GblVal.AppPath + "\\" + GblVal.bravimexfilename + ".sys";
                    IxdeRoRegistry BraviMexReg = GblVal.DeserialiseObject<IxdeRoRegistry>(configname);
                    string regdatechiper = GblVal.IxdeRoReg.RegisteredDate;
                    // The stored registration date is decrypted and parsed strictly as
                    // day-month-year, then shown year first. For example, "05-03-2021" displays as
                    // "2021-03-05".
                    DateTime regdate = DateTime.ParseExact(GblVal.Dycrypt(regdatechiper), "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    this.richTextBox1.AppendText("\n\nReg. Datum\t: " + regdate.ToString("yyyy-MM-dd"));
                    // Expiry is shown as today plus the remaining days minus a 30-day extension
                    // period. For example, 45 days left shows a date 15 days ahead.
                    this.richTextBox1.AppendText("\n\nExp. Datum\t: " + DateTime.Now.AddDays(Convert.ToInt32(daysleft) - 30).ToString("yyyy-MM-dd"));

                    // With 30 or more days left, the count is split into the base days and the
                    // 30-day extension, so 45 shows "15 + 30". Fewer than 30 days show the raw
                    // number.
                    if (Convert.ToInt32(daysleft) >= 30)
                    {
                        this.richTextBox1.AppendText("\n\nDagar kvar\t: " + (Convert.ToInt32(daysleft) - 30).ToString() + " + 30 dagar för licensförlängning");
                    }
                    else
                    {
                        this.richTextBox1.AppendText("\n\nDagar kvar\t: " + daysleft + " dagar för licensförlängning");
                    }
                    this.richTextBox1.AppendText("\n\nLicens nummer\t: " + value);
                    // The last sync date is shown only when the registry holds one.
                    var dd = localKey.GetValue("LastDatesyncwithDatabase");
                    if (dd != null)
                    {
                        this.richTextBox1.AppendText("\n\nSync. Datum\t: " + dd);
                    }

                }
                else
                {
                    // Evaluation text for a registration flag other than "true", or a negative day
                    // count. It shows the raw day count.
                    this.richTextBox1.AppendText("\n");
                    this.richTextBox1.AppendText("\n");
                    this.richTextBox1.AppendText(GblVal.productcaption + " körs nu i utvärderingsläge. " + daysleft + " dagar kvar till innan programmet måste aktiveras.");
                    this.richTextBox1.AppendText("\nFlytt av licens mellan olika arbetsstationer kan endast genomföras med registrerad licens.");
                    this.richTextBox1.AppendText("\nTips! Vill ni testa programmet på en annan dator är det bara att installera programmet och köra i 30 dagar i utvärderingsläge. Mvh IxdeRo.example");
                    this.richTextBox1.AppendText("\n\nVersion\t: " + version);
                    this.richTextBox1.AppendText("\tDatum : " + compiledt);
                }

            }
            else
            {
                    
                // Evaluation text when the "Registered" value is missing altogether. It is the
                // same wording as the branch above.
                this.richTextBox1.AppendText("\n");
                this.richTextBox1.AppendText("\n");
                this.richTextBox1.AppendText(GblVal.productcaption + " körs nu i utvärderingsläge. " + daysleft + " dagar kvar till innan programmet måste aktiveras.");
                this.richTextBox1.AppendText("\nFlytt av licens mellan olika arbetsstationer kan endast genomföras med registrerad licens.");
                this.richTextBox1.AppendText("\nTips! Vill ni testa programmet på en annan dator är det bara att installera programmet och köra i 30 dagar i utvärderingsläge. Mvh IxdeRo.example");
                this.richTextBox1.AppendText("\n\nVersion\t: " + version);
                this.richTextBox1.AppendText("\tDatum : " + compiledt);
            }


            //System Information

            richTextBox1.AppendText("\n");
            // System information block: each line shows a recommended figure beside the value
            // measured on this machine.
            richTextBox1.AppendText("\n");
            richTextBox1.AppendText("\nMinimum System Requirements");
            richTextBox1.AppendText("\n");
            richTextBox1.AppendText("\n\t\t\t\t\t\tRecommended\t\tAvailable");
            richTextBox1.AppendText("\n");
            // Measured RAM, in whole gibibytes.
            richTextBox1.AppendText("\nMinimum system memory(RAM) \t\t:\t 4 GB \t\t:\t"+ getAvailableRAM());
            richTextBox1.AppendText("\n");
            // Measured free space on the Windows drive, with two decimals.
            richTextBox1.AppendText("\nMinimum free storage space \t\t\t:\t 75 GB \t\t:\t"+ getAvailableHDSpace());
            richTextBox1.AppendText("\n");
            // Measured screen value, in the "first x second" format that `GetScreenResolution`
            // returns.
            richTextBox1.AppendText("\nMinsta rekommenderade skärminställning\t:\t 1366 x 768 \t:\t" + GetScreenResolution());
            richTextBox1.AppendText("\n");
            // The scaling factor times 100 gives a percentage, for example 1.25 becomes "125%".
            richTextBox1.AppendText("\nSkalfaktorn för texten och andra inställningar\t:\t 100% \t\t:\t" + GetScalingFactor()*100d + "%");

           // Switches to the Text view first, so there is a defined panel even if the restore
           // below fails.
           btnText_Click(sender, e);

            // Reopens the main tab, class button and sub-tab stored in `data`. Any missing key or
            // failed lookup is swallowed and leaves the Text view in place.
            try
            {
                tabvvsdirekt.SelectedIndex = Convert.ToInt32((data["EL_MainTabControl"]));
                el_activesystemkey = data["EL_ButtonToRestore"].ToString();
                // The search covers all nested controls by name, so the button is found inside its
                // group box.
                ButtonToRestore = (Button)this.Controls.Find(el_activesystemkey, true).FirstOrDefault();
                if (ButtonToRestore != null)
                {
                    Dictionary<string, Action<object, EventArgs>> dict = GetEventHandlerList();
                    // Runs the button's click handler through the name-to-handler map, with null
                    // arguments, so the class panel and tabs are set up as on a real click.
                    dict[ButtonToRestore.Name].Invoke(null, null);
                    // Selects the sub-tab only after the class handler has restored the numbered
                    // tabs. Otherwise the index could be out of range.
                    klasstabControl.SelectedIndex = Convert.ToInt32((data["EL_SubTabControl"]));
                }
            }
            catch (Exception)
            {

            }

          // Imported or exported files put their base name in the title. For example,
          // "D:\x\Projekt A.config" gives "<caption> - Projekt A". The default file leaves the
          // title set by `DataMapToCtls`.
          FileInfo fi =  new FileInfo(filename);
            if (!filename.ToLower().Contains("properties.config"))
            this.Text = GblVal.productcaption + " - " + (fi.Name.Replace(".config", string.Empty));
        }

        /// <summary>
        /// Builds a map from each class button's `Name` to its click handler. The load path uses it
        /// to replay the button stored under "EL_ButtonToRestore".
        /// </summary>
        private Dictionary<string, Action<object, EventArgs>> GetEventHandlerList()
        {
            Dictionary<string, Action<object, EventArgs>> dict = new Dictionary<string, Action<object, EventArgs>>();
            dict.Add(btnText.Name, this.btnText_Click);
            dict.Add(btnAvlopp.Name, this.btnAvlopp_Click);
            dict.Add(btnTappvattensystem.Name, this.btnTappvattensystem_Click);
            dict.Add(btnSprinklerSystem.Name, this.btnSprinklerSystem_Click);
            dict.Add(btnGastryckluftSystem.Name, this.btnGastryckluftSystem_Click);
            dict.Add(btnKylsystem.Name, this.btnKylsystem_Click);
            dict.Add(btnVärmesystem.Name, this.btnVärmesystem_Click);
            dict.Add(btnVentilationSystem.Name, this.btnVentilationSystem_Click);
            dict.Add(btnStyrsystem.Name, this.btnStyrsystem_Click);
            dict.Add(btnSakerhet.Name, this.btnSakerhet_Click);
            dict.Add(btnBrand.Name, this.btnBrand_Click);
            dict.Add(btnKNX.Name, this.btnKNX_Click);
            dict.Add(btnIHC.Name, this.btnIHC_Click);
            dict.Add(btnPUS.Name, this.BtnPUS_Click);

            return dict;
        
        }

        /// <summary>
        /// Pushes the loaded settings into the form. It picks the starting class and tab from
        /// `GblVal`, fills every class panel and text group from `data`, and sets the scale-factor
        /// combos.
        /// </summary>
        private void DataMapToCtls()
        {
            // The main tab index comes from `GblVal`, not from `data`. The load path later
            // overrides it from "EL_MainTabControl" when that key exists.
            tabvvsdirekt.SelectedIndex = GblVal.MainTabIndex;

            // Looks for a sibling button whose text equals `GblVal.brand`. `SingleOrDefault`
            // throws if two buttons share that text.
            Button foundbtn = (Button)btnTappvattensystem.Parent.Controls.OfType<Button>().Where(btn => btn.Text == GblVal.brand).SingleOrDefault();

            // With no matching button, the Kraft button's text is used as the class, and page 0 is
            // selected.
            if (foundbtn == null)
            {
                vvsklass = btnTappvattensystem.Text;
                lastklass = btnTappvattensystem.Text;
                klasstabControl.SelectedIndex = 0;
            }
            else
            {
                vvsklass = foundbtn.Text;
                lastklass = foundbtn.Text;
                // Selects the sub-tab whose text equals `GblVal.klass`. If none matches, the first
                // numbered tab is used.
                TabPage foundtab = this.klasstabControl.TabPages.OfType<TabPage>().Where(tbpg => tbpg.Text == GblVal.klass).SingleOrDefault();
                if (foundtab == null)
                    klasstabControl.SelectedIndex = 1;
                else
                    klasstabControl.SelectedTab = foundtab;

            }

            // The direct call refreshes captions and values even when the index did not change.
            // The flag keeps that call from saving the previous page.
            manual = true;
            klasstabControl_SelectedIndexChanged(null, null);
            manual = false;

            // Title shows the stored profile name, for example "<caption> - Standard".
            this.Text = GblVal.productcaption + " - " + data["EPROFILE"];

            // "line" (any case) checks the Line radio button. "pline" and any other value check
            // the PLine radio button.
            if (Convert.ToString(data["ELEDNINGTYP"]).ToLower() == "line")
                this.elText1.ritningmedLine.Checked = true;
            else if (Convert.ToString(data["ELEDNINGTYP"]).ToLower() == "pline")
                this.elText1.ritningmedPLine.Checked = true;
            else
                this.elText1.ritningmedPLine.Checked = true;

            // Each group or panel is filled from the same flat map. `DataConverter` matches keys
            // to the controls in each collection.
            DataConverter.DataMapToCtls(data, elText1.groupscf.Controls);
            DataConverter.DataMapToCtls(data, kanalisation1.groupLT.Controls);
            DataConverter.DataMapToCtls(data, elText1.groupnummer.Controls);
            DataConverter.DataMapToCtls(data, elText1.grouptext.Controls);

            DataConverter.DataMapToCtls(data, attributes.Controls);

            // Class panels are filled through their first child control's collection.
            DataConverter.DataMapToCtls(data, belysning1.Controls[0].Controls);
            DataConverter.DataMapToCtls(data, brand1.Controls[0].Controls);
            DataConverter.DataMapToCtls(data, pus1.Controls[0].Controls);
            DataConverter.DataMapToCtls(data, elvarmee1.Controls[0].Controls);
            DataConverter.DataMapToCtls(data, ihc1.Controls[0].Controls);
            DataConverter.DataMapToCtls(data, kanalisation1.Controls[0].Controls);
            DataConverter.DataMapToCtls(data, kanalisation1.groupBox1.Controls);

            DataConverter.DataMapToCtls(data, knx1.Controls[0].Controls);
            DataConverter.DataMapToCtls(data, kraft1.Controls[0].Controls);
            DataConverter.DataMapToCtls(data, lData1.Controls[0].Controls);
            DataConverter.DataMapToCtls(data, motordrift1.Controls[0].Controls);
            DataConverter.DataMapToCtls(data, nodbelysning1.Controls[0].Controls);
            DataConverter.DataMapToCtls(data, sakerhet1.Controls[0].Controls);
            DataConverter.DataMapToCtls(data, tele1.Controls[0].Controls);

            //ltsf

            string ltsf = string.Empty; 
            // Normalises the line-type scale text for matching against the preset combo. For
            // example, "1.500" gives "1.5" and "2.0" gives "2". Text without a dot is only
            // trimmed, so "10" is not turned into "1".
            try
            {
                if (elText1.ELTSCALEFACTOR.Text.Contains("."))
                    ltsf = elText1.ELTSCALEFACTOR.Text.Trim().TrimEnd('0').TrimEnd('.');
                else
                 ltsf = elText1.ELTSCALEFACTOR.Text.Trim();

                // Both the raw text and the normalised text are written to the log.
                GblVal.AppendLog(elText1.ELTSCALEFACTOR.Text);
                GblVal.AppendLog("checking" + ltsf);

                }
            catch (Exception e)
            {

             // Any failure reading the text falls back to a scale of "1".
             ltsf = "1";
            }

            // The shared `Manual` flag is set only while the scale combos below are changed from
            // code, and is cleared at the end.
            GblVal.Manual = true;
            // Removes an empty entry from both preset lists before the membership checks.
            elText1.ELTSCALEFACTOROLD.Items.Remove(string.Empty);
            elText1.ESCALEFACTOROLD.Items.Remove(string.Empty);

            // A value not in the presets puts "?" in the combo and shows "= value" beside it. For
            // example, "1.25" shows "?" and "= 1.25".
            if (!elText1.ELTSCALEFACTOROLD.Items.Contains(ltsf))
            {
                elText1.ELTSCALEFACTOROLD.Text = "?";
                elText1.lblLTSQuestion.Text = "= "+ ltsf;
                elText1.lblLTSQuestion.Visible = true;
            }
            else
            {
                elText1.ELTSCALEFACTOROLD.Text = ltsf;
                elText1.lblLTSQuestion.Visible = false;
            }
            // The general scale factor gets the same "?" treatment, but its text is compared as it
            // stands, without trailing-zero trimming.
            if (!elText1.ESCALEFACTOROLD.Items.Contains(elText1.ESCALEFACTOR.Text))
            {
                elText1.ESCALEFACTOROLD.Text = "?";
                elText1.lblSFQuestion.Text = "= "+ elText1.ESCALEFACTOR.Text;
                elText1.lblSFQuestion.Visible = true;
            }
            else
            {
                elText1.ESCALEFACTOROLD.Text = elText1.ESCALEFACTOR.Text;
                elText1.lblSFQuestion.Visible = false;
            }
            GblVal.Manual = false;
        }

        /// <summary>
        /// Shared TextChanged handler for every field on the numbered pages. It stores the current
        /// page into `savedata` on each edit.
        /// </summary>
        private void SysName_TextChanged(object sender, EventArgs e)
        {
            SaveValues(klasstabControl.SelectedIndex);

        }

        /// <summary>
        /// Opens the Kraft class (this button's text is "Kraft"). It restores the numbered tabs,
        /// shows the `kraft1` panel, saves the page being left, then switches to page 0 of Kraft.
        /// The other class buttons follow the same order.
        /// </summary>
        private void btnTappvattensystem_Click(object sender, EventArgs e)
        {
            // Remembered so that OK can store it and the next load can reopen this class.
            el_activesystemkey = btnTappvattensystem.Name;

            
            // Tabs must be back before any numbered page can be saved or selected.
            ShowTabs();
            setvisible(1);
            // Runs while `vvsklass` still names the old class, so the outgoing page is stored
            // under the old class's key.
            SaveValues(klasstabControl.SelectedIndex);

            // The new class label takes effect only after the save above.
            vvsklass = btnTappvattensystem.Text;
            lastklass = btnTappvattensystem.Text;
            // Selecting page 0 can raise the tab-change event itself. The explicit call with
            // `manual` set then refreshes the page without another save.
            klasstabControl.SelectedIndex = 0;
            manual = true;
            klasstabControl_SelectedIndexChanged(null, null);
            manual = false;
        }

        /// <summary>
        /// Opens the Belysning class (button text "Belysning") using the same sequence, and shows
        /// the `belysning1` panel (`setvisible(2)`).
        /// </summary>
        private void btnSprinklerSystem_Click(object sender, EventArgs e)
        {
            el_activesystemkey = btnSprinklerSystem.Name;

            ShowTabs();
            setvisible(2);
            SaveValues(klasstabControl.SelectedIndex);

            vvsklass = btnSprinklerSystem.Text;
            lastklass = btnSprinklerSystem.Text;
            klasstabControl.SelectedIndex = 0;
            manual = true;
            klasstabControl_SelectedIndexChanged(null, null);
            manual = false;
        }

        /// <summary>
        /// Opens the Elvärme class (button text "Elvärme") using the same sequence, and shows the
        /// `elvarmee1` panel (`setvisible(3)`).
        /// </summary>
        private void btnGastryckluftSystem_Click(object sender, EventArgs e)
        {
            el_activesystemkey = btnGastryckluftSystem.Name;

            ShowTabs();
            setvisible(3);
            SaveValues(klasstabControl.SelectedIndex);

            vvsklass = btnGastryckluftSystem.Text;
            lastklass = btnGastryckluftSystem.Text;
            klasstabControl.SelectedIndex = 0;
            manual = true;
            klasstabControl_SelectedIndexChanged(null, null);
            manual = false;
        }

        /// <summary>
        /// Opens the Motordrift class (button text "Motordrift") using the same sequence, and shows
        /// the `motordrift1` panel (`setvisible(4)`).
        /// </summary>
        private void btnKylsystem_Click(object sender, EventArgs e)
        {
            el_activesystemkey = btnKylsystem.Name;

            ShowTabs();
            setvisible(4);
            SaveValues(klasstabControl.SelectedIndex);

            vvsklass = btnKylsystem.Text;
            lastklass = btnKylsystem.Text;
            klasstabControl.SelectedIndex = 0;
            manual = true;
            klasstabControl_SelectedIndexChanged(null, null);
            manual = false;

        }

        /// <summary>
        /// Opens the Nödbelysning class (button text "Nödbelysning") using the same sequence, and
        /// shows the `nodbelysning1` panel (`setvisible(5)`).
        /// </summary>
        private void btnVärmesystem_Click(object sender, EventArgs e)
        {
            el_activesystemkey = btnVärmesystem.Name;

            ShowTabs();
            setvisible(5);
            SaveValues(klasstabControl.SelectedIndex);

            vvsklass = btnVärmesystem.Text;
            lastklass = btnVärmesystem.Text;
            klasstabControl.SelectedIndex = 0;
            manual = true;
            klasstabControl_SelectedIndexChanged(null, null);
            manual = false;

        }

        /// <summary>
        /// Opens the Tele class (button text "Tele") using the same sequence, and shows the `tele1`
        /// panel (`setvisible(6)`).
        /// </summary>
        private void btnVentilationSystem_Click(object sender, EventArgs e)
        {
            el_activesystemkey = btnVentilationSystem.Name;

            ShowTabs();
            setvisible(6);
            SaveValues(klasstabControl.SelectedIndex);

            vvsklass = btnVentilationSystem.Text;
            lastklass = btnVentilationSystem.Text;
            klasstabControl.SelectedIndex = 0;
            manual = true;
            klasstabControl_SelectedIndexChanged(null, null);
            manual = false;
        }

        /// <summary>
        /// Opens the Data class (button text "Data") using the same sequence, and shows the
        /// `lData1` panel (`setvisible(7)`).
        /// </summary>
        private void btnStyrsystem_Click(object sender, EventArgs e)
        {
            el_activesystemkey = btnStyrsystem.Name;

            ShowTabs();
            setvisible(7);
            SaveValues(klasstabControl.SelectedIndex);

            vvsklass = btnStyrsystem.Text;
            lastklass = btnStyrsystem.Text;
            klasstabControl.SelectedIndex = 0;

            manual = true;
            klasstabControl_SelectedIndexChanged(null, null);
            manual = false;
        }

        /// <summary>
        /// Leaves only page 0, renamed to `tabtext`, for classes that have no numbered pages. The
        /// removed pages are kept in `klasstabs` for `ShowTabs`.
        /// </summary>
        private void HideTabs(string tabtext)
        {
            klasstabControl.TabPages[0].Text = tabtext;

            // Pages are removed only when all 11 are present, so calling this again while they are
            // hidden only renames page 0.
            if (klasstabControl.TabPages.Count == 11)
            {
                
                    // Captures the page objects themselves, so restoring them brings back the same
                    // `SystemSettings` controls and their contents.
                    klasstabs = new List<TabPage>()
                {
                klasstabControl.TabPages[1],
                klasstabControl.TabPages[2],
                klasstabControl.TabPages[3],
                klasstabControl.TabPages[4],
                klasstabControl.TabPages[5],
                klasstabControl.TabPages[6],
                klasstabControl.TabPages[7],
                klasstabControl.TabPages[8],
                klasstabControl.TabPages[9],
                klasstabControl.TabPages[10]
                };
                // Each removal shifts the next page down to index 1, so ten removals at index 1
                // clear pages 1 to 10.
                this.klasstabControl.TabPages.RemoveAt(1);
                this.klasstabControl.TabPages.RemoveAt(1);
                this.klasstabControl.TabPages.RemoveAt(1);
                this.klasstabControl.TabPages.RemoveAt(1);
                this.klasstabControl.TabPages.RemoveAt(1);
                this.klasstabControl.TabPages.RemoveAt(1);
                this.klasstabControl.TabPages.RemoveAt(1);
                this.klasstabControl.TabPages.RemoveAt(1);
                this.klasstabControl.TabPages.RemoveAt(1);
                this.klasstabControl.TabPages.RemoveAt(1);
            }
        }

        /// <summary>
        /// Renames page 0 back to "Lagernamn" and re-adds the stored numbered pages in their
        /// original order.
        /// </summary>
        private void ShowTabs()
        {
            klasstabControl.TabPages[0].Text = "Lagernamn";
            // A single page can only mean that `HideTabs` has run and filled `klasstabs`, because
            // nothing else removes pages.
            if (klasstabControl.TabPages.Count == 1)
            {
                this.klasstabControl.TabPages.Add(klasstabs[0]);
                this.klasstabControl.TabPages.Add(klasstabs[1]);
                this.klasstabControl.TabPages.Add(klasstabs[2]);
                this.klasstabControl.TabPages.Add(klasstabs[3]);
                this.klasstabControl.TabPages.Add(klasstabs[4]);
                this.klasstabControl.TabPages.Add(klasstabs[5]);
                this.klasstabControl.TabPages.Add(klasstabs[6]);
                this.klasstabControl.TabPages.Add(klasstabs[7]);
                this.klasstabControl.TabPages.Add(klasstabs[8]);
                this.klasstabControl.TabPages.Add(klasstabs[9]);
            }
        }

        /// <summary>
        /// Opens the Kanalisation class (button text "Kanalisation"). Unlike most class buttons, it
        /// hides the numbered tabs and labels page 0 "Kanalisation", then follows the same
        /// save-then-switch order.
        /// </summary>
        private void btnAvlopp_Click(object sender, EventArgs e)
        {
            el_activesystemkey = btnAvlopp.Name;

            // Hiding comes before the save, so while `SaveValues` runs page 0 is selected and
            // nothing is saved.
            HideTabs("Kanalisation");
            setvisible(0);
            SaveValues(klasstabControl.SelectedIndex);

            vvsklass = btnAvlopp.Text;
            lastklass = btnAvlopp.Text;
            klasstabControl.SelectedIndex = 0;
            manual = true;
            klasstabControl_SelectedIndexChanged(null, null);
            manual = false;

        }
        /// <summary>
        /// Hides every class panel, the Text panel and the line-type note, then shows the one
        /// chosen by `index`. 0 is Kanalisation, 1 to 11 are the other classes in button order, 12
        /// is Text plus its note, and 13 is PUS. Any other value leaves everything hidden.
        /// </summary>
        private void setvisible(int index)
        {
            this.kanalisation1.Visible = false;
            this.kraft1.Visible = false;
            this.belysning1.Visible = false;
            this.elvarmee1.Visible = false;
            this.motordrift1.Visible = false;
            this.nodbelysning1.Visible = false;
            this.tele1.Visible = false; ;
            this.lData1.Visible = false;
            this.sakerhet1.Visible = false;
            this.brand1.Visible = false;
            this.knx1.Visible = false;
            this.ihc1.Visible = false;

            this.elText1.Visible = false;
            this.lblLinetypelist.Visible = false;
            this.pus1.Visible = false;

            // Only one panel is visible at a time, because all panels share page 0 at the same
            // position.
            switch (index)
            {
                case 0:
                    this.kanalisation1.Visible = true;
                    break;
                case 1:
                    this.kraft1.Visible = true;
                    break;
                case 2:
                    this.belysning1.Visible = true;
                    break;
                case 3:
                    this.elvarmee1.Visible = true;
                    break;
                case 4:
                    this.motordrift1.Visible = true;
                    break;
                case 5:
                    this.nodbelysning1.Visible = true;
                    break;
                case 6:
                    this.tele1.Visible = true;
                    break;
                case 7:
                    this.lData1.Visible = true;
                    break;
                case 8:
                    this.sakerhet1.Visible = true;
                    break;
                case 9:
                    this.brand1.Visible = true;
                    break;
                case 10:
                    this.knx1.Visible = true;
                    break;

                case 11:
                    this.ihc1.Visible = true;
                    break;

                case 12:
                    this.elText1.Visible = true;
                    this.lblLinetypelist.Visible = true;
                    break;

                case 13:
                    this.pus1.Visible = true;
                    break;

            }
        }

        /// <summary>
        /// Runs on user tab changes and on direct calls from code. It saves the page being left
        /// (only for user changes), rebuilds `vvsklass`, then refreshes captions and loads the page
        /// being entered.
        /// </summary>
        private void klasstabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The wait cursor stays until the save and load below finish.
            this.Cursor = Cursors.WaitCursor;
            // Direct calls set `manual`, which suppresses this save. The callers have already
            // saved.
            if (previoustabindex >= 0 && !manual)
            {
                 SaveValues(this.previoustabindex);
            }

            // Every handled index builds the same label, for example "Kraft" plus tab "3" gives
            // "Kraft 3". The switch only keeps indexes outside 0 to 10, such as −1 when nothing is
            // selected, from touching `SelectedTab`.
            switch (klasstabControl.SelectedIndex)
            {
                case 0:
                    vvsklass = lastklass + " " + klasstabControl.SelectedTab.Text;
                    break;
                case 1:
                    vvsklass = lastklass + " " + klasstabControl.SelectedTab.Text;
                    break;
                case 2:
                    vvsklass = lastklass + " " + klasstabControl.SelectedTab.Text;
                    break;
                case 3:
                    vvsklass = lastklass + " " + klasstabControl.SelectedTab.Text;
                    break;
                case 4:
                    vvsklass = lastklass + " " + klasstabControl.SelectedTab.Text;
                    break;
                case 5:
                    vvsklass = lastklass + " " + klasstabControl.SelectedTab.Text;
                    break;
                case 6:
                    vvsklass = lastklass + " " + klasstabControl.SelectedTab.Text;
                    break;
                case 7:
                    vvsklass = lastklass + " " + klasstabControl.SelectedTab.Text;
                    break;
                case 8:
                    vvsklass = lastklass + " " + klasstabControl.SelectedTab.Text;
                    break;
                case 9:
                    vvsklass = lastklass + " " + klasstabControl.SelectedTab.Text;
                    break;
                case 10:
                    vvsklass = lastklass + " " + klasstabControl.SelectedTab.Text;
                    break;
            }
            // Captions must be set before `LoadValues`, which reads the group caption to find the
            // class key.
            SetText();

            LoadValues();

            // Recorded for the next user change, so it knows which page to save.
            previoustabindex = klasstabControl.SelectedIndex;

            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// OK button: validates and writes everything, then closes the dialog.
        /// </summary>
        private void btnok_Click(object sender, EventArgs e)
        {
       
            btnok_Click(true, string.Empty);
            
        }

        /// <summary>
        /// Gathers all settings from the controls, validates each value, writes `data` and every
        /// per-page map through `SetEnvBL`, then closes the dialog or reloads from `filename`. The
        /// first invalid value stops the process with a message and focuses the field.
        /// </summary>
        private void btnok_Click(bool closeDialog, string filename)
        {
            // Captures edits on the visible numbered page before collecting anything.
            SaveValues(klasstabControl.SelectedIndex);

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            try
            {
                // `data` is rebuilt from the controls, so it holds only the keys these panels
                // produce plus the entries set explicitly below.
                data = DataConverter.CtlsToDataMap(elText1.groupscf.Controls);
                data.Append(DataConverter.CtlsToDataMap(kanalisation1.groupLT.Controls));
                data.Append(DataConverter.CtlsToDataMap(elText1.groupnummer.Controls));
                data.Append(DataConverter.CtlsToDataMap(elText1.grouptext.Controls));

                data.Append(DataConverter.CtlsToDataMap(attributes.Controls));

                data.Append(DataConverter.CtlsToDataMap(belysning1.Controls[0].Controls));
                data.Append(DataConverter.CtlsToDataMap(brand1.Controls[0].Controls));
                data.Append(DataConverter.CtlsToDataMap(pus1.Controls[0].Controls));

                data.Append(DataConverter.CtlsToDataMap(elvarmee1.Controls[0].Controls));
                data.Append(DataConverter.CtlsToDataMap(ihc1.Controls[0].Controls));
                data.Append(DataConverter.CtlsToDataMap(kanalisation1.Controls[0].Controls));
                data.Append(DataConverter.CtlsToDataMap(kanalisation1.groupBox1.Controls));
                data.Append(DataConverter.CtlsToDataMap(knx1.Controls[0].Controls));
                data.Append(DataConverter.CtlsToDataMap(kraft1.Controls[0].Controls));
                data.Append(DataConverter.CtlsToDataMap(lData1.Controls[0].Controls));
                data.Append(DataConverter.CtlsToDataMap(motordrift1.Controls[0].Controls));
                data.Append(DataConverter.CtlsToDataMap(nodbelysning1.Controls[0].Controls));
                data.Append(DataConverter.CtlsToDataMap(sakerhet1.Controls[0].Controls));
                data.Append(DataConverter.CtlsToDataMap(tele1.Controls[0].Controls));
                // The profile name is taken from the title after the first "- ". For example,
                // "<caption> - Projekt A" gives "Projekt A", so the title must contain that
                // separator.
                data[GblVal.ELOMBYT_GUISetting.EPROFILE.ToString()] = this.Text.Substring(this.Text.IndexOf('-') + 2);
                // Stores "Line" when the Line radio button is checked, otherwise "PLine".
                data[GblVal.ELOMBYT_GUISetting.ELEDNINGTYP.ToString()] = (elText1.ritningmedLine.Checked ? "Line" : (elText1.ritningmedPLine.Checked ? "PLine" : "PLine"));

                // Commits the 2D text picker's current entry into the shared text map before it is
                // copied out.
                elText1.customText1.saveValues(elText1.customText1.listcomponents.SelectedIndex);
                // Each 2D detail text goes both to the property store and into `data` under its
                // setting key.
                iutility.Properties.Stege2DVALUE = (string)GblVal.AplusText["Stege - 2D"];
                iutility.Properties.Ränna2DVALUE = (string)GblVal.AplusText["Ränna - 2D"];
                iutility.Properties.Trade2DVALUE = (string)GblVal.AplusText["Trådstege - 2D"];
                iutility.Properties.FBK2DVALUE = (string)GblVal.AplusText["FBK Typ1 - 2D"];
                iutility.Properties.FBKT2DVALUE = (string)GblVal.AplusText["FBK Typ2 - 2D"];

                iutility.Properties.listcomponentVALUE = this.elText1.customText1.listcomponents.Text;
                iutility.Properties.chkLine1VALUE = this.elText1.customText1.chkLine1.Checked.ToString().ToLower();
                iutility.Properties.chkLine2VALUE = this.elText1.customText1.chkLine2.Checked.ToString().ToLower();
                iutility.Properties.chkLine3VALUE = this.elText1.customText1.chkLine3.Checked.ToString().ToLower();

                // The picker selection and the three check boxes are stored as lower-case "true"
                // or "false" strings.
                data[GblVal.ELOMBYT_GUISetting.listcomponent.ToString()] = iutility.Properties.listcomponentVALUE;
                data[GblVal.ELOMBYT_GUISetting.chkLine1.ToString()] = iutility.Properties.chkLine1VALUE;
                data[GblVal.ELOMBYT_GUISetting.chkLine2.ToString()] = iutility.Properties.chkLine2VALUE;
                data[GblVal.ELOMBYT_GUISetting.chkLine3.ToString()] = iutility.Properties.chkLine3VALUE;

                data[GblVal.ELOMBYT_GUISetting.Stege2D.ToString()] = (string)GblVal.AplusText["Stege - 2D"];
                data[GblVal.ELOMBYT_GUISetting.Ränna2D.ToString()] = (string)GblVal.AplusText["Ränna - 2D"];
                data[GblVal.ELOMBYT_GUISetting.Trade2D.ToString()] = (string)GblVal.AplusText["Trådstege - 2D"];
                data[GblVal.ELOMBYT_GUISetting.FBK2D.ToString()] = (string)GblVal.AplusText["FBK Typ1 - 2D"];
                data[GblVal.ELOMBYT_GUISetting.FBKT2D.ToString()] = (string)GblVal.AplusText["FBK Typ2 - 2D"];

                // Writer that `SetEnv` calls below use to store `data` and each per-page map.
                SetEnvBL putdata = new SetEnvBL();
                try
                {
                    // Records the main tab, sub-tab and class button, so the next load can reopen
                    // the same view.
                    data["EL_MainTabControl"] = (tabvvsdirekt.SelectedIndex).ToString();
                    data["EL_SubTabControl"] = (klasstabControl.SelectedIndex).ToString();
                    data["EL_ButtonToRestore"] = el_activesystemkey;
                    iutility.Properties.EL_MainTabControlVALUE = (tabvvsdirekt.SelectedIndex).ToString();
                    iutility.Properties.EL_SubTabControlVALUE = (klasstabControl.SelectedIndex).ToString();

                    iutility.Properties.EL_ButtonToRestoreVALUE = el_activesystemkey;
                }
                catch (Exception)
                {
                }

                // Validates every key before anything is written. "EKOPPLA" is exempt from all
                // checks.
                for (int i = 0; i < data.Keys.Length; i++)
                {
                    if (data.Keys[i] == GblVal.ELOMBYT_GUISetting.EKOPPLA.ToString()) {
                        //donothing
                    }
                    else {
                        string val=string.Empty;
                        try {

                            // A non-string value makes the cast throw. The message is shown, `val`
                            // stays empty, and the empty-value check below then rejects the key.
                            val = (string)data[data.Keys[i]];
                        }
                        catch (Exception e)
                        {
                            MessageBox.Show(e.Message + " " + e.StackTrace);
                        }
                        string name = data.Keys[i];

                        // Empty values are rejected for every key except "SYSLTREI60C". The field
                        // is focused and the save stops with nothing written.
                        if (val == string.Empty && data.Keys[i].ToLower().Trim() != GblVal.ELOMBYT_GUISetting.SYSLTREI60C.ToString().ToLower())
                        {
                            MessageBox.Show(data.Keys[i]+ " Något värde inställningsdialogen är tom. Kontrollera detta och spara.", GblVal.productname);
                            SetFocus(name);
                            return;
                        }

                       



                        // Format checks apply only to keys registered in
                        // `GblVal.ControlsCollection`, excluding "TEXTMARKERING". The control's
                        // tag decides which check runs.
                        if (data.Keys[i].ToLower().Trim() != GblVal.ELOMBYT_GUISetting.SYSLTREI60C.ToString().ToLower()) { 
                        if (GblVal.ControlsCollection.ContainsKey(name) && name.ToLower() != GblVal.ELOMBYT_GUISetting.TEXTMARKERING.ToString().ToLower())
                        {
                            // Untagged controls get no format check.
                            if (GblVal.ControlsCollection[name].Tag != null)
                            {
                                //numeric
                                if ((string)GblVal.ControlsCollection[name].Tag == "number")
                                {
                                    if (!IsValidNumber(name, val)) {
                                        SetFocus(name);
                                        return;
                                    }

                                }

                                // Layer, name and line-type tags (the lower-cased enum names) must
                                // not contain reserved symbol characters.
                                if ((string)GblVal.ControlsCollection[name].Tag == GblVal.TAGENUM.Layer.ToString().ToLower()
                                    || (string)GblVal.ControlsCollection[name].Tag == GblVal.TAGENUM.Name.ToString().ToLower()
                                    || (string)GblVal.ControlsCollection[name].Tag == GblVal.TAGENUM.linetype.ToString().ToLower())
                                {
                                    if (!IsValidSymbolName(name, val)) {
                                        SetFocus(name);
                                        return;
                                    }

                                }
                            }
                       }
                    }
                    }
                }
               
               
            

            // The global map is written only after all its keys pass validation.
            putdata.SetEnv(data);
                // Each per-page map is validated and written in turn, in Hashtable order. A
                // failure stops the loop, but the global map and earlier pages have already been
                // written.
                foreach (DictionaryEntry Myentry in savedata)
                {
                    var savedat = (DataMap)Myentry.Value;
                    for (int i = 0; i < savedat.Keys.Length; i++)
                    {
                        string val = (string)savedat[savedat.Keys[i]];
                        string name = savedat.Keys[i];
                        // Same rules as the global loop, except that a non-string value is not
                        // caught here.
                        if (val == string.Empty && name.ToLower().Trim() != GblVal.ELOMBYT_GUISetting.SYSLTREI60C.ToString().ToLower())
                        {
                            MessageBox.Show(savedat.Keys[i] + " är tom.", GblVal.productname);
                            SetFocus(name);
                            return;
                        }

                        if (name.ToLower().Trim() != GblVal.ELOMBYT_GUISetting.SYSLTREI60C.ToString().ToLower()) { 
                        if (GblVal.ControlsCollection.ContainsKey(name) && name.ToLower() != GblVal.ELOMBYT_GUISetting.TEXTMARKERING.ToString().ToLower())
                        {
                            if (GblVal.ControlsCollection[name].Tag != null)
                            {
                                //numeric
                                if ((string)GblVal.ControlsCollection[name].Tag == "number")
                                {
                                    if (!IsValidNumber(name, val)) {
                                        SetFocus(name);
                                        return;
                                    }
                                }

                                if ((string)GblVal.ControlsCollection[name].Tag == GblVal.TAGENUM.Layer.ToString().ToLower()
                                    || (string)GblVal.ControlsCollection[name].Tag == GblVal.TAGENUM.Name.ToString().ToLower()
                                    || (string)GblVal.ControlsCollection[name].Tag == GblVal.TAGENUM.linetype.ToString().ToLower())
                                {
                                    if (!IsValidSymbolName(name, val)) {
                                        SetFocus(name);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                    }
                    // Writes this page's map once all its keys are valid.
                    putdata.SetEnv(savedat);
                }
                // OK closes the dialog. Save's follow-up passes a file name, and the form then
                // reloads from it. Save's first call passes neither, so the dialog stays as it is.
                if (closeDialog)
                {
                    Close();
                }
                else if (filename != string.Empty)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    // Rereads the chosen file through the full load path.
                    frmMain_Load(null, null, filename);

                    Cursor.Current = Cursors.Arrow;

                }
            }
            catch (Exception ex)
            {
                // Any unexpected failure is shown with its stack trace, and the dialog stays open.
                MessageBox.Show("Error : Ln 1036 " + ex.Message + " " + ex.StackTrace);
            }

            this.Cursor = Cursors.Arrow;

        }

        /// <summary>
        /// Returns true when `value` has non-whitespace text. For blank text it shows a message
        /// naming `variable` and returns false.
        /// </summary>
        private bool IsEmpty(string variable, string value)
        {
            if (value.Trim().Equals(string.Empty))
            {
                MessageBox.Show(variable + " är tom.", GblVal.productname);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns false, with a message, when `value` contains any of twelve characters reserved
        /// in layer names. For example, "EL-Kraft" passes and "EL/Kraft" fails.
        /// </summary>
        private bool IsValidSymbolName(string variable, string value)
        {

            try
            {

                // Checks each reserved character in turn. The first one found ends the check.
                string[] symbols = new string[] { "<", ">", "/", "\\", "\"", ":", ";", "?", "*", "|", "=", "'" };
                foreach (string symbol in symbols)
                {
                    if (value.Contains(symbol))
                    {
                        MessageBox.Show(variable + " Otillåtet symbol namn. Lagernamn får inte innehålla följande tecken: < > / \\ \" : ; ? * | = '", GblVal.productname);
                        return false;
                    }
                }
            }

            catch (Exception)
            {
                // A null `value` throws on `Contains` and ends here, returning false without a
                // message.
                return false;

            }
            return true;
        }

        /// <summary>
        /// Decides validity with the `IsNumeric` string extension. A false result or an exception
        /// shows the same message naming `variable` and returns false.
        /// </summary>
        public static bool IsValidNumber(string variable, string value)
        {
            const string NumericPattern = @"^[0-9]\d*(\.\d+)?$";
            double number = 0;
            bool isnumber = false;
            try
            {
                // The numeric rule itself lives in the extension. This method only reports its
                // result.
                isnumber = value.IsNumeric();
            }
            catch (Exception)
            {
                   MessageBox.Show(variable + " Otillåtet Numeriskt värde. Endast siffror är tillåtna", GblVal.productname);
                   return false;

            }

            // A non-numeric result shows the same message as an exception does.
            if (!isnumber)
            {
                    MessageBox.Show(variable + " Otillåtet Numeriskt värde. Endast siffror är tillåtna", GblVal.productname);
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Navigates to the control registered under `variablename` and selects its text. It first
        /// opens the class button, main tab and sub-tab that host the control, then moves focus
        /// down the parent chain.
        /// </summary>
        private void SetFocus(string variablename)
        {
            // Looks up the control by its settings key. When the key maps to no control, nothing
            // else happens.
            var ctrl = GblVal.ControlsCollection[variablename];

            if (ctrl == null)
            {
            }
            else
            {
                // Untagged controls use the generic parent-walking overload.
                var tag = Convert.ToString(ctrl.Tag);
                if (tag == null || tag == string.Empty)
                {
                    SetFocus(ctrl);
                }
                else
                {
                    // Class keys in the order they are searched. The trailing number of each key
                    // is the section code expected inside numbered-page keys.
                    string[] tabnames = new string[] { 
               "Kanalisation 610",
               "Kraft 620",
               "Belysning 631",
               "Elvärme 632",
               "Motordrift 633",
               "Nödbelysning 634",
               "Tele 641",
               "Data 643",
               "Säkerhet 644",
               "Brand 646",
               "Spänningsutj 660",
               "Spänningsutj 660",
               "KNXStyr 681",
               "IHCStyr 682" };

                    // Tab texts 1 to 10. Only the last entry is used, to detect keys for tab 10.
                    string[] tabnumbers = new string[] {"1" ,
                "2" ,
               "3" ,
               "4" ,
               "5" ,
               "6" ,
               "7" ,
               "8" ,
               "9" ,
               "10" };
                    string ctrlname2;
                    // Layer-tagged fields on a class panel. The panel is found from the
                    // grandparent's name, its class button is clicked, and focus goes to page 0.
                    if (tag == GblVal.TAGENUM.Layer.ToString().ToLower())
                    {
                        // Class panels hold their fields one container deep, so the grandparent is
                        // the panel itself.
                        string tabname = ctrl.Parent.Parent.Name;
                        bool found = false;
                        if (tabname == GblVal.ELOMBYT_GUISubTabControlName.elText1.ToString())
                        {
                            found = true;
                            btnText_Click(null, null);

                        }
                        else if (tabname == GblVal.ELOMBYT_GUISubTabControlName.kanalisation1.ToString())
                        {
                            found = true;
                            btnAvlopp_Click(null, null);
                        }
                        else if (tabname == GblVal.ELOMBYT_GUISubTabControlName.sakerhet1.ToString())
                        {
                            found = true;
                            btnSakerhet_Click(null, null);
                        }
                        else if (tabname == GblVal.ELOMBYT_GUISubTabControlName.lData1.ToString())
                        {
                            found = true;
                            btnStyrsystem_Click(null, null);
                        }
                        else if (tabname == GblVal.ELOMBYT_GUISubTabControlName.tele1.ToString())
                        {
                            found = true;
                            btnVentilationSystem_Click(null, null);
                        }
                        else if (tabname == GblVal.ELOMBYT_GUISubTabControlName.nodbelysning1.ToString())
                        {
                            found = true;
                            btnVärmesystem_Click(null, null);
                        }
                        else if (tabname == GblVal.ELOMBYT_GUISubTabControlName.motordrift1.ToString())
                        {
                            found = true;
                            btnKylsystem_Click(null, null);
                        }
                        else if (tabname == GblVal.ELOMBYT_GUISubTabControlName.elvarmee1.ToString())
                        {
                            found = true;
                            btnGastryckluftSystem_Click(null, null);
                        }
                        else if (tabname == GblVal.ELOMBYT_GUISubTabControlName.brand1.ToString())
                        {
                            found = true;
                            btnBrand_Click(null, null);
                        }
                        else if (tabname == GblVal.ELOMBYT_GUISubTabControlName.pus1.ToString())
                        {
                            found = true;
                            BtnPUS_Click(null, null);
                        }
                        else if (tabname == GblVal.ELOMBYT_GUISubTabControlName.belysning1.ToString())
                        {
                            found = true;
                            btnSprinklerSystem_Click(null, null);
                        }
                        else if (tabname == GblVal.ELOMBYT_GUISubTabControlName.kraft1.ToString())
                        {
                            found = true;
                            btnTappvattensystem_Click(null, null);
                        }
                        else if (tabname == GblVal.ELOMBYT_GUISubTabControlName.knx1.ToString())
                        {
                            found = true;
                            btnKNX_Click(null, null);
                        }
                        else if (tabname == GblVal.ELOMBYT_GUISubTabControlName.ihc1.ToString())
                        {
                            found = true;
                            btnIHC_Click(null, null);
                        }



                        // Page 0 of the settings main tab hosts the class panels. Focus is set
                        // from the outside in, so every container is active before the field.
                        if (found)
                        {
                            this.tabvvsdirekt.SelectedIndex = 0;
                            this.klasstabControl.SelectedIndex = 0;
                            this.ActiveControl = ctrl.Parent.Parent;
                            ctrl.Parent.Parent.Focus();
                            ctrl.Parent.Parent.Select();
                            this.ActiveControl = ctrl.Parent;
                            ctrl.Parent.Focus();
                            ctrl.Parent.Select();
                            this.ActiveControl = ctrl;
                            ctrl.Focus();
                            ctrl.Select();
                            if (ctrl.GetType() == typeof(TextBox))
                            {
                                ((TextBox)ctrl).SelectionStart = 0;
                                ((TextBox)ctrl).SelectionLength = ctrl.Text.Length;
                            }
                            else if (ctrl.GetType() == typeof(ComboBox))
                            {
                                ((ComboBox)ctrl).SelectionStart = 0;
                                ((ComboBox)ctrl).SelectionLength = ctrl.Text.Length;
                            }
                            return;
                        }

                    }
                    // Numeric fields inside the Text panel are reached the same way through the
                    // Text button.
                    if (tag == "number")
                    {
                        string tabname = ctrl.Parent.Parent.Name;
                        bool found = false;
                        if (tabname == GblVal.ELOMBYT_GUISubTabControlName.elText1.ToString())
                        {
                            found = true;
                            btnText_Click(null, null);

                        }
                        if (found)
                        {
                            this.tabvvsdirekt.SelectedIndex = 0;
                            this.klasstabControl.SelectedIndex = 0;
                            this.ActiveControl = ctrl.Parent.Parent;
                            ctrl.Parent.Parent.Focus();
                            ctrl.Parent.Parent.Select();
                            this.ActiveControl = ctrl.Parent;
                            ctrl.Parent.Focus();
                            ctrl.Parent.Select();
                            this.ActiveControl = ctrl;
                            ctrl.Focus();
                            ctrl.Select();
                            if (ctrl.GetType() == typeof(TextBox))
                            {
                                ((TextBox)ctrl).SelectionStart = 0;
                                ((TextBox)ctrl).SelectionLength = ctrl.Text.Length;
                            }
                            else if (ctrl.GetType() == typeof(ComboBox))
                            {
                                ((ComboBox)ctrl).SelectionStart = 0;
                                ((ComboBox)ctrl).SelectionLength = ctrl.Text.Length;
                            }
                            return;
                        }

                    }
                    // Numeric fields placed directly on a main tab page use the generic parent
                    // walk.
                    if (tag == "number" && ctrl.Parent.Parent.Parent.Name == GblVal.ELOMBYT_GUIMainTabControlName.tabvvsdirekt.ToString())
                    {
                        SetFocus(ctrl);

                    }
                    else
                    {
                 // From here on, fields on the numbered pages are handled. Their key is the
                 // control name, then the section code, then the tab number, with an optional "R"
                 // at the end.
                 ctrlname2= ctrl.Name;

                        // Searches for the class whose section code follows the control name in
                        // the key. The first match selects the class and tab, and the loop stops.
                        foreach (string tabtext in tabnames)
                        {
                            // The section code is the last word of the class key, for example
                            // "620" from "Kraft 620".
                            string section = tabtext.Split(' ').Last();

                            ctrlname2 = ctrl.Name + tabtext.Split(' ').Last();

                            

                            // For example, control "SysName" with key "SysName6203" matches
                            // section "620".
                            if (variablename.StartsWith(ctrl.Name + section))
                            {
                                int itab = -1;

                                // Keys ending in "R" carry the tab number before the "R". For
                                // example, "…3R" gives tab 3. Only the last two characters are
                                // read.
                                if (variablename.EndsWith("R"))
                                {
                                    itab = Convert.ToInt32(variablename.Substring(variablename.Length - 2).Replace("R", string.Empty));
                                    ctrlname2 = ctrl.Name + "R";

                                }
                                else
                                {
                                    // Otherwise the last character is the tab number, so
                                    // "SysName6203" gives tab 3. Tab 10 would give 0 and is
                                    // corrected below.
                                    itab = Convert.ToInt32(variablename.Substring(variablename.Length - 1));
                                    ctrlname2 = ctrl.Name;
                                }

                                // Fields on the numbered pages whose keys may end in "10".
                                string[] tag2 = new string[] { "SysName", "LayCol", "SysCol", "LayLT", "SysLTW", "SysLT", "LayDetD", "LayColD", "SysColC" };

                                var tag2text = tag2.Where(s => variablename.StartsWith(s)).ToArray();

                                // For those fields, a key ending in "10" selects tab 10 instead of
                                // the single digit read above.
                                if (tag2text.Length > 0)
                                {
                                    if (variablename.EndsWith(tabnumbers[9]))
                                    {
                                        itab = 10;
                                    }
                                }
                                // The matched class key selects its class button, which restores
                                // the numbered tabs before the tab index is set.
                                bool found = false;
                                if (tabtext.Contains("Kanalisation"))
                                {
                                    found = true;
                                    btnAvlopp_Click(null, null);

                                }
                                else if (tabtext.Contains("Säkerhet"))
                                {
                                    found = true;
                                    btnSakerhet_Click(null, null);
                                }
                                else if (tabtext.Contains("Data"))
                                {
                                    found = true;
                                    btnStyrsystem_Click(null, null);
                                }
                                else if (tabtext.Contains("Tele"))
                                {
                                    found = true;
                                    btnVentilationSystem_Click(null, null);
                                }
                                else if (tabtext.Contains("Nödbelysning"))
                                {
                                    found = true;
                                    btnVärmesystem_Click(null, null);
                                }
                                else if (tabtext.Contains("Motordrift"))
                                {
                                    found = true;
                                    btnKylsystem_Click(null, null);
                                }
                                else if (tabtext.Contains("Elvärme"))
                                {
                                    found = true;
                                    btnGastryckluftSystem_Click(null, null);
                                }
                                else if (tabtext.Contains("Brand"))
                                {
                                    found = true;
                                    btnBrand_Click(null, null);
                                }
                                else if (tabtext.Contains("Spänningsutj"))
                                {
                                    found = true;
                                    BtnPUS_Click(null, null);
                                }
                                else if (tabtext.Contains("Belysning"))
                                {
                                    found = true;
                                    btnSprinklerSystem_Click(null, null);
                                }
                                else if (tabtext.Contains("Kraft"))
                                {
                                    found = true;
                                    btnTappvattensystem_Click(null, null);
                                }
                                else if (tabtext.Contains("KNXStyr"))
                                {
                                    found = true;
                                    btnKNX_Click(null, null);
                                }
                                else if (tabtext.Contains("IHCStyr"))
                                {
                                    found = true;
                                    btnIHC_Click(null, null);
                                }



                                // Selects the settings tab and the computed sub-tab, then focuses
                                // from the outside in and selects the field's text.
                                if (found)
                                {
                                    this.tabvvsdirekt.SelectedIndex = 0;
                                    this.klasstabControl.SelectedIndex = itab;
                                    this.ActiveControl = ctrl.Parent.Parent;
                                    ctrl.Parent.Parent.Focus();
                                    ctrl.Parent.Parent.Select();
                                    this.ActiveControl = ctrl.Parent;
                                    ctrl.Parent.Focus();
                                    ctrl.Parent.Select();
                                    this.ActiveControl = ctrl;
                                    ctrl.Focus();
                                    ctrl.Select();
                                    if (ctrl.GetType() == typeof(TextBox))
                                    {
                                        ((TextBox)ctrl).SelectionStart = 0;
                                        ((TextBox)ctrl).SelectionLength = ctrl.Text.Length;
                                    }
                                    else if (ctrl.GetType() == typeof(ComboBox))
                                    {
                                        ((ComboBox)ctrl).SelectionStart = 0;
                                        ((ComboBox)ctrl).SelectionLength = ctrl.Text.Length;
                                    }
                                    break;
                                }

                            }
                        }
                      
                    }

                  
                }
            }
        }

          
        

        /// <summary>
        /// Generic focus path. It collects the control's parents up to the form, selects each tab
        /// page in its tab control from the outside in, focuses each container, then focuses the
        /// field and selects all its text.
        /// </summary>
        private void SetFocus(Control ctrl)
        {
            Control tempctrl = ctrl;

            List<Control> ctrlParents = new List<Control>();

            // Stops at the parent named "frmMain" (compared in lower case), so the form itself is
            // not in the list.
            while(ctrl.Parent.Name.ToLower() != "frmmain")
            {
                ctrlParents.Add(ctrl.Parent);
                ctrl = ctrl.Parent;
            }

            // Reversed so the outermost container comes first and the tab pages are selected
            // before the controls inside them.
            ctrlParents.Reverse();

            for (int i = 0; i < ctrlParents.Count; i++)
            {
                // A `TabPage` is never first in the list, because its `TabControl` parent is added
                // before it. So `i - 1` is valid here.
                if (typeof(TabPage) == ctrlParents[i].GetType())
                {
                    if (ctrlParents[i - 1] as TabControl != null)
                    {
                        (ctrlParents[i - 1] as TabControl).SelectedTab = (TabPage)ctrlParents[i];
                    }

                }

                this.ActiveControl = ctrlParents[i];
                ctrlParents[i].Focus();
                ctrlParents[i].Select();
            }
            // Focuses the field itself after all its containers are active.
            tempctrl.Focus();
            tempctrl.Select();
            if (tempctrl.GetType() == typeof(TextBox))
            {
                ((TextBox)tempctrl).SelectionStart = 0;
                ((TextBox)tempctrl).SelectionLength = tempctrl.Text.Length;
            }
            else if (tempctrl.GetType() == typeof(ComboBox))
            {
                ((ComboBox)tempctrl).SelectionStart = 0;
                ((ComboBox)tempctrl).SelectionLength = tempctrl.Text.Length;
            }

            this.ActiveControl = tempctrl;
        }

        /// <summary>
        /// Closes without writing anything. Edits held in `savedata` or in the controls are
        /// discarded.
        /// </summary>
        private void btncancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Opens the help PDF through the shared UI helper.
        /// </summary>
        private void btnhelp_Click(object sender, EventArgs e)
        {
            VVSUIClass.ShowPDFfile();
        }

        /// <summary>
        /// Restores factory values from the default properties file into `data`, `savedata` and all
        /// panels. Nothing is written until OK or Save.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {

            string cfilename = GblVal.AppPath + "\\properties.config";

           // Loads the default file into the property store before `PropertiesBL` builds the maps
           // from it.
           iutility.Properties.Load(cfilename);
           DataList = new PropertiesBL();
           DataList.LoadPropertyList();
           // Both maps are replaced. `dataloaded` keeps its marks, so pages already shown read
           // their new `savedata` entry on the next visit.
           data = DataList.data;
           savedata = DataList.savedata;

          // Re-selects the class and tab from `GblVal` and pushes the reset values into every
          // panel.
          DataMapToCtls();

          if (GblVal.AplusText == null)
          {
              GblVal.AplusText = new DataMap();
          }
          GblVal.AplusText["Stege - 2D"] = data[GblVal.ELOMBYT_GUISetting.Stege2D.ToString()];
          GblVal.AplusText["Ränna - 2D"] = data[GblVal.ELOMBYT_GUISetting.Ränna2D.ToString()];
          GblVal.AplusText["FBK Typ1 - 2D"] = data[GblVal.ELOMBYT_GUISetting.FBK2D.ToString()];
          GblVal.AplusText["FBK Typ2 - 2D"] = data[GblVal.ELOMBYT_GUISetting.FBKT2D.ToString()];
          GblVal.AplusText["Trådstege - 2D"] = data[GblVal.ELOMBYT_GUISetting.Trade2D.ToString()];

          // Reloads the 2D text picker from the reset values, with `autocheck` set during the
          // load, as in the load path.
          this.elText1.customText1.autocheck = true;
          if (iutility.Properties.listcomponentVALUE != null)
          {
              this.elText1.customText1.listcomponents.Text = iutility.Properties.listcomponentVALUE;
          }
          else
          {
              this.elText1.customText1.listcomponents.SelectedIndex = 0;
          }

          this.elText1.customText1.listcomponents_load();
          this.elText1.customText1.autocheck = false;
        
        }

        /// <summary>
        /// Exports the settings. It first validates and writes them as OK does without closing,
        /// then writes the controls and per-page maps to a chosen file. It then offers to apply
        /// that file, which reloads the dialog from it.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            this.UseWaitCursor = true;

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            // Runs the OK path with neither close nor reload, so the current page is captured and
            // the settings are written before exporting.
            btnok_Click(false, string.Empty);
            this.UseWaitCursor = false;

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Arrow;


            // Only ".config" files are offered, starting at the root of drive C.
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();

            saveFileDialog1.Filter = "*.config|*.config";
            saveFileDialog1.InitialDirectory = "C:\\";
            saveFileDialog1.Title = "Exportera " + GblVal.productcaption + " Inställningar";
            saveFileDialog1.DefaultExt = "config";

             if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                Cursor = Cursors.WaitCursor;

                    // A local map shadows the field, so the export does not change `data`. The
                    // groups are the same as OK uses, in a different order.
                    DataMap data = new DataMap();
                    data = DataConverter.CtlsToDataMap(elText1.groupnummer.Controls);
                    data.Append(DataConverter.CtlsToDataMap(elText1.groupscf.Controls));
                    data.Append(DataConverter.CtlsToDataMap(kanalisation1.groupLT.Controls));
                    data.Append(DataConverter.CtlsToDataMap(elText1.grouptext.Controls));

                    data.Append(DataConverter.CtlsToDataMap(attributes.Controls));
                    data.Append(DataConverter.CtlsToDataMap(belysning1.Controls[0].Controls));
                    data.Append(DataConverter.CtlsToDataMap(brand1.Controls[0].Controls));
                    data.Append(DataConverter.CtlsToDataMap(pus1.Controls[0].Controls));

                    data.Append(DataConverter.CtlsToDataMap(elvarmee1.Controls[0].Controls));
                    data.Append(DataConverter.CtlsToDataMap(ihc1.Controls[0].Controls));
                    data.Append(DataConverter.CtlsToDataMap(kanalisation1.Controls[0].Controls));
                    data.Append(DataConverter.CtlsToDataMap(kanalisation1.groupBox1.Controls));
                    data.Append(DataConverter.CtlsToDataMap(knx1.Controls[0].Controls));
                    data.Append(DataConverter.CtlsToDataMap(kraft1.Controls[0].Controls));
                    data.Append(DataConverter.CtlsToDataMap(lData1.Controls[0].Controls));
                    data.Append(DataConverter.CtlsToDataMap(motordrift1.Controls[0].Controls));
                    data.Append(DataConverter.CtlsToDataMap(nodbelysning1.Controls[0].Controls));
                    data.Append(DataConverter.CtlsToDataMap(sakerhet1.Controls[0].Controls));
                    data.Append(DataConverter.CtlsToDataMap(tele1.Controls[0].Controls));
                    FileInfo fi = new FileInfo(saveFileDialog1.FileName);
                    // The profile stored in the file is the chosen file name without ".config",
                    // not the current title.
                    data[GblVal.ELOMBYT_GUISetting.EPROFILE.ToString()] = fi.Name.Replace(".config", string.Empty);
                    data[GblVal.ELOMBYT_GUISetting.ELEDNINGTYP.ToString()] = (elText1.ritningmedLine.Checked ? "Line" : (elText1.ritningmedPLine.Checked ? "PLine" : "PLine"));
                    // The view keys OK stores, so loading the exported file finds every key it reads.
                    data["EL_MainTabControl"] = (tabvvsdirekt.SelectedIndex).ToString();
                    data["EL_SubTabControl"] = (klasstabControl.SelectedIndex).ToString();
                    data["EL_ButtonToRestore"] = el_activesystemkey;

                    // Commits the 2D picker's current entry, so the exported texts include the
                    // latest edit.
                    elText1.customText1.saveValues(elText1.customText1.listcomponents.SelectedIndex);

                    iutility.Properties.listcomponentVALUE = this.elText1.customText1.listcomponents.Text;
                    iutility.Properties.chkLine1VALUE = this.elText1.customText1.chkLine1.Checked.ToString().ToLower();
                    iutility.Properties.chkLine2VALUE = this.elText1.customText1.chkLine2.Checked.ToString().ToLower();
                    iutility.Properties.chkLine3VALUE = this.elText1.customText1.chkLine3.Checked.ToString().ToLower();

                    data[GblVal.ELOMBYT_GUISetting.listcomponent.ToString()] = iutility.Properties.listcomponentVALUE;
                    data[GblVal.ELOMBYT_GUISetting.chkLine1.ToString()] = iutility.Properties.chkLine1VALUE;
                    data[GblVal.ELOMBYT_GUISetting.chkLine2.ToString()] = iutility.Properties.chkLine2VALUE;
                    data[GblVal.ELOMBYT_GUISetting.chkLine3.ToString()] = iutility.Properties.chkLine3VALUE;

                    data[GblVal.ELOMBYT_GUISetting.Stege2D.ToString()] = (string)GblVal.AplusText["Stege - 2D"];
                    data[GblVal.ELOMBYT_GUISetting.Ränna2D.ToString()] = (string)GblVal.AplusText["Ränna - 2D"];
                    data[GblVal.ELOMBYT_GUISetting.Trade2D.ToString()] = (string)GblVal.AplusText["Trådstege - 2D"];
                    data[GblVal.ELOMBYT_GUISetting.FBK2D.ToString()] = (string)GblVal.AplusText["FBK Typ1 - 2D"];
                    data[GblVal.ELOMBYT_GUISetting.FBKT2D.ToString()] = (string)GblVal.AplusText["FBK Typ2 - 2D"];
                  
                    // Writes the global map first, then appends each per-page map to the same
                    // file.
                    SaveBL.SaveProperties(saveFileDialog1.FileName, data);

                    foreach (DictionaryEntry Myentry in savedata)
                    {
                        SaveBL.AppendProperties(saveFileDialog1.FileName, (DataMap)Myentry.Value);
                    }

                   

                    this.Cursor = Cursors.Arrow;

                    // Asks whether to apply the exported file. Only a Yes result continues.
                    Systeminstallningen systeminstallningen = new Systeminstallningen();
                   DialogResult result = systeminstallningen.ShowDialog();
                       if (result == DialogResult.Yes)
                       {
                           systeminstallningen.Close();
                           // Writes the settings again and reloads the dialog from the exported
                           // file, so the title shows the new file name.
                           this.btnok_Click(false, saveFileDialog1.FileName);
                       }

                
            }
        }

        /// <summary>
        /// Imports a settings file chosen by the user. Files that look like other configuration
        /// types, or whose `APPLICATION` `VALUE` is not the product caption, are rejected. An
        /// accepted file reloads the whole dialog.
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.Multiselect = false;
            openFileDialog1.Filter = "*.config|*.config";
            openFileDialog1.InitialDirectory = GblVal.AppPath;
            openFileDialog1.Title = "Importera " + GblVal.productcaption + " Inställningar";
            openFileDialog1.DefaultExt = "config";

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // Guards against the file vanishing between the dialog and the load.
                if (!File.Exists(openFileDialog1.FileName))
                {
                    MessageBox.Show("Filen saknas", GblVal.productname);
                    return;
                }

                // External references in the chosen file are not resolved while it is parsed.
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(openFileDialog1.FileName);

                XmlNodeList app = doc.GetElementsByTagName("APPLICATION");
                XmlNodeList customsetting = doc.GetElementsByTagName("CustomSettings");
                XmlNodeList ltexists = doc.GetElementsByTagName("LineTypes");
                XmlNodeList appsettings = doc.GetElementsByTagName("appSettings");
                // Any `CustomSettings`, `LineTypes` or `appSettings` element marks the file as a
                // different configuration type, even when `APPLICATION` is also present.
                if (customsetting.Count != 0 || ltexists.Count != 0 || appsettings.Count != 0)
                {
                    MessageBox.Show("Ni har valt felaktig inställningsfil. Välj en inställningsfil avsedd för " + GblVal.productcaption + " för att aktivera inställningar.");
                }
                else if (app.Count == 0)
                {
                    // Files without an `APPLICATION` element are rejected.
                    MessageBox.Show("Felaktig fil för " + GblVal.productcaption, GblVal.productname);
                }
                else
                {
                    // Only the first `APPLICATION` element's `VALUE` attribute is checked,
                    // case-insensitively, against the product caption.
                    XmlAttribute xatrr = app[0].Attributes["VALUE"];

                    if (xatrr == null)
                    {
                        MessageBox.Show("Felaktig fil för  " + GblVal.productcaption + " Värdet i attributet är inte giltigt.", GblVal.productname);
                    }
                    else if (!xatrr.Value.ToLower().Equals(GblVal.productcaption.ToLower()))
                    {
                        MessageBox.Show("Felaktig fil för  " + GblVal.productcaption, GblVal.productname);
                    }
                    else
                    {
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                        // Runs the full load path for the file. This replaces `data` and
                        // `savedata` and resets the page marks. Nothing is written until OK.
                        frmMain_Load(null, null, openFileDialog1.FileName);
                        FileInfo fi = new FileInfo(openFileDialog1.FileName);
                        this.Text = GblVal.productcaption + " - " + (fi.Name.Replace(".config", string.Empty));

                        
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Arrow;

                    }
                }
            }
        }

        /// <summary>
        /// Posts a command that shows the main toolbar to the host CAD application. Which call is
        /// made depends on the parent module name. Any other module name does nothing.
        /// </summary>
        private void btnCallToolBar_Click(object sender, EventArgs e)
        {
            if (GblVal.ParentModuleName.ToLower() == "acad")
            {
                DLLWraper.InvokeacedPostCommand("-TOOLBAR ELD.IxdeRoEL SHOW ");
            }
            else if (GblVal.ParentModuleName.ToLower().Equals("icad"))
            {
                DLLWraper.InvokesdsPostCommand();
            }
            else if (GblVal.ParentModuleName.ToLower().Equals("zwcad"))
            {
                DLLWraper.InvokesdsPostCommand2("-TOOLBAR ELD.IxdeRoEL SHOW ");

            }
        }

        /// <summary>
        /// Loads the ISO 13567 variant 1 property file.
        /// </summary>
        private void btnISO13567_1_Click(object sender, EventArgs e)
        {
            Loadiso13567Values(GblVal.AppPath + "\\iso13567-1.config");
        }
        /// <summary>
        /// Loads the ISO 13567 variant 2 property file.
        /// </summary>
        private void btnISO13567_2_Click(object sender, EventArgs e)
        {
            Loadiso13567Values(GblVal.AppPath + "\\iso13567-2.config");
        }
        /// <summary>
        /// Loads `cfilename` into the property store, then has a new `PropertiesBL` build its ISO
        /// property list from it. The form's controls, `data` and `savedata` are not changed here.
        /// </summary>
        private void Loadiso13567Values(string cfilename)
        {
        
            iutility.Properties.Load(cfilename);
            DataList = new PropertiesBL();
            DataList.LoadisoPropertyList();
            DataMap isodata = DataList.isodata;
        
        }

        /// <summary>
        /// Opens the Säkerhet class (button text "Säkerhet") using the same sequence as the other
        /// class buttons, and shows the `sakerhet1` panel (`setvisible(8)`).
        /// </summary>
        private void btnSakerhet_Click(object sender, EventArgs e)
        {
            el_activesystemkey = btnSakerhet.Name;

            ShowTabs();
            setvisible(8);
            SaveValues(klasstabControl.SelectedIndex);

            vvsklass = btnSakerhet.Text;
            lastklass = btnSakerhet.Text;
            klasstabControl.SelectedIndex = 0;
            manual = true;
            klasstabControl_SelectedIndexChanged(null, null);
            manual = false;
        }

        /// <summary>
        /// Opens the Brand class using the same sequence, and shows the `brand1` panel
        /// (`setvisible(9)`).
        /// </summary>
        private void btnBrand_Click(object sender, EventArgs e)
        {
            el_activesystemkey = btnBrand.Name;

            ShowTabs();
            setvisible(9);
            SaveValues(klasstabControl.SelectedIndex);

            vvsklass = btnBrand.Text;
            lastklass = btnBrand.Text;
            klasstabControl.SelectedIndex = 0;
            manual = true;
            klasstabControl_SelectedIndexChanged(null, null);
            manual = false;
        }

        /// <summary>
        /// Opens the KNX class using the same sequence, and shows the `knx1` panel
        /// (`setvisible(10)`).
        /// </summary>
        private void btnKNX_Click(object sender, EventArgs e)
        {
            el_activesystemkey = btnKNX.Name;

            ShowTabs();
            setvisible(10);
            SaveValues(klasstabControl.SelectedIndex);

            vvsklass = btnKNX.Text;
            lastklass = btnKNX.Text;
            klasstabControl.SelectedIndex = 0;
            manual = true;
            klasstabControl_SelectedIndexChanged(null, null);
            manual = false;
        }

        /// <summary>
        /// Opens the IHC class using the same sequence, and shows the `ihc1` panel
        /// (`setvisible(11)`).
        /// </summary>
        private void btnIHC_Click(object sender, EventArgs e)
        {
            el_activesystemkey = btnIHC.Name;

            ShowTabs();
            setvisible(11);
            SaveValues(klasstabControl.SelectedIndex);

            vvsklass = btnIHC.Text;
            lastklass = btnIHC.Text;
            klasstabControl.SelectedIndex = 0;
            manual = true;
            klasstabControl_SelectedIndexChanged(null, null);
            manual = false;
        }

        /// <summary>
        /// Rebuilds the About text each time the form is activated, so it replaces the text written
        /// during load. It reads the version and compile date straight from the UI executable's
        /// configuration file, not from the loaded configuration object.
        /// </summary>
        private void frmMain_Activated(object sender, EventArgs e)
        {
                RegistryKey localKey = Registry.CurrentUser;
                localKey = localKey.CreateSubKey(GblVal.HKEY_CURRENT_USER_SETTINGS);

                string registered = (string)localKey.GetValue("Registered");
                string daysleft = (string)localKey.GetValue("DaysLeft");

                BrandLicense bl = new BrandLicense();
                // Assigning `Text` clears the previous contents, so repeated activations do not
                // stack copies.
                this.richTextBox1.Text = GblVal.productcaption + " \n\nFör " + bl.GetInstalledProductName() + "." + "\n\nSkapad 2019-01-01.\n\nWelvaDex AB Copyright © 1999.";

                // The configuration file is named after the shared base file name plus
                // "UI.exe.config", in the application folder.
                string configname = GblVal.AppPath + "\\" + GblVal.bravimexfilename + "UI.exe.config";


                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                // A missing or malformed file throws out of the Activated handler.
                doc.Load(configname);

                XmlNodeList app = doc.GetElementsByTagName("add");

                // Finds the `add` entries whose `key` is "compiledate" or "version", ignoring
                // case. Every `add` element must have a `key` attribute, or the comparison throws.
                XmlNode compiledate = app.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "compiledate").FirstOrDefault();

                XmlNode version = app.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "version").FirstOrDefault();

                string compiledt = compiledate.Attributes["value"].Value;

                string version1 = version.Attributes["value"].Value;

                // The licence branches match the load path, but use the version read from this
                // file.
                if (localKey.GetValue("Registered") != null)
                {
                    if (registered.ToLower().Equals("true") && Convert.ToInt32(daysleft) >= 0)
                    {
                        var value = localKey.GetValue("SerialKey");
                        this.richTextBox1.AppendText("\n");
                        this.richTextBox1.AppendText("\n");
                        this.richTextBox1.AppendText(GblVal.productcaption + " är registrerad");
                        this.richTextBox1.AppendText("\n\nLicens Type\t: Kommersiell licens");
                        this.richTextBox1.AppendText("\n\nVersion\t\t: " + version1);
                        this.richTextBox1.AppendText("\tDatum : " + compiledt);
                        string configname2 = GblVal.AppPath + "\\" + GblVal.bravimexfilename + ".sys";
                        IxdeRoRegistry BraviMexReg = GblVal.DeserialiseObject<IxdeRoRegistry>(configname2);
                        string regdatechiper = GblVal.IxdeRoReg.RegisteredDate;
                        DateTime regdate = DateTime.ParseExact(GblVal.Dycrypt(regdatechiper), "dd-MM-yyyy", CultureInfo.InvariantCulture);
                        this.richTextBox1.AppendText("\n\nReg. Datum\t: " + regdate.ToString("yyyy-MM-dd"));
                        // Same expiry rule as in the load path: today plus the remaining days
                        // minus 30.
                        this.richTextBox1.AppendText("\n\nExp. Datum\t: " + DateTime.Now.AddDays(Convert.ToInt32(daysleft) - 30).ToString("yyyy-MM-dd"));

                        if (Convert.ToInt32(daysleft) >= 30)
                        {
                            this.richTextBox1.AppendText("\n\nDagar kvar\t: " + (Convert.ToInt32(daysleft) - 30).ToString() + " + 30 dagar för licensförlängning");
                        }
                        else
                        {
                            this.richTextBox1.AppendText("\n\nDagar kvar\t: " + daysleft + " dagar för licensförlängning");
                        }
                        this.richTextBox1.AppendText("\n\nLicens nummer\t: " + value);
                        var dd = localKey.GetValue("LastDatesyncwithDatabase");
                        if (dd != null)
                        {
                            this.richTextBox1.AppendText("\n\nSync. Datum\t: " + dd);
                        }

                    }
                    else
                    {
                        this.richTextBox1.AppendText("\n");
                        this.richTextBox1.AppendText("\n");
                        this.richTextBox1.AppendText(GblVal.productcaption + " körs nu i utvärderingsläge. " + daysleft + " dagar kvar till innan programmet måste aktiveras.");
                        this.richTextBox1.AppendText("\nFlytt av licens mellan olika arbetsstationer kan endast genomföras med registrerad licens.");
                        this.richTextBox1.AppendText("\nTips! Vill ni testa programmet på en annan dator är det bara att installera programmet och köra i 30 dagar i utvärderingsläge. Mvh IxdeRo.example");
                        this.richTextBox1.AppendText("\n\nVersion\t: " + version1);
                        this.richTextBox1.AppendText("\tDatum : " + compiledt);
                    }

                }
                else
                {

                    this.richTextBox1.AppendText("\n");
                    this.richTextBox1.AppendText("\n");
                    this.richTextBox1.AppendText(GblVal.productcaption + " körs nu i utvärderingsläge. " + daysleft + " dagar kvar till innan programmet måste aktiveras.");
                    this.richTextBox1.AppendText("\nFlytt av licens mellan olika arbetsstationer kan endast genomföras med registrerad licens.");
                    this.richTextBox1.AppendText("\nTips! Vill ni testa programmet på en annan dator är det bara att installera programmet och köra i 30 dagar i utvärderingsläge. Mvh IxdeRo.example");
                    this.richTextBox1.AppendText("\n\nVersion\t: " + version1);
                    this.richTextBox1.AppendText("\tDatum : " + compiledt);
                }

                //System Information
                richTextBox1.AppendText("\n");
                // System information block, identical to the one in the load path.
                richTextBox1.AppendText("\n");
                richTextBox1.AppendText("\nMinimum System Requirements");
                richTextBox1.AppendText("\n");
                richTextBox1.AppendText("\n\t\t\t\t\t\tRecommended\t\tAvailable");
                richTextBox1.AppendText("\n");
                richTextBox1.AppendText("\nMinimum system memory(RAM) \t\t:\t 4 GB \t\t:\t" + getAvailableRAM());
                richTextBox1.AppendText("\n");
                richTextBox1.AppendText("\nMinimum free storage space \t\t\t:\t 75 GB \t\t:\t" + getAvailableHDSpace());
                richTextBox1.AppendText("\n");
                richTextBox1.AppendText("\nMinsta rekommenderade skärminställning\t:\t 1366 x 768 \t:\t" + GetScreenResolution());
                richTextBox1.AppendText("\n");
                richTextBox1.AppendText("\nSkalfaktorn för texten och andra inställningar\t:\t 100% \t\t:\t" + GetScalingFactor() * 100d + "%");

        }



        #endregion

        /// <summary>
        /// Designer-wired Enter handler for the class button group. It has no body.
        /// </summary>
        private void groupBox3_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Designer-wired Load handler for `systemSettings4`. It has no body.
        /// </summary>
        private void systemSettings4_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Going back to the settings tab (index 0) always switches to the Text view. The class and
        /// sub-tab that were open are not kept.
        /// </summary>
        private void tabvvsdirekt_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabvvsdirekt.SelectedIndex == 0)
            {
                btnText_Click(sender, e);
            
            }
        }

        /// <summary>
        /// Opens the Text settings. It hides the numbered tabs, labels page 0 "Grundinst. / Text",
        /// shows the Text panel and its note, then switches using the same save-then-switch order
        /// as the class buttons.
        /// </summary>
        private void btnText_Click(object sender, EventArgs e)
        {

            el_activesystemkey = btnText.Name;

            // Hiding first means page 0 is selected while `SaveValues` runs, so nothing is saved
            // here.
            HideTabs("Grundinst. / Text");
            setvisible(12);
            SaveValues(klasstabControl.SelectedIndex);

            // No class keyword matches "Grundinst. / Text", so `GetKeyFromklass` returns an empty
            // key while this view is open.
            vvsklass = btnText.Text;
            lastklass = btnText.Text;
            klasstabControl.SelectedIndex = 0;
            manual = true;
            klasstabControl_SelectedIndexChanged(null, null);
            manual = false;

        }

        /// <summary>
        /// Designer-wired Load handler for `lData1`. It has no body.
        /// </summary>
        private void lData1_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Designer-wired Load handler for `brand1`. It has no body.
        /// </summary>
        private void brand1_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens the PUS class (button text "PUS / Åskledare"). It restores the numbered tabs and
        /// shows the `pus1` panel (`setvisible(13)`), using the same save-then-switch order. The
        /// "pus" keyword in the label maps it to key "Spänningsutj 660".
        /// </summary>
        private void BtnPUS_Click(object sender, EventArgs e)
        {

            el_activesystemkey = btnPUS.Name;

            // Numbered tabs are restored before the save, so the page being left can still be
            // found.
            ShowTabs();
            setvisible(13);
            SaveValues(klasstabControl.SelectedIndex);

            vvsklass = btnPUS.Text;
            lastklass = btnPUS.Text;
            klasstabControl.SelectedIndex = 0;
            manual = true;
            klasstabControl_SelectedIndexChanged(null, null);
            manual = false;
        
        }


    }



}
