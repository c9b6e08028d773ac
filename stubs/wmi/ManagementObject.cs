// Stand-in for System.Management.ManagementObject, ManagementClass, ObjectGetOptions and
// InvokeMethodOptions (WMI objects and classes of the .NET Framework, "not implemented" under
// Mono). Get reads the object that a path such as Win32_SID.SID='S-1-...' names from WmiStore,
// Put writes the object back there, and InvokeMethod runs the class's method in WmiStore.
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ObjectGetOptions
    {
    }

    public class InvokeMethodOptions
    {
    }

    public class ManagementObject : ManagementBaseObject, IDisposable
    {
        // Relative WMI path of the object, such as Win32_Share.Name='NC'; null for an instance
        // that was made in memory or read by a query.
        readonly string path;
        // The store file that Put writes to; null for an object that is not kept.
        internal string StoreFile;

        public ManagementObject(string path)
            : this(null, path, null)
        {
        }

        public ManagementObject(string scopeString, string pathString, ObjectGetOptions options)
            : base(pathString.Split('.')[0])
        {
            path = pathString;
        }

        internal ManagementObject(string className, string storeFile)
            : base(className)
        {
            StoreFile = storeFile;
        }

        /// <summary>Reads the properties of the object that the path names.</summary>
        public void Get()
        {
            Match m = Regex.Match(path, @"^(\w+)\.(\w+)\s*=\s*'((?:[^'\\]|\\.)*)'$");
            if (!m.Success)
            {
                throw new ArgumentException("WMI stand-in: path not understood: " + path);
            }
            ManagementObject found = WmiStore.Find(m.Groups[1].Value, m.Groups[2].Value, WmiStore.Unescape(m.Groups[3].Value));
            if (found == null)
            {
                throw new InvalidOperationException("Not found: " + path);
            }
            ClassName = found.ClassName;
            StoreFile = found.StoreFile;
            Values.Clear();
            foreach (var pair in found.Values)
            {
                Values[pair.Key] = pair.Value;
            }
        }

        /// <summary>Writes the object back to the store.</summary>
        public void Put()
        {
            WmiStore.Save(this);
        }

        public ManagementBaseObject GetMethodParameters(string methodName)
        {
            return new ManagementBaseObject("__PARAMETERS");
        }

        public ManagementBaseObject InvokeMethod(string methodName, ManagementBaseObject inParameters, InvokeMethodOptions options)
        {
            return WmiStore.Invoke(this, methodName, inParameters);
        }

        public void Dispose()
        {
        }
    }

    public class ManagementClass : ManagementObject
    {
        public ManagementClass(string path)
            : base(path, null)
        {
        }

        /// <summary>A new, empty instance of the class, kept nowhere until it is passed on.</summary>
        public ManagementObject CreateInstance()
        {
            return new ManagementObject(ClassName, null);
        }
    }
}
