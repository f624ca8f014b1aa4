// Stands in for the methods of the Hyper-V WMI provider that the Hyper-V management actions call: the System.Management
// stand-in carries them out on its host file (see StandInHost). The host file's out parameters still answer a call; a
// call they answer as done (ReturnValue 0, or 4096 with a Msvm_ConcreteJob in JobState 7) takes effect in the file, so
// that later answers show it. The root\virtualization (v1) and root\virtualization\v2 names of a method do the same:
//   RequestStateChange                           EnabledState becomes the requested state (a job ends Terminated)
//   InitiateShutdown                             the shutdown component's system is off
//   CreateSnapshot, CreateVirtualSystemSnapshot  a copy of the current settings (Msvm_SettingsDefineState) is the
//                                                system's newest snapshot, joined to it by Msvm_SnapshotOfVirtualSystem
//                                                and to the job by Msvm_AffectedJobElement
//   ModifySystemSettings, ModifyVirtualSystem, ModifyResourceSettings, ModifyVirtualSystemResources
//                                                the instances given as CIM DTD text take its property values
//   DestroySnapshot, RemoveVirtualSystemSnapshot the snapshot goes, its children move to its parent
//   DestroySnapshotTree, RemoveVirtualSystemSnapshotTree
//                                                the snapshot and the snapshots below it go
//   DestroySystem, DestroyVirtualSystem          the system and its settings go
// Associations that name a removed instance go with it.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace System.Management
{
    internal static class StandInMethods
    {
        private const uint Done = 0;
        private const uint JobStarted = 4096;
        private const string JobCompleted = "7";

        private static readonly object sync = new object();

        /// <summary>
        /// Carries out the call on the host file when its out parameters answer it as done.
        /// </summary>
        internal static void Apply(ManagementObject target, string methodName, ManagementBaseObject inParameters, ManagementBaseObject outParameters)
        {
            object returnValue = Parameter(outParameters, "ReturnValue");
            uint code = returnValue == null ? uint.MaxValue : Convert.ToUInt32(returnValue);
            if (code != Done && code != JobStarted)
            {
                return;
            }
            lock (sync)
            {
                XElement ns = StandInHost.Connect(target.Scope.Path);
                XElement job = Instance(ns, outParameters, "Job");
                if (code == JobStarted && (job == null || Value(job, "JobState") != JobCompleted))
                {
                    return;
                }
                XElement self = StandInHost.Find(ns, target.Path.RelativePath ?? string.Empty);
                if (self != null && Take(ns, self, methodName, inParameters, job))
                {
                    StandInHost.Save(ns);
                }
            }
        }

        private static bool Take(XElement ns, XElement self, string methodName, ManagementBaseObject inParameters, XElement job)
        {
            switch (methodName)
            {
                case "RequestStateChange":
                    if (StandInHost.IsClass(self, "Msvm_ConcreteJob"))
                    {
                        Set(self, "JobState", "8");
                    }
                    else
                    {
                        Set(self, "EnabledState", EnabledState(Convert.ToInt32(Parameter(inParameters, "RequestedState"))));
                    }
                    return true;
                case "InitiateShutdown":
                    foreach (XElement system in StandInHost.Associators(ns, self, null, "Msvm_ComputerSystem"))
                    {
                        Set(system, "EnabledState", "3");
                    }
                    return true;
                case "CreateSnapshot":
                case "CreateVirtualSystemSnapshot":
                    return TakeSnapshot(ns, Instance(ns, inParameters, "AffectedSystem", "SourceSystem"), job);
                case "ModifySystemSettings":
                case "ModifyVirtualSystem":
                    Modify(ns, (string)Parameter(inParameters, "SystemSettings", "SystemSettingData"));
                    return true;
                case "ModifyResourceSettings":
                case "ModifyVirtualSystemResources":
                    foreach (string text in (string[])Parameter(inParameters, "ResourceSettings", "ResourceSettingData"))
                    {
                        Modify(ns, text);
                    }
                    return true;
                case "DestroySnapshot":
                case "RemoveVirtualSystemSnapshot":
                    return DestroySnapshot(ns, Instance(ns, inParameters, "AffectedSnapshot", "SnapshotSettingData"), false);
                case "DestroySnapshotTree":
                case "RemoveVirtualSystemSnapshotTree":
                    return DestroySnapshot(ns, Instance(ns, inParameters, "SnapshotSettingData"), true);
                case "DestroySystem":
                case "DestroyVirtualSystem":
                    XElement destroyed = Instance(ns, inParameters, "AffectedSystem", "ComputerSystem");
                    if (destroyed == null)
                    {
                        return false;
                    }
                    Remove(ns, new[] { destroyed }.Concat(StandInHost.Associators(ns, destroyed, null, "Msvm_VirtualSystemSettingData")).ToList());
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The state a requested state ends in: Shut Down (4) ends Off (3), Reboot (10) and Reset (11) end Running (2).
        /// </summary>
        private static string EnabledState(int requestedState)
        {
            int state = requestedState == 4 ? 3 : requestedState == 10 || requestedState == 11 ? 2 : requestedState;
            return state.ToString(CultureInfo.InvariantCulture);
        }

        private static bool TakeSnapshot(XElement ns, XElement system, XElement job)
        {
            XElement current = system == null ? null
                : StandInHost.Associators(ns, system, "Msvm_SettingsDefineState", "Msvm_VirtualSystemSettingData").FirstOrDefault();
            if (current == null)
            {
                return false;
            }
            DateTime now = DateTime.UtcNow;
            XElement snapshot = new XElement(current);
            Set(snapshot, "InstanceID", "Microsoft:" + Guid.NewGuid().ToString().ToUpperInvariant());
            Set(snapshot, "ElementName",
                Value(system, "ElementName") + " - (" + now.ToLocalTime().ToString("dd.MM.yyyy - HH:mm:ss", CultureInfo.InvariantCulture) + ")");
            Set(snapshot, "CreationTime", now.ToString("yyyyMMddHHmmss.ffffff", CultureInfo.InvariantCulture) + "+000", "DateTime");
            if (Value(snapshot, "VirtualSystemType") != null)
            {
                Set(snapshot, "VirtualSystemType", "Microsoft:Hyper-V:Snapshot:Realized");
            }
            if (Value(snapshot, "SettingType") != null)
            {
                Set(snapshot, "SettingType", "5");
            }
            current.AddBeforeSelf(snapshot);
            Set(current, "Parent", PathOf(ns, snapshot));
            ns.Add(Association("Msvm_SnapshotOfVirtualSystem", "Antecedent", PathOf(ns, system), "Dependent", PathOf(ns, snapshot)));
            if (job != null)
            {
                // A job affects the elements of its last call.
                ns.Elements("instance")
                    .Where(i => StandInHost.IsClass(i, "Msvm_AffectedJobElement") && References(i).Any(r => StandInHost.Matches(job, r.Value)))
                    .Remove();
                ns.Add(Association("Msvm_AffectedJobElement", "AffectingElement", PathOf(ns, job), "AffectedElement", PathOf(ns, system)));
                ns.Add(Association("Msvm_AffectedJobElement", "AffectingElement", PathOf(ns, job), "AffectedElement", PathOf(ns, snapshot)));
            }
            return true;
        }

        /// <summary>
        /// Gives the instance that the CIM DTD text names by its class and key values the text's values of the
        /// properties it has (embedded objects left as they are).
        /// </summary>
        private static void Modify(XElement ns, string text)
        {
            XElement given = XElement.Parse(text);
            Func<XElement, XElement> givenProperty = property => given.Elements()
                .FirstOrDefault(p => string.Equals((string)p.Attribute("NAME"), (string)property.Attribute("name"), StringComparison.OrdinalIgnoreCase));
            Func<XElement, bool> isKey = property => (bool?)property.Attribute("key") ?? false;
            XElement instance = StandInHost.Instances(ns, (string)given.Attribute("CLASSNAME"))
                .FirstOrDefault(i => i.Elements("property").Where(isKey).All(key => givenProperty(key) != null
                    && string.Equals((string)givenProperty(key).Element("VALUE"), key.Value, StringComparison.OrdinalIgnoreCase)));
            if (instance == null)
            {
                return;
            }
            foreach (XElement property in instance.Elements("property").Where(p => !isKey(p) && (string)p.Attribute("type") != "Object"))
            {
                XElement value = givenProperty(property);
                if (value == null)
                {
                    continue;
                }
                property.RemoveNodes();
                if ((bool?)property.Attribute("array") ?? false)
                {
                    property.Add(value.Descendants("VALUE").Select(v => new XElement("value", v.Value)));
                }
                else if (value.Element("VALUE") != null)
                {
                    property.Value = value.Element("VALUE").Value;
                }
            }
        }

        private static bool DestroySnapshot(XElement ns, XElement snapshot, bool tree)
        {
            if (snapshot == null)
            {
                return false;
            }
            List<XElement> removed = new List<XElement> { snapshot };
            for (int i = 0; tree && i < removed.Count; i++)
            {
                removed.AddRange(Children(ns, removed[i]).Where(c => !StandInHost.Associators(ns, c, "Msvm_SettingsDefineState", null).Any()));
            }
            foreach (XElement child in removed.SelectMany(r => Children(ns, r)).Except(removed).ToList())
            {
                Set(child, "Parent", Value(snapshot, "Parent"));
            }
            Remove(ns, removed);
            return true;
        }

        private static IEnumerable<XElement> Children(XElement ns, XElement settings)
        {
            return StandInHost.Instances(ns, "Msvm_VirtualSystemSettingData")
                .Where(s => !string.IsNullOrEmpty(Value(s, "Parent")) && StandInHost.Matches(settings, Value(s, "Parent")));
        }

        private static void Remove(XElement ns, List<XElement> removed)
        {
            ns.Elements("instance")
                .Where(i => References(i).Any(r => removed.Any(x => StandInHost.Matches(x, r.Value))))
                .Concat(removed)
                .ToList()
                .Remove();
        }

        private static IEnumerable<XElement> References(XElement instance)
        {
            return instance.Elements("property").Where(p => string.Equals((string)p.Attribute("type"), "Reference", StringComparison.OrdinalIgnoreCase));
        }

        private static XElement Association(string className, string name1, string path1, string name2, string path2)
        {
            return new XElement("instance", new XAttribute("class", className),
                new XElement("property", new XAttribute("name", name1), new XAttribute("type", "Reference"), path1),
                new XElement("property", new XAttribute("name", name2), new XAttribute("type", "Reference"), path2));
        }

        private static string PathOf(XElement ns, XElement instance)
        {
            return new ManagementPath
            {
                Server = (string)ns.Parent.Attribute("name") ?? Environment.MachineName,
                NamespacePath = (string)ns.Attribute("name"),
                RelativePath = StandInHost.RelativePathOf(instance)
            }.Path;
        }

        private static object Parameter(ManagementBaseObject parameters, params string[] names)
        {
            return names.Select(n => parameters.Properties.Find(n)).Where(p => p != null && p.Value != null).Select(p => p.Value).FirstOrDefault();
        }

        private static XElement Instance(XElement ns, ManagementBaseObject parameters, params string[] names)
        {
            object path = Parameter(parameters, names);
            return path == null ? null : StandInHost.Find(ns, path.ToString());
        }

        private static string Value(XElement instance, string name)
        {
            XElement property = Property(instance, name);
            return property == null || property.IsEmpty ? null : property.Value;
        }

        /// <summary>
        /// Sets a property of the instance (empty for null), adding it when the instance has none of that name.
        /// </summary>
        private static void Set(XElement instance, string name, string value, string type = "String")
        {
            XElement property = Property(instance, name);
            if (property == null)
            {
                property = new XElement("property", new XAttribute("name", name), new XAttribute("type", type));
                instance.Add(property);
            }
            property.RemoveNodes();
            if (value != null)
            {
                property.Value = value;
            }
        }

        private static XElement Property(XElement instance, string name)
        {
            return instance.Elements("property").FirstOrDefault(p => string.Equals((string)p.Attribute("name"), name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
