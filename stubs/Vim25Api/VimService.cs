// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): the web service proxy. Only a server on this machine
// (127.0.0.1, localhost) is reachable; it answers from the stand-in inventory (see Inventory.cs). Tasks finish at once.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Linq;

namespace Vim25Api
{
    /// <summary>
    /// Answers vSphere web service calls from an in-process inventory instead of sending SOAP
    /// requests. Most public methods take the Inventory.Sync lock, check that Url names the
    /// loopback host and that this instance has logged in, and then read or edit the inventory,
    /// saving it after a change. Task methods record an already finished task under a number shared
    /// by all instances and return its reference, so that a later RetrieveProperties on that
    /// reference reads info.state and info.error.
    /// </summary>
    public class VimService : IDisposable
    {
        private static int taskCounter;
        private static int snapshotCounter;

        /// <summary>
        /// Login state belongs to this instance alone, and the session cookie is never checked. In
        /// vSphere the cookie identifies the session, so a second VimService given the same
        /// CookieContainer is logged in; here it is not.
        /// </summary>
        private bool loggedIn;

        public string Url { get; set; }

        /// <summary>
        /// Timeout is never read in this stub. In the generated proxy it limits how long each web
        /// request may take.
        /// </summary>
        public int Timeout { get; set; }

        public CookieContainer CookieContainer { get; set; }

        /// <summary>
        /// No connection is held open between calls, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }

        public ServiceContent RetrieveServiceContent(ManagedObjectReference _this)
        {
            lock (Inventory.Sync)
            {
                Inventory inventory = Connect();
                XElement about = inventory.About;
                // Only about, rootFolder and six manager references are filled here. The other
                // managers a vSphere server returns, such as the view, task and event managers,
                // stay null.
                return new ServiceContent
                {
                    about = new AboutInfo
                    {
                        name = (string)about.Attribute("name"),
                        fullName = (string)about.Attribute("fullName"),
                        vendor = (string)about.Attribute("vendor") ?? "VMware, Inc.",
                        version = (string)about.Attribute("version"),
                        build = (string)about.Attribute("build"),
                        osType = (string)about.Attribute("osType"),
                        productLineId = (string)about.Attribute("productLineId"),
                        apiType = (string)about.Attribute("apiType"),
                        apiVersion = (string)about.Attribute("apiVersion"),
                        instanceUuid = (string)about.Attribute("instanceUuid")
                    },
                    rootFolder = inventory.RootFolder == null ? null : Inventory.ReferenceTo(inventory.RootFolder),
                    propertyCollector = Reference("PropertyCollector", Inventory.PropertyCollectorId),
                    perfManager = Reference("PerformanceManager", Inventory.PerfManagerId),
                    sessionManager = Reference("SessionManager", Inventory.SessionManagerId),
                    searchIndex = Reference("SearchIndex", Inventory.SearchIndexId),
                    fileManager = Reference("FileManager", Inventory.FileManagerId),
                    setting = Reference("OptionManager", Inventory.SettingId)
                };
            }
        }

        public UserSession Login(ManagedObjectReference _this, string userName, string password, string locale)
        {
            lock (Inventory.Sync)
            {
                Inventory inventory = Connect();
                if (!inventory.IsValidUser(userName, password))
                    throw Fault("InvalidLogin", "Cannot complete login due to an incorrect user name or password.");

                loggedIn = true;
                string key = Guid.NewGuid().ToString();
                if (CookieContainer != null)
                    CookieContainer.Add(new Uri(Url), new Cookie("vmware_soap_session", key));
                return new UserSession { key = key, userName = userName, fullName = userName, loginTime = DateTime.UtcNow };
            }
        }

        public void Logout(ManagedObjectReference _this)
        {
            RequireSession();
            loggedIn = false;
        }

