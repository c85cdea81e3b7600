/*
 * Applies settings: each entry goes to the CAD host's environment (under its ENV name) and into the current settings
 * file AppPath\cproperties.config, which the dialog reads at its next start.
 */
using System;
using iutility;

namespace DordeZa
{
    public class SetEnvBL
    {
        public void SetEnv(DataMap dm)
        {
            foreach (string key in dm.Keys)
            {
                GblVal.acadLT_setenv(SaveBL.EnvName(key), Convert.ToString(dm[key]));
            }
            SaveBL.Write(GblVal.AppPath + "\\cproperties.config", dm, false);
        }
    }
}
