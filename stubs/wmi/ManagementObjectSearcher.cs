// Stand-in for System.Management.SelectQuery, ManagementObjectSearcher and
// ManagementObjectCollection (WMI queries of the .NET Framework, "not implemented" under Mono).
// The WQL understood is what the callers send:
//   SELECT <properties> FROM <class> [WHERE <property> = '<value>' [AND ...]]
// with \\ and \' escapes in the values. Every property of a match is returned, whatever the
// SELECT list; values compare without regard to case, as WMI does.
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class SelectQuery
    {
        public SelectQuery(string className, string condition)
        {
            QueryString = "select * from " + className + (string.IsNullOrEmpty(condition) ? "" : " where " + condition);
        }

        public string QueryString { get; private set; }
    }

    public class ManagementObjectSearcher
    {
        readonly string queryString;

        public ManagementObjectSearcher(string queryString)
        {
            this.queryString = queryString;
        }

        public ManagementObjectSearcher(SelectQuery query)
            : this(query.QueryString)
        {
        }

        /// <summary>Runs the query against the store as it is now.</summary>
        public ManagementObjectCollection Get()
        {
            Match m = Regex.Match(queryString, @"^\s*select\s+.+?\s+from\s+(\w+)(?:\s+where\s+(.*?))?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (!m.Success)
            {
                throw new ArgumentException("WMI stand-in: query not understood: " + queryString);
            }
            var conditions = new List<KeyValuePair<string, string>>();
            string where = m.Groups[2].Value;
            int at = 0;
            while (at < where.Length)
            {
                // The first condition stands alone; each further one follows an AND.
                Match c = new Regex(@"\G\s*" + (conditions.Count > 0 ? @"and\s+" : "") + @"(\w+)\s*=\s*'((?:[^'\\]|\\.)*)'\s*", RegexOptions.IgnoreCase).Match(where, at);
                if (!c.Success)
                {
                    throw new ArgumentException("WMI stand-in: condition not understood: " + where.Substring(at));
                }
                conditions.Add(new KeyValuePair<string, string>(c.Groups[1].Value, WmiStore.Unescape(c.Groups[2].Value)));
                at += c.Length;
            }
            var found = new List<ManagementBaseObject>();
            foreach (ManagementObject o in WmiStore.Instances(m.Groups[1].Value))
            {
                if (conditions.TrueForAll(p => string.Equals(Convert.ToString(o[p.Key]), p.Value, StringComparison.OrdinalIgnoreCase)))
                {
                    found.Add(o);
                }
            }
            return new ManagementObjectCollection(found);
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        readonly List<ManagementBaseObject> items;

        internal ManagementObjectCollection(List<ManagementBaseObject> items)
        {
            this.items = items;
        }

        public int Count
        {
            get { return items.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }
}
