// Stand-in for the WMI service of Windows (the CIMV2 provider behind System.Management), which
// Mono lacks. It keeps what it is asked about in a folder, so that one run sees what the last did:
//   $WMI_STANDIN_DIR (when unset: ~/.local/share/wmi-standin)
//     Win32_Share/<name>.xml                        shares made by Win32_Share.Create
//     Win32_LogicalShareSecuritySetting/<name>.xml  their security settings; the share's security
//                                                   descriptor is kept in it as Descriptor
//     Win32_UserAccount/<name>.xml                  accounts changed by Put
// The local accounts (Win32_UserAccount, and Win32_Account above it) are the machine's users in
// /etc/passwd, Domain = the machine name, SID = S-1-5-21-0-0-0-<uid>, PasswordExpires = true,
// each replaced by its stored copy once Put has written one. Win32_SID objects are made from them.
// Methods: Win32_Share.Create and Win32_LogicalShareSecuritySetting.GetSecurityDescriptor /
// SetSecurityDescriptor, with the return codes of WMI. Nothing else is kept.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace System.Management
{
    internal static class WmiStore
    {
        const string Share = "Win32_Share";
        const string ShareSecurity = "Win32_LogicalShareSecuritySetting";
        const string UserAccount = "Win32_UserAccount";

        static string Folder
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("WMI_STANDIN_DIR");
                return string.IsNullOrEmpty(dir) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "wmi-standin") : dir;
            }
        }

        internal static string Unescape(string value)
        {
            return Regex.Replace(value, @"\\(.)", "$1");
        }

        /// <summary>The objects of a class as the store holds them now.</summary>
        internal static IEnumerable<ManagementObject> Instances(string className)
        {
            if (className.Equals(Share, StringComparison.OrdinalIgnoreCase) || className.Equals(ShareSecurity, StringComparison.OrdinalIgnoreCase))
            {
                return Kept(className.Equals(Share, StringComparison.OrdinalIgnoreCase) ? Share : ShareSecurity).Values;
            }
            if (className.Equals(UserAccount, StringComparison.OrdinalIgnoreCase) || className.Equals("Win32_Account", StringComparison.OrdinalIgnoreCase))
            {
                return Accounts();
            }
            if (className.Equals("Win32_SID", StringComparison.OrdinalIgnoreCase))
            {
                return Accounts().Select(Sid);
            }
            // Any other class gives no objects here, even one that Windows has, such as
            // Win32_Process, where WMI would list its instances.
            return new ManagementObject[0];
        }

        internal static ManagementObject Find(string className, string property, string value)
        {
            return Instances(className).FirstOrDefault(o => string.Equals(Convert.ToString(o[property]), value, StringComparison.OrdinalIgnoreCase));
        }

        internal static void Save(ManagementObject o)
        {
            if (o.StoreFile == null)
            {
                throw new NotSupportedException("WMI stand-in: " + o.ClassName + " objects are not kept");
            }
            Directory.CreateDirectory(Path.GetDirectoryName(o.StoreFile));
            ToXml(o).Save(o.StoreFile);
        }

        internal static ManagementBaseObject Invoke(ManagementObject target, string methodName, ManagementBaseObject inParameters)
        {
            var result = new ManagementBaseObject("__PARAMETERS");
            if (target.ClassName.Equals(Share, StringComparison.OrdinalIgnoreCase) && methodName.Equals("Create", StringComparison.OrdinalIgnoreCase))
            {
                result["ReturnValue"] = CreateShare(inParameters);
            }
            else if (target.ClassName.Equals(ShareSecurity, StringComparison.OrdinalIgnoreCase) && methodName.Equals("GetSecurityDescriptor", StringComparison.OrdinalIgnoreCase))
            {
                // Read from the store, not from the caller's copy of the setting.
                ManagementObject current = File.Exists(target.StoreFile) ? Load(target.StoreFile) : null;
                result["Descriptor"] = current == null ? null : current["Descriptor"];
                result["ReturnValue"] = current == null ? 8u : 0u;
            }
            else if (target.ClassName.Equals(ShareSecurity, StringComparison.OrdinalIgnoreCase) && methodName.Equals("SetSecurityDescriptor", StringComparison.OrdinalIgnoreCase))
            {
                ManagementObject current = File.Exists(target.StoreFile) ? Load(target.StoreFile) : null;
                ManagementBaseObject descriptor = inParameters == null ? null : inParameters["Descriptor"] as ManagementBaseObject;
                if (current == null)
                {
                    result["ReturnValue"] = 8u;
                }
                else if (descriptor == null)
                {
                    result["ReturnValue"] = 21u;
                }
                else
                {
                    current["Descriptor"] = descriptor;
                    Save(current);
                    result["ReturnValue"] = 0u;
                }
            }
            else
            {
                // Windows methods such as Win32_Share's Delete do not run here; every class and
                // method pair not handled above throws instead.
                throw new NotSupportedException("WMI stand-in: " + target.ClassName + "." + methodName + " is not kept");
            }
            return result;
        }

        /// <summary>Win32_Share.Create: 0 done, 21 no name, 22 name already shared, 24 no such folder.</summary>
        static uint CreateShare(ManagementBaseObject p)
        {
            string name = p["Name"] as string;
            string path = p["Path"] as string;
            if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(path))
            {
                return 21;
            }
            if (Find(Share, "Name", name) != null)
            {
                return 22;
            }
            if (!Directory.Exists(path))
            {
                return 24;
            }
            // Windows would make a network share at this point; this stub only writes the share's
            // file and its security file.
            var share = new ManagementObject(Share, StoreFile(Share, name));
            share["Name"] = name;
            share["Path"] = path;
            share["Description"] = p["Description"];
            share["Caption"] = p["Description"];
            share["Type"] = Convert.ToUInt32(p["Type"]);
            share["AllowMaximum"] = p["MaximumAllowed"] == null;
            share["MaximumAllowed"] = p["MaximumAllowed"] == null ? null : (object)Convert.ToUInt32(p["MaximumAllowed"]);
            Save(share);
            var security = new ManagementObject(ShareSecurity, StoreFile(ShareSecurity, name));
            security["Name"] = name;
            security["Caption"] = "Security settings of " + name;
            // With no Access given, Windows gives Everyone read access to a new share.
            security["Descriptor"] = p["Access"] as ManagementBaseObject ?? EveryoneReads();
            Save(security);
            return 0;
        }

        static ManagementBaseObject EveryoneReads()
        {
            var trustee = new ManagementBaseObject("Win32_Trustee");
            trustee["Name"] = "Everyone";
            trustee["SIDString"] = "S-1-1-0";
            trustee["SID"] = SidBytes("S-1-1-0");
            trustee["SidLength"] = 12u;
            var ace = new ManagementBaseObject("Win32_ACE");
            ace["AccessMask"] = 0x1200a9u;
            ace["AceFlags"] = 0u;
            ace["AceType"] = 0u;
            ace["Trustee"] = trustee;
            var descriptor = new ManagementBaseObject("Win32_SecurityDescriptor");
            descriptor["ControlFlags"] = 0x8004u;
            descriptor["DACL"] = new ManagementBaseObject[] { ace };
            return descriptor;
        }

        static Dictionary<string, ManagementObject> Kept(string className)
        {
            var kept = new Dictionary<string, ManagementObject>(StringComparer.OrdinalIgnoreCase);
            string dir = Path.Combine(Folder, className);
            if (Directory.Exists(dir))
            {
                foreach (string file in Directory.GetFiles(dir, "*.xml").OrderBy(f => f, StringComparer.Ordinal))
                {
                    ManagementObject o = Load(file);
                    kept[Convert.ToString(o["Name"])] = o;
                }
            }
            return kept;
        }

        static IEnumerable<ManagementObject> Accounts()
        {
            Dictionary<string, ManagementObject> kept = Kept(UserAccount);
            var accounts = new List<ManagementObject>();
            foreach (string line in File.ReadAllLines("/etc/passwd"))
            {
                string[] f = line.Split(':');
                if (f.Length < 3)
                {
                    continue;
                }
                ManagementObject account;
                if (!kept.TryGetValue(f[0], out account))
                {
                    account = new ManagementObject(UserAccount, StoreFile(UserAccount, f[0]));
                    account["Name"] = f[0];
                    account["Domain"] = Environment.MachineName;
                    account["Caption"] = Environment.MachineName + "\\" + f[0];
                    // Windows builds a local account's SID from the machine's own three
                    // sub-authorities and a relative ID; here every machine uses 0-0-0 and the
                    // Unix uid stands in for the relative ID, so uid 1000 gives
                    // S-1-5-21-0-0-0-1000.
                    account["SID"] = "S-1-5-21-0-0-0-" + f[2];
                    account["LocalAccount"] = true;
                    account["PasswordExpires"] = true;
                }
                accounts.Add(account);
            }
            return accounts;
        }

        static ManagementObject Sid(ManagementObject account)
        {
            var sid = new ManagementObject("Win32_SID", null);
            string s = (string)account["SID"];
            byte[] bytes = SidBytes(s);
            sid["SID"] = s;
            sid["BinaryRepresentation"] = bytes;
            sid["SidLength"] = (uint)bytes.Length;
            sid["AccountName"] = account["Name"];
            sid["ReferencedDomainName"] = account["Domain"];
            return sid;
        }

        static byte[] SidBytes(string sid)
        {
            var id = new SecurityIdentifier(sid);
            var bytes = new byte[id.BinaryLength];
            id.GetBinaryForm(bytes, 0);
            return bytes;
        }

        static string StoreFile(string className, string name)
        {
            return Path.Combine(Folder, className, Uri.EscapeDataString(name) + ".xml");
        }

        // One object a file: <object class="..."><property name="..." type="...">value</property>...
        // An embedded object is a nested <object>, an array holds one <item> an element.
        static XElement ToXml(ManagementBaseObject o)
        {
            var e = new XElement("object", new XAttribute("class", o.ClassName));
            foreach (var pair in o.Values)
            {
                e.Add(ValueToXml(new XElement("property", new XAttribute("name", pair.Key)), pair.Value));
            }
            return e;
        }

        static XElement ValueToXml(XElement e, object value)
        {
            if (value is ManagementBaseObject)
            {
                e.Add(new XAttribute("type", "object"), ToXml((ManagementBaseObject)value));
            }
            else if (value is ManagementBaseObject[])
            {
                e.Add(new XAttribute("type", "object[]"));
                foreach (ManagementBaseObject item in (ManagementBaseObject[])value)
                {
                    e.Add(ValueToXml(new XElement("item"), item));
                }
            }
            else if (value is byte[])
            {
                e.Add(new XAttribute("type", "byte[]"), Convert.ToBase64String((byte[])value));
            }
            else if (value != null)
            {
                e.Add(new XAttribute("type", value.GetType().FullName), Convert.ToString(value, CultureInfo.InvariantCulture));
            }
            return e;
        }

        static ManagementObject Load(string file)
        {
            var o = (ManagementObject)FromXml(XElement.Load(file), file);
            return o;
        }

        static ManagementBaseObject FromXml(XElement e, string file)
        {
            string className = (string)e.Attribute("class");
            ManagementBaseObject o = file == null ? new ManagementBaseObject(className) : new ManagementObject(className, file);
            foreach (XElement p in e.Elements("property"))
            {
                o[(string)p.Attribute("name")] = ValueFromXml(p);
            }
            return o;
        }

        static object ValueFromXml(XElement e)
        {
            string type = (string)e.Attribute("type");
            switch (type)
            {
                case null:
                    return null;
                case "object":
                    return FromXml(e.Element("object"), null);
                case "object[]":
                    return e.Elements("item").Select(i => (ManagementBaseObject)ValueFromXml(i)).ToArray();
                case "byte[]":
                    return Convert.FromBase64String(e.Value);
                default:
                    return Convert.ChangeType(e.Value, Type.GetType(type), CultureInfo.InvariantCulture);
            }
        }
    }
}