        public ObjectContent[] RetrieveProperties(ManagedObjectReference _this, PropertyFilterSpec[] specSet)
        {
            lock (Inventory.Sync)
            {
                Inventory inventory = Session();
                var result = new List<ObjectContent>();
                foreach (PropertyFilterSpec spec in specSet)
                {
                    var objects = new List<ManagedObjectReference>();
                    foreach (ObjectSpec objectSpec in spec.objectSet ?? new ObjectSpec[0])
                    {
                        XElement start = inventory.Find(objectSpec.obj);
                        if (start == null)
                        {
                            if (!IsBuiltIn(objectSpec.obj))
                                throw Fault("ManagedObjectNotFound", string.Format("The object {0} has already been deleted or has not been completely created", objectSpec.obj.Value));
                            if (!objectSpec.skip)
                                objects.Add(objectSpec.obj);
                            continue;
                        }

                        if (!objectSpec.skip)
                            objects.Add(objectSpec.obj);
                        // Any non-empty selectSet adds every descendant of the start object,
                        // whatever its specs name. vSphere follows only the paths described by the
                        // TraversalSpecs in selectSet.
                        if (objectSpec.selectSet != null && objectSpec.selectSet.Length > 0)
                            objects.AddRange(inventory.Descendants(start).Select(Inventory.ReferenceTo));
                    }

                    foreach (ManagedObjectReference reference in objects.GroupBy(o => o.type + ":" + o.Value).Select(g => g.First()))
                    {
                        PropertySpec[] propertySpecs = (spec.propSet ?? new PropertySpec[0]).Where(p => IsOfType(reference.type, p.type)).ToArray();
                        if (propertySpecs.Length == 0)
                            continue;

                        List<KeyValuePair<string, object>> all = PropertiesOf(inventory, reference).ToList();
                        var properties = new List<DynamicProperty>();
                        foreach (PropertySpec propertySpec in propertySpecs)
                        {
                            IEnumerable<KeyValuePair<string, object>> wanted = propertySpec.all
                                ? all
                                : all.Where(p => propertySpec.pathSet != null && propertySpec.pathSet.Contains(p.Key));
                            foreach (var property in wanted.Where(p => properties.All(d => d.name != p.Key)))
                                properties.Add(new DynamicProperty { name = property.Key, val = property.Value });
                        }

                        result.Add(new ObjectContent { obj = reference, propSet = properties.Count == 0 ? null : properties.ToArray() });
                    }
                }
                return result.ToArray();
            }
        }

        public OptionValue[] QueryOptions(ManagedObjectReference _this, string name)
        {
            lock (Inventory.Sync)
            {
                Inventory inventory = Session();
                return inventory.Options
                    .Where(o => string.IsNullOrEmpty(name) || (name.EndsWith(".", StringComparison.Ordinal) ? ((string)o.Attribute("key")).StartsWith(name, StringComparison.Ordinal) : (string)o.Attribute("key") == name))
                    .Select(o => new OptionValue { key = (string)o.Attribute("key"), value = (string)o.Attribute("value") })
                    .ToArray();
            }
        }

        public PerfProviderSummary QueryPerfProviderSummary(ManagedObjectReference _this, ManagedObjectReference entity)
        {
            lock (Inventory.Sync)
            {
                Inventory inventory = Session();
                if (inventory.Find(entity) == null)
                    throw Fault("ManagedObjectNotFound", string.Format("The object {0} has already been deleted or has not been completely created", entity.Value));

                bool realTime = entity.type == "HostSystem" || entity.type == "VirtualMachine";
                return new PerfProviderSummary { entity = entity, currentSupported = realTime, summarySupported = true, refreshRate = realTime ? 20 : -1, refreshRateSpecified = realTime };
            }
        }

