/*
 * STAND-IN for the CAD host's API. In the product, iutility.DLLWraper calls into the CAD program
 * that loads the add-in (its environment variables, command line and drawing lists). No CAD program
 * runs here, so this class answers with plain fixed lists and an environment kept in memory, and
 * records the commands it is given. It is compiled into DordeZa by 003_DordeZa/DordeZa.csproj.
 */
using System.Collections.Generic;
using System.Text;

namespace iutility
{
    public static class DLLWraper
    {
        /// <summary>The host's environment variables (acedGetEnv), in memory.</summary>
        public static readonly Dictionary<string, string> Env = new Dictionary<string, string>();
        /// <summary>Commands posted to the host's command line.</summary>
        public static readonly List<string> PostedCommands = new List<string>();

        /// <summary>Text heights the host offers: display text to height.</summary>
        public static DataMap GetTexHeightList()
        {
            DataMap heights = new DataMap();
            foreach (string h in new[] { "1,8", "2,5", "3,0", "3,5", "5,0", "7,0", "10,0" })
            {
                heights["Texthöjd " + h + " mm"] = h.Replace(',', '.');
            }
            return heights;
        }

        /// <summary>Line widths the host offers.</summary>
        public static object[] getLTWList()
        {
            return new object[] { "0.00", "0.05", "0.15", "0.20", "0.25", "10", "20", "30", "40", "50", "60", "70" };
        }

        public static void InvokeacedGetEnv(string name, StringBuilder value)
        {
            string v;
            if (Env.TryGetValue(name, out v)) value.Append(v);
        }

        public static void InvokeacedPostCommand(string command)
        {
            PostedCommands.Add(command);
        }

        public static void InvokesdsPostCommand()
        {
            PostedCommands.Add("-TOOLBAR ELD.IxdeRoEL SHOW ");
        }

        public static void InvokesdsPostCommand2(string command)
        {
            PostedCommands.Add(command);
        }
    }
}
