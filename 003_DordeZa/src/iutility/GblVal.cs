/*
 * Values of the iutility library that VVSUIClass sets from the assembly's appSettings. DordeZa.GblVal.AppPath
 * reads and writes the same AppPath.
 */
namespace iutility
{
    public static class GblVal
    {
        public static string AppPath;
        public static string acadexe;
        public static string ParentModuleName;
    }
}
