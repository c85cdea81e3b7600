/*
 * String-keyed settings map of the iutility library: a missing key reads as null, Keys is a copy
 * (so a loop over it may write the map), and Append copies another map's entries over this one.
 */
using System.Collections.Generic;
using System.Linq;

namespace iutility
{
    public class DataMap
    {
        private readonly Dictionary<string, object> map = new Dictionary<string, object>();

        public object this[string key]
        {
            get { object v; return map.TryGetValue(key, out v) ? v : null; }
            set { map[key] = value; }
        }

        public string[] Keys
        {
            get { return map.Keys.ToArray(); }
        }

        public void Append(DataMap other)
        {
            foreach (string key in other.Keys)
            {
                map[key] = other[key];
            }
        }
    }
}