        public PerfEntityMetricBase[] QueryPerf(ManagedObjectReference _this, PerfQuerySpec[] querySpec)
        {
            lock (Inventory.Sync)
            {
                Inventory inventory = Session();
                var result = new List<PerfEntityMetricBase>();
                foreach (PerfQuerySpec spec in querySpec)
                {
                    var series = new List<PerfMetricIntSeries>();
                    foreach (PerfMetricId metricId in spec.metricId ?? new PerfMetricId[0])
                    {
                        foreach (XElement metric in inventory.Metrics.Where(m => (string)m.Attribute("entity") == spec.entity.Value && (int)m.Attribute("counter") == metricId.counterId))
                        {
                            string instance = (string)metric.Attribute("instance") ?? string.Empty;
                            if (metricId.instance != "*" && instance != (metricId.instance ?? string.Empty))
                                continue;

                            long[] values = ((string)metric.Attribute("values") ?? string.Empty)
                                .Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries)
                                .Select(v => long.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                            if (spec.maxSampleSpecified && spec.maxSample > 0 && values.Length > spec.maxSample)
                                values = values.Skip(values.Length - spec.maxSample).ToArray();
                            series.Add(new PerfMetricIntSeries { id = new PerfMetricId { counterId = metricId.counterId, instance = instance }, value = values });
                        }
                    }

                    if (series.Count == 0)
                        continue;

                    int interval = spec.intervalIdSpecified ? spec.intervalId : 20;
                    int samples = series.Max(s => s.value.Length);
                    DateTime now = DateTime.UtcNow;
                    result.Add(new PerfEntityMetric
                    {
                        entity = spec.entity,
                        sampleInfo = Enumerable.Range(0, samples).Select(i => new PerfSampleInfo { interval = interval, timestamp = now.AddSeconds(-interval * (samples - 1 - i)) }).ToArray(),
                        value = series.ToArray()
                    });
                }
                return result.ToArray();
            }
        }

        public ManagedObjectReference PowerOnVM_Task(ManagedObjectReference _this, ManagedObjectReference host)
        {
            return RunTask(_this, (inventory, vm) =>
            {
                if (PowerState(inventory, vm) == VirtualMachinePowerState.poweredOn)
                    return PowerStateFault(VirtualMachinePowerState.poweredOn, VirtualMachinePowerState.poweredOn);
                if (host != null)
                    SetHost(inventory, vm, host);
                SetPowerState(inventory, vm, VirtualMachinePowerState.poweredOn);
                return null;
            });
        }

        public ManagedObjectReference PowerOffVM_Task(ManagedObjectReference _this)
        {
            return RunTask(_this, (inventory, vm) =>
            {
                if (PowerState(inventory, vm) == VirtualMachinePowerState.poweredOff)
                    return PowerStateFault(VirtualMachinePowerState.poweredOff, VirtualMachinePowerState.poweredOff);
                SetPowerState(inventory, vm, VirtualMachinePowerState.poweredOff);
                return null;
            });
        }

        public ManagedObjectReference SuspendVM_Task(ManagedObjectReference _this)
        {
            return RunTask(_this, (inventory, vm) =>
            {
                VirtualMachinePowerState state = PowerState(inventory, vm);
                if (state != VirtualMachinePowerState.poweredOn)
                    return PowerStateFault(VirtualMachinePowerState.suspended, state);
                SetPowerState(inventory, vm, VirtualMachinePowerState.suspended);
                return null;
            });
        }

        public ManagedObjectReference ResetVM_Task(ManagedObjectReference _this)
        {
            return RunTask(_this, (inventory, vm) =>
            {
                VirtualMachinePowerState state = PowerState(inventory, vm);
                return state != VirtualMachinePowerState.poweredOn ? PowerStateFault(VirtualMachinePowerState.poweredOn, state) : null;
            });
        }

        /// <summary>
        /// The machine is powered off before the call returns, and VMware Tools are not needed. In
        /// vSphere, ShutdownGuest only asks the guest operating system to shut down, and the power
        /// state changes later.
        /// </summary>
        public void ShutdownGuest(ManagedObjectReference _this)
        {
            lock (Inventory.Sync)
            {
                Inventory inventory = Session();
                XElement vm = Existing(inventory, _this);
                if (PowerState(inventory, vm) != VirtualMachinePowerState.poweredOn)
                    throw Fault("InvalidPowerState", "The attempted operation cannot be performed in the current state (Powered off).");
                SetPowerState(inventory, vm, VirtualMachinePowerState.poweredOff);
                inventory.Save();
            }
        }

