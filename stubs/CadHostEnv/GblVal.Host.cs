/*
 * STAND-IN for the CAD host's side of DordeZa.GblVal. In the product these members talk to the CAD
 * program that loads the add-on (its environment variables and its registry key). No CAD program
 * runs here: acadLT_setenv writes into the host environment kept in memory by the iutility.DLLWraper
 * stand-in (where InvokeacedGetEnv reads), and GetRegisterKey has no host to ask.
 * Compiled into DordeZa by 003_DordeZa/DordeZa.csproj.
 */
namespace DordeZa
{
    public static partial class GblVal
    {
        public static void acadLT_setenv(string name, string value)
        {
            iutility.DLLWraper.Env[name] = value;
        }

        public static string GetRegisterKey()
        {
            return string.Empty;
        }
    }
}
