/*
 * Writes settings files in the form GetEnvBL and Import read: <configuration> with
 * <APPLICATION VALUE="productcaption"/> and one <SETENV ENV= VALUE=/> per key. Keys kept in memory
 * as SysLTR<n> are written in the file's form SysLT<n>R.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using iutility;

namespace DordeZa
{
    public static class SaveBL
    {
        /// <summary>Writes a new file holding the entries of dm.</summary>
        public static void SaveProperties(string file, DataMap dm)
        {
            Write(file, dm, true);
        }

        /// <summary>Sets the entries of dm in an existing file, adding the keys it lacks.</summary>
        public static void AppendProperties(string file, DataMap dm)
        {
            Write(file, dm, false);
        }

        /// <summary>The ENV name of a key: SysLTR6203 is SysLT6203R, other keys are their own.</summary>
        internal static string EnvName(string key)
        {
            return key.StartsWith("SysLTR") ? "SysLT" + key.Substring(6) + "R" : key;
        }

        internal static void Write(string file, DataMap dm, bool create)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            if (create || !File.Exists(file))
                doc.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><APPLICATION VALUE=\"" + GblVal.productcaption + "\" /></configuration>");
            else
                doc.Load(file);
            XmlNode root = doc.GetElementsByTagName("configuration")[0];
            foreach (string key in dm.Keys)
            {
                string env = EnvName(key);
                XmlElement node = root.ChildNodes.OfType<XmlElement>().FirstOrDefault(n => n.GetAttribute("ENV") == env);
                if (node == null)
                {
                    node = doc.CreateElement("SETENV");
                    node.SetAttribute("ENV", env);
                    root.AppendChild(node);
                }
                node.SetAttribute("VALUE", Convert.ToString(dm[key]));
            }
            doc.Save(file);
        }
    }
}