        /// <summary>
        /// memory is ignored here. vSphere uses it to decide whether the running machine's memory
        /// is saved with the snapshot.
        /// </summary>
        public ManagedObjectReference CreateSnapshot_Task(ManagedObjectReference _this, string name, string description, bool memory, bool quiesce)
        {
            return RunTask(_this, (inventory, vm) =>
            {
                var roots = ((VirtualMachineSnapshotTree[])inventory.Get(vm, "snapshot.rootSnapshotList") ?? new VirtualMachineSnapshotTree[0]).ToList();
                var current = (ManagedObjectReference)inventory.Get(vm, "snapshot.currentSnapshot");
                var snapshot = new VirtualMachineSnapshotTree
                {
                    snapshot = new ManagedObjectReference { type = "VirtualMachineSnapshot", Value = string.Format("snapshot-{0}-{1}", DateTime.UtcNow.Ticks, ++snapshotCounter) },
                    vm = _this,
                    name = name,
                    description = description,
                    createTime = DateTime.UtcNow,
                    state = PowerState(inventory, vm),
                    quiesced = quiesce
                };

                VirtualMachineSnapshotTree parent = current == null ? null : Flatten(roots).FirstOrDefault(s => s.snapshot.Value == current.Value);
                if (parent == null)
                    roots.Add(snapshot);
                else
                    parent.childSnapshotList = (parent.childSnapshotList ?? new VirtualMachineSnapshotTree[0]).Concat(new[] { snapshot }).ToArray();

                inventory.Set(vm, "snapshot.rootSnapshotList", roots.ToArray());
                inventory.Set(vm, "snapshot.currentSnapshot", snapshot.snapshot);
                return null;
            });
        }

        public ManagedObjectReference RemoveSnapshot_Task(ManagedObjectReference _this, bool removeChildren)
        {
            lock (Inventory.Sync)
            {
                Inventory inventory = Session();
                foreach (XElement vm in inventory.Objects.Where(o => Inventory.TypeOf(o) == "VirtualMachine").ToList())
                {
                    var roots = (VirtualMachineSnapshotTree[])inventory.Get(vm, "snapshot.rootSnapshotList");
                    if (roots == null || !Flatten(roots).Any(s => s.snapshot.Value == _this.Value))
                        continue;

                    var current = (ManagedObjectReference)inventory.Get(vm, "snapshot.currentSnapshot");
                    ManagedObjectReference newCurrent = current;
                    VirtualMachineSnapshotTree[] remaining = Remove(roots, _this.Value, removeChildren, null, current, ref newCurrent);
                    inventory.Set(vm, "snapshot.rootSnapshotList", remaining.Length == 0 ? null : remaining);
                    inventory.Set(vm, "snapshot.currentSnapshot", newCurrent);
                    inventory.Save();
                    return FinishedTask(_this, null);
                }
                throw Fault("ManagedObjectNotFound", string.Format("The object {0} has already been deleted or has not been completely created", _this.Value));
            }
        }

        public ManagedObjectReference ReconfigVM_Task(ManagedObjectReference _this, VirtualMachineConfigSpec spec)
        {
            return RunTask(_this, (inventory, vm) =>
            {
                if (spec.numCPUsSpecified)
                {
                    if (spec.numCPUs <= 0)
                        return new LocalizedMethodFault { fault = new InvalidArgument { invalidProperty = "numCPUs" }, localizedMessage = "A specified parameter was not correct: numCPUs" };
                    inventory.Set(vm, "config.hardware.numCPU", spec.numCPUs);
                    inventory.SetIfPresent(vm, "summary.config.numCpu", spec.numCPUs);
                }
                if (spec.memoryMBSpecified)
                {
                    if (spec.memoryMB <= 0)
                        return new LocalizedMethodFault { fault = new InvalidArgument { invalidProperty = "memoryMB" }, localizedMessage = "A specified parameter was not correct: memoryMB" };
                    inventory.Set(vm, "config.hardware.memoryMB", (int)spec.memoryMB);
                    inventory.SetIfPresent(vm, "summary.config.memorySizeMB", (int)spec.memoryMB);
                }
                return null;
            });
        }

