/*
 * Shared state of the settings dialog and the entry points in VVSUIClass: names of the product and
 * its files, the values RunUI reads from the assembly's appSettings, the view the dialog opens on,
 * and the maps frmMain and its panels share. The licence members are in GblVal.Licence.cs.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Windows.Forms;
using iutility;

namespace DordeZa
{
    public static partial class GblVal
    {
        public const string productcaption = "IxdeRo EL LT";
        public const string productname = "IxdeRo EL LT";
        public const string brandcatpion = "IxdeRo EL LT";
        /// <summary>Base name of the installed files (.in, .sys, LT.config, UI.exe.config).</summary>
        public const string eldirektfilename = "IxdeRoEL";
        public const string bravimexfilename = eldirektfilename;
        public const string brandfilename = eldirektfilename;
        public const string HKEY_CURRENT_USER_SETTINGS = @"Software\IxdeRoELLT\Settings\4.24.03";

        /// <summary>One store with iutility.GblVal.AppPath, which VVSUIClass sets from configPath.</summary>
        public static string AppPath
        {
            get { return iutility.GblVal.AppPath; }
            set { iutility.GblVal.AppPath = value; }
        }
        public static string ParentModuleName;
        public static string acadexe;
        public static string SlowSpeedCutOff;
        public static Configuration LocalConfiguration;

        public static int MainTabIndex;
        public static string brand;
        public static string klass;
        /// <summary>Class key ("Kraft 620") of the slot page being loaded / saved; DataConverter reads them.</summary>
        public static string cklass;
        public static string pklass;
        public static bool Manual;
        public static bool SliderCompleted;
        public static Thread sliderThread;
        public static DataMap AplusText;
        /// <summary>Settings key to the control that shows it, filled by DataConverter.</summary>
        public static ControlMap ControlsCollection = new ControlMap();

        public class ControlMap : Dictionary<string, Control>
        {
            public new Control this[string key]
            {
                get { Control c; return TryGetValue(key, out c) ? c : null; }
                set { base[key] = value; }
            }
        }

        public enum ELOMBYT_GUISetting { Trade2D, Stege2D, Ränna2D, FBK2D, FBKT2D, SYSLTREI60C, listcomponent, chkLine1, chkLine2, chkLine3, TEXTMARKERING, EPROFILE, ELEDNINGTYP, EKOPPLA }
        public enum ELOMBYT_GUISubTabControlName { elText1, kanalisation1, sakerhet1, lData1, tele1, nodbelysning1, motordrift1, elvarmee1, brand1, pus1, belysning1, kraft1, knx1, ihc1 }
        public enum ELOMBYT_GUIMainTabControlName { tabvvsdirekt }
        public enum TAGENUM { Layer, Name, linetype }
    }
}
