// The Windows host that the System.Management stand-in answers for, read from the XML file named by the environment
// variable WMI_HOST_FILE (else wmi-host.xml beside the program):
//   <host name="WIN-HOST">
//     <namespace name="root\CIMV2">
//       <instance class="Win32_LogicalDisk">
//         <property name="DeviceID" type="String" key="true">C:</property>     type: a CimType name; no content: null
//         <property name="Names" type="String" array="true"><value>a</value><value>b</value></property>
//         <property name="Summary" type="Object"><instance class="...">...</instance></property>
//         <method name="GetOwner"><property name="ReturnValue" type="UInt32">0</property></method>  out parameters
//       </instance>
//     </namespace>
//   </host>
// An association is an instance whose Reference properties hold the paths of the instances it joins.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml.Linq;

namespace System.Management
{
    internal static class StandInHost
    {
        internal const string FileVariable = "WMI_HOST_FILE";
        internal const string DefaultFileName = "wmi-host.xml";
        private const int RpcServerUnavailable = unchecked((int)0x800706BA);

        internal static XElement Connect(ManagementPath path)
        {
            // Any server not matched by IsLocal fails with the RPC unavailable error. This
            // includes a name that reaches this machine another way, such as its fully qualified
            // name or another of its addresses, where WMI would connect.
            if (!IsLocal(path.Server))
            {
                throw new COMException("The RPC server is unavailable. (Exception from HRESULT: 0x800706BA)", RpcServerUnavailable);
            }
            string file = HostFile();
            if (!File.Exists(file))
            {
                throw new COMException("The RPC server is unavailable: there is no WMI host file " + file, RpcServerUnavailable);
            }
            string name = (path.NamespacePath ?? string.Empty).Trim('\\');
            if (name.Length == 0)
            {
                name = ManagementPath.DefaultPath.NamespacePath;
            }
            XElement ns = XDocument.Load(file).Root.Elements("namespace")
                .FirstOrDefault(n => string.Equals((string)n.Attribute("name"), name, StringComparison.OrdinalIgnoreCase));
            if (ns == null)
            {
                throw new ManagementException(ManagementStatus.InvalidNamespace, "Invalid namespace ");
            }
            return ns;
        }

        private static string HostFile()
        {
            string file = Environment.GetEnvironmentVariable(FileVariable);
            return string.IsNullOrEmpty(file) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DefaultFileName) : file;
        }

        /// <summary>
        /// Counts the changes written to the host file, so that connected scopes read it again.
        /// </summary>
        internal static int Version { get; private set; }

        /// <summary>
        /// Writes the host file of the namespace back, with the changes made to it; a new file takes the old one's place,
        /// so that a reader on another thread never finds it half written.
        /// </summary>
        internal static void Save(XElement ns)
        {
            string file = HostFile();
            ns.Document.Save(file + ".new");
            File.Replace(file + ".new", file, null);
            Version++;
        }

        private static bool IsLocal(string server)
        {
            return string.IsNullOrEmpty(server) || server == "."
                || string.Equals(server, "localhost", StringComparison.OrdinalIgnoreCase)
                || server == "127.0.0.1"
                || string.Equals(server, Environment.MachineName, StringComparison.OrdinalIgnoreCase);
        }

        internal static bool IsClass(XElement instance, string className)
        {
            return string.Equals((string)instance.Attribute("class"), className.Trim(), StringComparison.OrdinalIgnoreCase);
        }

        internal static IEnumerable<XElement> Instances(XElement ns, string className)
        {
            return ns.Elements("instance").Where(i => IsClass(i, className));
        }

        internal static XElement Find(XElement ns, string objectPath)
        {
            return ns.Elements("instance").FirstOrDefault(i => Matches(i, objectPath));
        }

        internal static ManagementObject ToObject(ManagementScope scope, XElement instance)
        {
            ManagementPath path = new ManagementPath
            {
                Server = (string)scope.Namespace.Parent.Attribute("name") ?? Environment.MachineName,
                NamespacePath = (string)scope.Namespace.Attribute("name"),
                RelativePath = RelativePathOf(instance)
            };
            return new ManagementObject(scope, path, instance);
        }

        internal static List<PropertyData> ReadProperties(XElement owner)
        {
            return owner.Elements("property").Select(ReadProperty).ToList();
        }

        private static PropertyData ReadProperty(XElement property)
        {
            CimType type = (CimType)Enum.Parse(typeof(CimType), (string)property.Attribute("type") ?? "String", true);
            bool isArray = (bool?)property.Attribute("array") ?? false;
            object value;
            if (type == CimType.Object)
            {
                ManagementBaseObject[] objects = property.Elements("instance")
                    .Select(i => new ManagementBaseObject((string)i.Attribute("class"), ReadProperties(i)))
                    .ToArray();
                value = isArray ? objects : objects.FirstOrDefault();
            }
            else if (isArray)
            {
                List<XElement> items = property.Elements("value").ToList();
                Array array = Array.CreateInstance(ClrType(type), items.Count);
                for (int i = 0; i < items.Count; i++)
                {
                    array.SetValue(Parse(type, items[i].Value), i);
                }
                value = property.IsEmpty ? null : array;
            }
            else
            {
                value = property.IsEmpty ? null : Parse(type, property.Value);
            }
            return new PropertyData((string)property.Attribute("name"), type, isArray, value);
        }