        /// <summary>
        /// priority, state and stateSpecified are ignored here, and pool is not checked for
        /// existence. In vSphere, a specified state makes the migration go ahead only when the
        /// machine is in that power state.
        /// </summary>
        public ManagedObjectReference MigrateVM_Task(ManagedObjectReference _this, ManagedObjectReference pool, ManagedObjectReference host, VirtualMachineMovePriority priority, VirtualMachinePowerState state, bool stateSpecified)
        {
            return RunTask(_this, (inventory, vm) =>
            {
                if (host != null)
                {
                    if (inventory.Find(host) == null)
                        return new LocalizedMethodFault { fault = new InvalidArgument { invalidProperty = "host" }, localizedMessage = "A specified parameter was not correct: host" };
                    SetHost(inventory, vm, host);
                }
                if (pool != null)
                    inventory.Set(vm, "resourcePool", pool);
                return null;
            });
        }

        /// <summary>
        /// spec.pool and priority are ignored here. vSphere also moves the machine into the
        /// resource pool that spec names.
        /// </summary>
        public ManagedObjectReference RelocateVM_Task(ManagedObjectReference _this, VirtualMachineRelocateSpec spec, VirtualMachineMovePriority priority, bool prioritySpecified)
        {
            return RunTask(_this, (inventory, vm) =>
            {
                if (spec.datastore != null)
                {
                    if (inventory.Find(spec.datastore) == null)
                        return new LocalizedMethodFault { fault = new InvalidArgument { invalidProperty = "datastore" }, localizedMessage = "A specified parameter was not correct: datastore" };
                    inventory.Set(vm, "datastore", new[] { spec.datastore });
                }
                if (spec.host != null)
                    SetHost(inventory, vm, spec.host);
                return null;
            });
        }

        public void UnregisterVM(ManagedObjectReference _this)
        {
            lock (Inventory.Sync)
            {
                Inventory inventory = Session();
                Existing(inventory, _this).Remove();
                inventory.Save();
            }
        }

        public ManagedObjectReference Destroy_Task(ManagedObjectReference _this)
        {
            lock (Inventory.Sync)
            {
                Inventory inventory = Session();
                XElement entity = Existing(inventory, _this);
                if (_this.type == "VirtualMachine" && PowerState(inventory, entity) != VirtualMachinePowerState.poweredOff)
                    return FinishedTask(_this, PowerStateFault(VirtualMachinePowerState.poweredOff, PowerState(inventory, entity)));
                entity.Remove();
                inventory.Save();
                return FinishedTask(_this, null);
            }
        }

        public ManagedObjectReference FindByUuid(ManagedObjectReference _this, ManagedObjectReference datacenter, string uuid, bool vmSearch, bool instanceUuid, bool instanceUuidSpecified)
        {
            lock (Inventory.Sync)
            {
                Inventory inventory = Session();
                string type = vmSearch ? "VirtualMachine" : "HostSystem";
                string property = vmSearch ? (instanceUuidSpecified && instanceUuid ? "config.instanceUuid" : "config.uuid") : "hardware.systemInfo.uuid";
                IEnumerable<XElement> scope = datacenter == null ? inventory.Objects : inventory.Descendants(Existing(inventory, datacenter));
                XElement found = scope.FirstOrDefault(o => Inventory.TypeOf(o) == type && string.Equals(inventory.Get(o, property) as string, uuid, StringComparison.OrdinalIgnoreCase));
                return found == null ? null : Inventory.ReferenceTo(found);
            }
        }

        public ManagedObjectReference DeleteDatastoreFile_Task(ManagedObjectReference _this, string name, ManagedObjectReference datacenter)
        {
            lock (Inventory.Sync)
            {
                Inventory inventory = Session();
                int end = name.IndexOf(']');
                string datastoreName = name.StartsWith("[", StringComparison.Ordinal) && end > 0 ? name.Substring(1, end - 1) : null;
                string file = end > 0 ? name.Substring(end + 1).Trim() : name;
                XElement datastore = inventory.Objects.FirstOrDefault(o => Inventory.TypeOf(o) == "Datastore" && (string)inventory.Get(o, "name") == datastoreName);
                var files = datastore == null ? null : (string[])inventory.Get(datastore, "files");
                if (files == null || !files.Contains(file))
                    return FinishedTask(_this, new LocalizedMethodFault { fault = new FileNotFound { file = name }, localizedMessage = string.Format("File {0} was not found", name) });

                inventory.Set(datastore, "files", files.Where(f => f != file).ToArray());
                inventory.Save();
                return FinishedTask(_this, null);
            }
        }

