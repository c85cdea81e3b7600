/*
 * Applies environment settings from cproperties.config in the application folder and does nothing
 * when that file is absent. PropertiesBL supplies a main DataMap and a table of further DataMaps;
 * SetEnvBL applies the main map first, then each table entry.
 */
using System.IO;
using System.Collections;

namespace DordeZa
{
    using DordeZa;
    using iutility;

    public class SetDefaultSettingsBL
    {
        public static void SetEnviroments()
        {
              if (!File.Exists(GblVal.AppPath + "\\cproperties.config")) return;

                iutility.Properties.Load(GblVal.AppPath + "\\cproperties.config");


                PropertiesBL pp = new PropertiesBL();
                pp.LoadPropertyList();
                DataMap dm = pp.data;
                Hashtable savedata = pp.savedata;
                SetEnvBL seb = new SetEnvBL();
                seb.SetEnv(dm);
                foreach (DictionaryEntry de in savedata)
                {
                    DataMap dmp = (DataMap)de.Value;
                    seb.SetEnv(dmp);
               }
        }
    }
}
