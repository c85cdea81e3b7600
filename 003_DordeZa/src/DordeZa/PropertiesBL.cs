/*
 * Builds data and savedata from the settings file last given to iutility.Properties.Load, through
 * GetEnvBL, which does the reading.
 */
using System.Collections;
using iutility;

namespace DordeZa
{
    public class PropertiesBL
    {
        public DataMap data;
        public Hashtable savedata;
        public DataMap isodata;

        public void LoadPropertyList()
        {
            GetEnvBL reader = new GetEnvBL();
            reader.configfilename = iutility.Properties.FileName;
            reader.GetEnvValues();
            data = reader.data;
            savedata = reader.savedata;
        }

        /// <summary>Reads an ISO 13567 settings file (same format) into isodata.</summary>
        public void LoadisoPropertyList()
        {
            LoadPropertyList();
            isodata = data;
        }
    }
}