        public void CancelTask(ManagedObjectReference _this)
        {
            lock (Inventory.Sync)
            {
                Session();
                if (Inventory.FindTask(_this.Value) == null)
                    throw Fault("ManagedObjectNotFound", string.Format("The object {0} has already been deleted or has not been completely created", _this.Value));
                throw Fault("InvalidState", "The operation is not allowed in the current state.");
            }
        }

        private Inventory Connect()
        {
            Uri uri;
            IPAddress address;
            if (!Uri.TryCreate(Url, UriKind.Absolute, out uri))
                throw new WebException("Invalid URI: " + Url);
            if (!(uri.IsLoopback || (IPAddress.TryParse(uri.Host.Trim('[', ']'), out address) && IPAddress.IsLoopback(address))))
                throw new WebException("Unable to connect to the remote server", WebExceptionStatus.ConnectFailure);
            return Inventory.Open();
        }

        private Inventory Session()
        {
            Inventory inventory = Connect();
            RequireSession();
            return inventory;
        }

        private void RequireSession()
        {
            if (!loggedIn)
                throw Fault("NotAuthenticated", "The session is not authenticated.");
        }

        private ManagedObjectReference RunTask(ManagedObjectReference vmReference, Func<Inventory, XElement, LocalizedMethodFault> action)
        {
            lock (Inventory.Sync)
            {
                Inventory inventory = Session();
                XElement vm = Existing(inventory, vmReference);
                LocalizedMethodFault error = action(inventory, vm);
                if (error == null)
                    inventory.Save();
                return FinishedTask(vmReference, error);
            }
        }

        private static ManagedObjectReference FinishedTask(ManagedObjectReference entity, LocalizedMethodFault error)
        {
            string id = string.Format("task-{0}", ++taskCounter);
            Dictionary<string, object> task = Inventory.NewTask(id);
            task["info.key"] = id;
            task["info.entity"] = entity;
            task["info.state"] = error == null ? TaskInfoState.success : TaskInfoState.error;
            task["info.progress"] = 100;
            if (error != null)
                task["info.error"] = error;
            return new ManagedObjectReference { type = "Task", Value = id };
        }

        private static IEnumerable<KeyValuePair<string, object>> PropertiesOf(Inventory inventory, ManagedObjectReference reference)
        {
            if (reference.type == "Task")
            {
                Dictionary<string, object> task = Inventory.FindTask(reference.Value);
                return task == null ? Enumerable.Empty<KeyValuePair<string, object>>() : task.ToList();
            }

            if (reference.type == "PerformanceManager")
            {
                return new[]
                {
                    new KeyValuePair<string, object>("perfCounter", inventory.Counters.Select(c => new PerfCounterInfo
                    {
                        key = (int)c.Attribute("key"),
                        groupInfo = Description((string)c.Attribute("group")),
                        nameInfo = Description((string)c.Attribute("name")),
                        unitInfo = Description((string)c.Attribute("unit")),
                        rollupType = (PerfSummaryType)Enum.Parse(typeof(PerfSummaryType), (string)c.Attribute("rollup")),
                        level = (int?)c.Attribute("level") ?? 1,
                        levelSpecified = true
                    }).ToArray()),
                    new KeyValuePair<string, object>("historicalInterval", Intervals(inventory).ToArray())
                };
            }

            XElement obj = inventory.Find(reference);
            return obj == null ? Enumerable.Empty<KeyValuePair<string, object>>() : inventory.Properties(obj);
        }

        private static IEnumerable<PerfInterval> Intervals(Inventory inventory)
        {
            return inventory.Intervals.Select(i => new PerfInterval
            {
                key = (int)i.Attribute("key"),
                samplingPeriod = (int)i.Attribute("samplingPeriod"),
                name = (string)i.Attribute("name"),
                length = (int?)i.Attribute("length") ?? 0,
                level = (int?)i.Attribute("level") ?? 1,
                levelSpecified = true,
                enabled = (bool?)i.Attribute("enabled") ?? true
            });
        }

        private static ElementDescription Description(string key)
        {
            return new ElementDescription { key = key, label = key, summary = key };
        }

