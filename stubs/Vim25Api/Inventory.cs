// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): the inventory of the stand-in server, read from an XML file.
// The file is named by the environment variable VIM25API_INVENTORY, else vmware-inventory.xml beside the program.
//
//   <inventory>
//     <about name=".." fullName=".." version=".." build=".." apiType="VirtualCenter|HostAgent" apiVersion=".." instanceUuid=".."/>
//     <user name=".." password=".."/>
//     <option key="VirtualCenter.InstanceName" value=".."/>
//     <interval key="1" samplingPeriod="300" name="Past day" length="86400" level="1" enabled="true"/>
//     <counter key="2" group="cpu" name="usage" rollup="average" unit="percent" level="1"/>
//     <object type="Folder" id="group-d1" name="Datacenters">           (objects nest: the outer one is the parent)
//       <property name="runtime.powerState" kind="VirtualMachinePowerState">poweredOn</property>
//     </object>
//     <metric entity="vm-1" counter="2" instance="" values="1200 1300 1250"/>
//   </inventory>
//
// A property's kind names its type (string when left out): int, short, long, boolean, double, dateTime, a Vim25Api
// type, or an array of one ("HostVirtualNic[]"); its content is that value as XmlSerializer writes it. Changes made
// through the service (power, snapshots, reconfiguration, ...) are written back to the file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Vim25Api
{
    internal class Inventory
    {
        internal const string PropertyCollectorId = "propertyCollector";
        internal const string PerfManagerId = "PerfMgr";
        internal const string SessionManagerId = "SessionManager";
        internal const string SearchIndexId = "SearchIndex";
        internal const string FileManagerId = "FileManager";
        internal const string SettingId = "VpxSettings";

        private static readonly object sync = new object();
        private static readonly Dictionary<Type, XmlSerializer> serializers = new Dictionary<Type, XmlSerializer>();
        /// <summary>
        /// Tasks are kept only in this process's memory and never go into the inventory file, so
        /// they are lost when the process ends, whereas a vSphere task is a managed object held by
        /// the server.
        /// </summary>
        private static readonly Dictionary<string, Dictionary<string, object>> tasks = new Dictionary<string, Dictionary<string, object>>();
        private static Inventory current;

        private readonly string path;
        private readonly DateTime loadedWriteTime;
        private readonly XDocument document;

        private Inventory(string path)
        {
            this.path = path;
            loadedWriteTime = File.GetLastWriteTimeUtc(path);
            document = XDocument.Load(path);
        }

        public static object Sync
        {
            get { return sync; }
        }

        public static string FilePath
        {
            get
            {
                string file = Environment.GetEnvironmentVariable("VIM25API_INVENTORY");
                return string.IsNullOrEmpty(file) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "vmware-inventory.xml") : file;
            }
        }

        /// <summary>
        /// The inventory of the file, read again when the file changed since it was last read. Callers hold Sync.
        /// </summary>
        public static Inventory Open()
        {
            string file = Path.GetFullPath(FilePath);
            if (!File.Exists(file))
                throw new FileNotFoundException("The VMware stand-in inventory file does not exist.", file);

            if (current == null || current.path != file || current.loadedWriteTime != File.GetLastWriteTimeUtc(file))
                current = new Inventory(file);
            return current;
        }

        public void Save()
        {
            document.Save(path);
            current = new Inventory(path);
        }

        public XElement About
        {
            get { return document.Root.Element("about") ?? new XElement("about"); }
        }

        public bool IsValidUser(string userName, string password)
        {
            // Credentials are matched exactly against the plain name and password attributes of
            // the file's user elements, while a vSphere server authenticates users against its own
            // identity sources.
            return document.Root.Elements("user").Any(u => (string)u.Attribute("name") == userName && (string)u.Attribute("password") == password);
        }

        public IEnumerable<XElement> Options
        {
            get { return document.Root.Elements("option"); }
        }

        public IEnumerable<XElement> Intervals
        {
            get { return document.Root.Elements("interval"); }
        }

        public IEnumerable<XElement> Counters
        {
            get { return document.Root.Elements("counter"); }
        }

        public IEnumerable<XElement> Metrics
        {
            get { return document.Root.Elements("metric"); }
        }

        public XElement RootFolder
        {
            get { return document.Root.Element("object"); }
        }

        public IEnumerable<XElement> Objects
        {
            get { return document.Root.Descendants("object"); }
        }

        public XElement Find(string id)
        {
            return Objects.FirstOrDefault(o => (string)o.Attribute("id") == id);
        }

        public XElement Find(ManagedObjectReference reference)
        {
            if (reference == null)
                return null;
            XElement obj = Find(reference.Value);
            return obj != null && TypeOf(obj) == reference.type ? obj : null;
        }

        public static string TypeOf(XElement obj)
        {
            return (string)obj.Attribute("type");
        }

        public static ManagedObjectReference ReferenceTo(XElement obj)
        {
            return new ManagedObjectReference { type = TypeOf(obj), Value = (string)obj.Attribute("id") };
        }

        public IEnumerable<XElement> Descendants(XElement obj)
        {
            return obj.Descendants("object");
        }

        /// <summary>
        /// The names and values of all properties of the object, with its name and parent.
        /// </summary>
        public IEnumerable<KeyValuePair<string, object>> Properties(XElement obj)
        {
            if (obj.Attribute("name") != null)
                yield return new KeyValuePair<string, object>("name", (string)obj.Attribute("name"));
            if (obj.Parent != null && obj.Parent.Name == "object" && obj.Elements("property").All(p => (string)p.Attribute("name") != "parent"))
                yield return new KeyValuePair<string, object>("parent", ReferenceTo(obj.Parent));
            foreach (XElement property in obj.Elements("property"))
                yield return new KeyValuePair<string, object>((string)property.Attribute("name"), Read(property));
        }

        public bool TryGet(XElement obj, string name, out object value)
        {
            foreach (var property in Properties(obj))
            {
                if (property.Key == name)
                {
                    value = property.Value;
                    return true;
                }
            }
            value = null;
            return false;
        }

        public object Get(XElement obj, string name)
        {
            object value;
            TryGet(obj, name, out value);
            return value;
        }

        public void Set(XElement obj, string name, object value)
        {
            XElement property = obj.Elements("property").FirstOrDefault(p => (string)p.Attribute("name") == name);
            if (value == null)
            {
                if (property != null)
                    property.Remove();
                return;
            }

            string kind = property != null && property.Attribute("kind") != null ? (string)property.Attribute("kind") : KindOf(value.GetType());
            XElement written = Write(value, ResolveKind(kind));
            written.SetAttributeValue("name", name);
            written.SetAttributeValue("kind", kind);
            if (property != null)
                property.ReplaceWith(written);
            else
                obj.AddFirst(written);
        }

        /// <summary>
        /// Sets the property only where the object already has it (the summary copies of a value).
        /// </summary>
        public void SetIfPresent(XElement obj, string name, object value)
        {
            if (obj.Elements("property").Any(p => (string)p.Attribute("name") == name))
                Set(obj, name, value);
        }

        public static Dictionary<string, object> NewTask(string id)
        {
            var task = new Dictionary<string, object>();
            tasks[id] = task;
            return task;
        }

        public static Dictionary<string, object> FindTask(string id)
        {
            Dictionary<string, object> task;
            return tasks.TryGetValue(id, out task) ? task : null;
        }

        private static object Read(XElement property)
        {
            var kind = (string)property.Attribute("kind");
            if (string.IsNullOrEmpty(kind) || kind == "string")
                return property.Value;

            using (XmlReader reader = XmlReader.Create(new StringReader(property.ToString())))
            {
                return SerializerFor(ResolveKind(kind)).Deserialize(reader);
            }
        }

        private static XElement Write(object value, Type type)
        {
            var written = new XDocument();
            using (XmlWriter writer = written.CreateWriter())
            {
                var namespaces = new XmlSerializerNamespaces();
                namespaces.Add("xsi", "http://www.w3.org/2001/XMLSchema-instance");
                SerializerFor(type).Serialize(writer, value, namespaces);
            }
            return written.Root;
        }

        private static XmlSerializer SerializerFor(Type type)
        {
            XmlSerializer serializer;
            if (!serializers.TryGetValue(type, out serializer))
            {
                serializer = new XmlSerializer(type, new XmlRootAttribute("property"));
                serializers[type] = serializer;
            }
            return serializer;
        }

        private static Type ResolveKind(string kind)
        {
            if (kind.EndsWith("[]", StringComparison.Ordinal))
                return ResolveKind(kind.Substring(0, kind.Length - 2)).MakeArrayType();

            switch (kind)
            {
                case "string": return typeof(string);
                case "int": return typeof(int);
                case "short": return typeof(short);
                case "long": return typeof(long);
                case "boolean": return typeof(bool);
                case "double": return typeof(double);
                case "dateTime": return typeof(DateTime);
            }

            Type type = typeof(Inventory).Assembly.GetType("Vim25Api." + kind);
            if (type == null)
                throw new InvalidDataException(string.Format("Unknown property kind '{0}' in the VMware stand-in inventory.", kind));
            return type;
        }

        private static string KindOf(Type type)
        {
            if (type.IsArray)
                return KindOf(type.GetElementType()) + "[]";
            if (type == typeof(int)) return "int";
            if (type == typeof(short)) return "short";
            if (type == typeof(long)) return "long";
            if (type == typeof(bool)) return "boolean";
            if (type == typeof(double)) return "double";
            if (type == typeof(DateTime)) return "dateTime";
            if (type == typeof(string)) return "string";
            return type.Name;
        }
    }
}
