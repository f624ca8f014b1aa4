/*
 * Turns one XML settings element from a diagnostics definition file into a concrete Task.
 * CreateTask picks the task class from the element's local name and converts the element to an
 * XmlNode, because task constructors read settings through the XmlDocument API. It then applies
 * the IsUnselected flag. A customtask element is instead resolved by reflection in
 * CreateCustomTask from its className attribute. Unknown names and unresolvable custom tasks are
 * logged and yield null, so callers must check the result.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using ValteMex.Logging;

namespace ValteMex.Diagnostics
{
    internal class TaskFactory
    {
        private static readonly Log log = new Log();

        public static Task CreateTask(FileInfo fileInfo, XElement settingsElement)
        {
            // Both arguments are required; fileInfo is used only for the log message.
            if (fileInfo == null) throw new ArgumentNullException("fileInfo");
            if (settingsElement == null) throw new ArgumentNullException("settingsElement");

            string taskNodeName = settingsElement.Name.LocalName;
            // Matching is case-insensitive and uses the local name, so any namespace on the
            // element is ignored; for example, SysInfo and sysinfo both create a SystemInfoTask.
            string taskType = taskNodeName.ToLowerInvariant();

            // IXmlLineInfo gives the element's line in the source file, which is 0 when the XML
            // was loaded without line information.
            log.DebugFormat("Creating task: {0} from {1} (line {2}).", taskNodeName, fileInfo.FullName, ((IXmlLineInfo)settingsElement).LineNumber);

            XmlNode node = ToXmlNode(settingsElement);

            Task task;
            switch (taskType)
            {
                case "database":
                    task = new DatabaseQueryTask(node);
                    break;
                case "dbschema":
                    task = new DatabaseSchemaTask(node);
                    break;
                case "querytofile":
                    task = new DatabaseQueryIntoFileTask(node);
                    break;
                case "iisfiles":
                    task = new IisFileCopyTask(node);
                    break;
                case "files":
                    task = new FileCopyTask(node);
                    break;
                case "eventlog":
                    task = new EventLogTask(node);
                    break;
                case "hostsfile":
                    task = new HostsFileTask(node);
                    break;
                case "sysinfo":
                    task = new SystemInfoTask(node);
                    break;
                case "services":
                    task = new ServicesInfoTask(node);
                    break;
                case "processes":
                    task = new RunningProcessesTask(node);
                    break;
                case "performancecounter":
                    task = new PerformanceCounterTask(node);
                    break;
                case "registry":
                    task = new RegistryQueryTask(node);
                    break;
                case "assemblyinfo":
                    task = new AssemblyInfoTask(node);
                    break;
                case "netassemblyinfo":
                    task = new NetAssemblyInfoTask(node);
                    break;
                case "exec":
                    task = new ExecTask(node);
                    break;
                case "certificate":
                    task = new CertificateTask(node);
                    break;
                case "swis":
                    task = new SwisQueryTask(node);
                    break;
                case "customtask":
                    task = CreateCustomTask(node);
                    break;
                case "installinfo":
                    task = new InstallInfoTask(node);
                    break;
                case "rabbitmqapi":
                    task = new RabbitMQApiTask(node);
                    break;
                case "crashreports":
                    task = new CrashReportsTask(node);
                    break;
                case "restapicall":
                    task = new RestApiCallTask(node);
                    break;
                default:
                    log.WarnFormat("Unrecognized Task Type: {0}", taskNodeName);
                    return null;
            }

            // Only the exact lowercase text 'true' unselects the task; 'True' or '1' leaves
            // ShouldExecute at its default of true.
            XAttribute isUnselectedAttribute = settingsElement.Attribute("IsUnselected");
            if (isUnselectedAttribute != null && isUnselectedAttribute.Value == "true")
            {
                task.ShouldExecute = false;
            }

            return task;
        }

        /// <summary>
        /// Copies the element into a fresh XmlDocument and returns its first child, which is the
        /// copied element, so attribute lookups behave as on the original XElement.
        /// </summary>
        private static XmlNode ToXmlNode(XElement element)
        {
            using (XmlReader xmlReader = element.CreateReader())
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.Load(xmlReader);
                return xmlDocument.FirstChild;
            }
        }

        /// <summary>
        /// Requires a non-blank className that Type.GetType can resolve; for types outside the
        /// calling assembly and mscorlib this has to be an assembly-qualified name. The type needs
        /// a public constructor taking a single XmlNode, because Activator.CreateInstance is given
        /// the node as its only argument. A type that is not a Task is logged, and null is
        /// returned.
        /// </summary>
        private static Task CreateCustomTask(XmlNode node)
        {
            XmlAttribute taskClassNameAttribute = node.Attributes["className"];
            if (taskClassNameAttribute == null || string.IsNullOrWhiteSpace(taskClassNameAttribute.Value))
            {
                log.Error("Custom task does not have class name defined.");
                return null;
            }
            else
            {
                log.DebugFormat("Creating custom task '{0}'.", taskClassNameAttribute.Value);
                Type type = Type.GetType(taskClassNameAttribute.Value);
                if (type == null)
                {
                    log.ErrorFormat("Custom task type '{0}' could not be resolved.", taskClassNameAttribute.Value);
                    return null;
                }
                else
                {
                    Task task = Activator.CreateInstance(type, new[] { node }) as Task;
                    if (task == null)
                    {
                        log.ErrorFormat("Custom task '{0}' does not derive from ValteMex.Diagnostics.Task class.", taskClassNameAttribute.Value);
                    }
                    return task;
                }
            }
        }
    }
}