        private static bool IsBuiltIn(ManagedObjectReference reference)
        {
            return reference.type == "Task" || reference.type == "PerformanceManager";
        }

        private static bool IsOfType(string objectType, string wantedType)
        {
            if (objectType == wantedType)
                return true;
            if (objectType == "ClusterComputeResource" && wantedType == "ComputeResource")
                return true;
            return wantedType == "ManagedEntity" && objectType != "Task" && objectType != "PerformanceManager";
        }

        private static XElement Existing(Inventory inventory, ManagedObjectReference reference)
        {
            XElement obj = inventory.Find(reference);
            if (obj == null)
                throw Fault("ManagedObjectNotFound", string.Format("The object {0} has already been deleted or has not been completely created", reference == null ? null : reference.Value));
            return obj;
        }

        private static VirtualMachinePowerState PowerState(Inventory inventory, XElement vm)
        {
            object state = inventory.Get(vm, "runtime.powerState");
            return state is VirtualMachinePowerState ? (VirtualMachinePowerState)state : VirtualMachinePowerState.poweredOff;
        }

        private static void SetPowerState(Inventory inventory, XElement vm, VirtualMachinePowerState state)
        {
            inventory.Set(vm, "runtime.powerState", state);
            inventory.SetIfPresent(vm, "summary.runtime.powerState", state);
        }

        private static void SetHost(Inventory inventory, XElement vm, ManagedObjectReference host)
        {
            inventory.Set(vm, "runtime.host", host);
            inventory.SetIfPresent(vm, "summary.runtime.host", host);
        }

        private static LocalizedMethodFault PowerStateFault(VirtualMachinePowerState requested, VirtualMachinePowerState existing)
        {
            return new LocalizedMethodFault
            {
                fault = new InvalidPowerState { requestedState = requested, requestedStateSpecified = true, existingState = existing },
                localizedMessage = string.Format("The attempted operation cannot be performed in the current state ({0}).", existing)
            };
        }

        private static IEnumerable<VirtualMachineSnapshotTree> Flatten(IEnumerable<VirtualMachineSnapshotTree> trees)
        {
            foreach (VirtualMachineSnapshotTree tree in trees)
            {
                yield return tree;
                foreach (VirtualMachineSnapshotTree child in Flatten(tree.childSnapshotList ?? new VirtualMachineSnapshotTree[0]))
                    yield return child;
            }
        }

        private static VirtualMachineSnapshotTree[] Remove(VirtualMachineSnapshotTree[] trees, string id, bool removeChildren,
            ManagedObjectReference parent, ManagedObjectReference current, ref ManagedObjectReference newCurrent)
        {
            var remaining = new List<VirtualMachineSnapshotTree>();
            foreach (VirtualMachineSnapshotTree tree in trees)
            {
                if (tree.snapshot.Value == id)
                {
                    bool currentInside = current != null && Flatten(new[] { tree }).Any(s => s.snapshot.Value == current.Value);
                    if (removeChildren)
                    {
                        if (currentInside)
                            newCurrent = parent;
                    }
                    else
                    {
                        if (current != null && current.Value == id)
                            newCurrent = parent;
                        remaining.AddRange(tree.childSnapshotList ?? new VirtualMachineSnapshotTree[0]);
                    }
                    continue;
                }

                if (tree.childSnapshotList != null)
                {
                    VirtualMachineSnapshotTree[] children = Remove(tree.childSnapshotList, id, removeChildren, tree.snapshot, current, ref newCurrent);
                    tree.childSnapshotList = children.Length == 0 ? null : children;
                }
                remaining.Add(tree);
            }
            return remaining.ToArray();
        }

        private static ManagedObjectReference Reference(string type, string id)
        {
            return new ManagedObjectReference { type = type, Value = id };
        }

        private static SoapException Fault(string faultName, string message)
        {
            var document = new XmlDocument();
            XmlNode detail = document.CreateNode(XmlNodeType.Element, SoapException.DetailElementName.Name, SoapException.DetailElementName.Namespace);
            detail.AppendChild(document.CreateElement(faultName + "Fault", "urn:vim25"));
            return new SoapException(message, SoapException.ServerFaultCode, string.Empty, detail);
        }
    }
}