        private static Type ClrType(CimType type)
        {
            switch (type)
            {
                case CimType.SInt8: return typeof(sbyte);
                case CimType.UInt8: return typeof(byte);
                case CimType.SInt16: return typeof(short);
                case CimType.UInt16: return typeof(ushort);
                case CimType.SInt32: return typeof(int);
                case CimType.UInt32: return typeof(uint);
                case CimType.SInt64: return typeof(long);
                case CimType.UInt64: return typeof(ulong);
                case CimType.Real32: return typeof(float);
                case CimType.Real64: return typeof(double);
                case CimType.Boolean: return typeof(bool);
                case CimType.Char16: return typeof(char);
                default: return typeof(string);
            }
        }

        private static object Parse(CimType type, string text)
        {
            Type clrType = ClrType(type);
            if (clrType == typeof(string))
            {
                return text;
            }
            return Convert.ChangeType(text.Trim(), clrType, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The relative path of an instance: Class.Key="value",... over its key properties, or Class=@ without keys.
        /// </summary>
        internal static string RelativePathOf(XElement instance)
        {
            StringBuilder path = new StringBuilder((string)instance.Attribute("class"));
            char separator = '.';
            foreach (XElement key in instance.Elements("property").Where(p => (bool?)p.Attribute("key") ?? false))
            {
                string type = (string)key.Attribute("type") ?? "String";
                bool quoted = type.Equals("String", StringComparison.OrdinalIgnoreCase) || type.Equals("Reference", StringComparison.OrdinalIgnoreCase)
                    || type.Equals("DateTime", StringComparison.OrdinalIgnoreCase);
                path.Append(separator).Append((string)key.Attribute("name")).Append('=');
                path.Append(quoted ? "\"" + key.Value.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"" : key.Value);
                separator = ',';
            }
            return separator == '.' ? path.Append("=@").ToString() : path.ToString();
        }

        /// <summary>
        /// True when the instance is the one the object path names: same class and the same value for every key in the
        /// path (compared as text, ignoring case).
        /// </summary>
        internal static bool Matches(XElement instance, string objectPath)
        {
            string relativePath = new ManagementPath(objectPath).RelativePath ?? string.Empty;
            int dot = relativePath.IndexOf('.');
            string className = new ManagementPath { RelativePath = relativePath }.ClassName;
            if (!IsClass(instance, className))
            {
                return false;
            }
            if (dot < 0 || (relativePath.IndexOf('=') >= 0 && relativePath.IndexOf('=') < dot))
            {
                return true;
            }
            foreach (KeyValuePair<string, string> key in ParseKeys(relativePath.Substring(dot + 1)))
            {
                XElement property = instance.Elements("property")
                    .FirstOrDefault(p => string.Equals((string)p.Attribute("name"), key.Key, StringComparison.OrdinalIgnoreCase));
                if (property == null || !string.Equals(property.Value, key.Value, StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
            }
            return true;
        }

        private static IEnumerable<KeyValuePair<string, string>> ParseKeys(string keys)
        {
            int i = 0;
            while (i < keys.Length)
            {
                int equals = keys.IndexOf('=', i);
                if (equals < 0)
                {
                    yield break;
                }
                string name = keys.Substring(i, equals - i).Trim();
                StringBuilder value = new StringBuilder();
                i = equals + 1;
                if (i < keys.Length && (keys[i] == '"' || keys[i] == '\''))
                {
                    char quote = keys[i++];
                    for (; i < keys.Length && keys[i] != quote; i++)
                    {
                        if (keys[i] == '\\' && i + 1 < keys.Length)
                        {
                            i++;
                        }
                        value.Append(keys[i]);
                    }
                    i++;
                }
                else
                {
                    for (; i < keys.Length && keys[i] != ','; i++)
                    {
                        value.Append(keys[i]);
                    }
                }
                while (i < keys.Length && (keys[i] == ',' || keys[i] == ' '))
                {
                    i++;
                }
                yield return new KeyValuePair<string, string>(name, value.ToString().Trim());
            }
        }

        /// <summary>
        /// The instances joined to the source by associations (of the given class, when one is given), leaving out those
        /// not of the result class, when one is given.
        /// </summary>
        internal static List<XElement> Associators(XElement ns, XElement source, string assocClass, string resultClass)
        {
            List<XElement> related = new List<XElement>();
            foreach (XElement association in ns.Elements("instance"))
            {
                if (assocClass != null && !IsClass(association, assocClass))
                {
                    continue;
                }
                List<XElement> references = association.Elements("property")
                    .Where(p => string.Equals((string)p.Attribute("type"), "Reference", StringComparison.OrdinalIgnoreCase))
                    .ToList();
                if (!references.Any(r => Matches(source, r.Value)))
                {
                    continue;
                }
                foreach (XElement reference in references.Where(r => !Matches(source, r.Value)))
                {
                    XElement target = Find(ns, reference.Value);
                    if (target != null && (resultClass == null || IsClass(target, resultClass)) && !related.Contains(target))
                    {
                        related.Add(target);
                    }
                }
            }
            return related;
        }
    }
}
