/*
 * Reads entities from a VMware vSphere API endpoint and extracts IP addresses from hosts and
 * guests. Each read method opens a Vim25 connection and returns null if login fails. Otherwise it
 * fetches the properties of the requested classes in one recursive content query through
 * ReadPropertiesForObjects and then disconnects in a finally block. VMwareLoadEntityInfo turns the
 * fetched objects into typed host and virtual machine lists. The address helpers flatten IPv4,
 * IPv6 and guest NIC addresses into strings that are distinct regardless of case. ReadVCenterInfo
 * instead reads the instance UUID and three named options into a VMwareVCenterInfo.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Common.Collections;
using ValteMex.Logging;
using ValteMex.VIM.Common;
using ValteMex.VIM.Common.VMWareAPI;
using ValteMex.VIM.Contract;
using ValteMex.VIM.Contract.Model;
using ValteMex.VIM.VMware.Util.VMwareEntities;
using ValteMex.VIM.VMware.Util.VMwareService;
using Vim25Api;

#endregion Imports

namespace ValteMex.VIM.VMware.Jobs.VMwareService
{
    public static class VMwareEntityReader
    {
        private static readonly Log log = new Log();

        #region Public Methods

        /// <summary>
        /// The host must not be null, because its NIC arrays are read directly. A host with neither
        /// NIC array yields an empty list.
        /// </summary>
        public static List<string> GetAddressesForEsxHost(VMwHostSystem host)
        {
            List<string> ret = new List<string>();
            HostVirtualNic[] normalVniceList = host.Vnic ?? new HostVirtualNic[0];
            HostVirtualNic[] consoleVnicList = host.ConsoleVnic ?? new HostVirtualNic[0];
            foreach (HostVirtualNic vnic in normalVniceList.Concat(consoleVnicList))
            {
                IEnumerable<string> addresses = GetIpAddressesFromEsxVnic(vnic).Select(item => item.IPAddressAsString);
                ret.AddRange(addresses);
            }

            List<string> consoleAddresses = GetConsoleAddressesForEsxHost(host);
            List<string> vnicAddresses = GetVnicAddressesForEsxHost(host);

            return consoleAddresses.Concat(vnicAddresses).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
        }

        /// <summary>
        /// Only console addresses.
        /// </summary>
        /// <param name="host"></param>
        /// <returns></returns>
        public static List<string> GetConsoleAddressesForEsxHost(VMwHostSystem host)
        {
            List<string> ret = new List<string>();

            var consoleVnic = host.ConsoleVnic;
            // A null console NIC array means the host has no console addresses, so the result is
            // empty rather than null.
            if (consoleVnic == null)
                return ret;

            foreach (HostVirtualNic vnic in consoleVnic)
            {
                IEnumerable<string> addresses = GetIpAddressesFromEsxVnic(vnic).Select(item => item.IPAddressAsString);
                ret.AddRange(addresses);
            }

            // Distinct keeps the first spelling of each address, compared regardless of case, so
            // NIC order is preserved.
            return ret.Distinct(StringComparer.OrdinalIgnoreCase).ToList();
        }

        /// <summary>
        /// Only vnic addresses.
        /// </summary>
        /// <param name="host"></param>
        /// <returns></returns>
        public static List<string> GetVnicAddressesForEsxHost(VMwHostSystem host)
        {
            List<string> ret = new List<string>();

            // With no vNIC array the method returns an empty list, which lets callers concatenate
            // results without null checks.
            if (host.Vnic == null)
                return ret;

            foreach (HostVirtualNic vnic in host.Vnic)
            {
                IEnumerable<string> addresses = GetIpAddressesFromEsxVnic(vnic).Select(item => item.IPAddressAsString);
                ret.AddRange(addresses);
            }

            return ret.Distinct(StringComparer.OrdinalIgnoreCase).ToList();
        }

        public static List<string> GetAddressesForGuest(VMwVirtualMachine guest)
        {
            List<string> ret = new List<string>();

            // The primary address goes in unchecked ahead of the NIC addresses, so it stays first
            // after de-duplication.
            ret.Add(guest.IPAddress);

            GuestNicInfo[] netInfoList = guest.NetworkInfo;
            // A guest with no network info returns only its primary address.
            if (netInfoList != null)
            {
                foreach (GuestNicInfo netInfo in netInfoList)
                {
                    IEnumerable<string> addresses = GetIpAddressesFromGuestVnic(netInfo).Select(item => item.IPAddressAsString);
                    ret.AddRange(addresses);
                }
            }

            return ret.Distinct(StringComparer.OrdinalIgnoreCase).ToList();
        }

        /// <summary>
        /// Returns null when login fails. Exceptions from Connect other than a login failure
        /// propagate to the caller.
        /// </summary>
        public static SWTuple<List<VMwHostSystem>, List<VMwVirtualMachine>> ReadEsxHostsAndVirtualMachines(string url, int timeout, string userName, string password)
        {
            log.DebugFormat("Starting read ESX hosts and virtual machines from {0}", url);
            VMwareVim25Connection connection = new VMwareVim25Connection("ServiceInstance");
            try
            {
                connection.Connect(timeout, url, userName, password);
            }
            catch (VmwareLoginFailedException exception)
            {
                log.Error(string.Format("Reading ESX hosts and virtual machines from {0} failed", url), exception);
                return null;
            }

            // The finally block is entered only after a successful connect, so Disconnect runs
            // whether reading succeeds or throws.
            try
            {
                // One query covers both types. Both loaders then read the same provider, and that
                // provider returns a list already filled, so the server is queried only once.
                Func<IEnumerable<VMwareObject>> provider = ReadPropertiesForObjects(connection, new Type[]
                                                             {
                                                                 typeof(VMwHostSystem), typeof(VMwVirtualMachine)
                                                             });

                if (provider == null)
                {
                    log.ErrorFormat("Cannot get provider for VMware objects.");
                    return null;
                }

                VMwareLoadEntityInfo<VMwHostSystem> hostInfo = new VMwareLoadEntityInfo<VMwHostSystem>("HostSystem", provider);
                List<VMwHostSystem> hostSystems = hostInfo.GetEntities();
                log.DebugFormat("Loaded {0} of ESX hosts.", hostSystems.Count);

                VMwareLoadEntityInfo<VMwVirtualMachine> virtualMachineInfo = new VMwareLoadEntityInfo<VMwVirtualMachine>("VirtualMachine", provider);
                List<VMwVirtualMachine> virtualMachines = virtualMachineInfo.GetEntities();
                log.DebugFormat("Loaded {0} of virtual machines.", virtualMachines.Count);

                // Each list holds only what its loader picks from the shared object list, and the
                // counts are logged just above.
                return SWTuple.Create(hostSystems, virtualMachines);
            }
            finally
            {
                connection.Disconnect();
            }
        }

        /// <summary>
        /// read only ESX hosts from esx api
        /// </summary>
        /// <param name="url"></param>
        /// <param name="timeout"></param>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static List<VMwHostSystem> ReadEsxHosts(string url, int timeout, string userName, string password)
        {
            log.DebugFormat("Starting read ESX hosts and virtual machines from {0}", url);
            VMwareVim25Connection connection = new VMwareVim25Connection("ServiceInstance");
            try
            {
                connection.Connect(timeout, url, userName, password);
            }
            catch (VmwareLoginFailedException exception)
            {
                log.Error(string.Format("Reading ESX hosts from {0} failed", url), exception);
                // A login failure yields null, so callers must tell that apart from an empty host
                // list.
                return null;
            }

            try
            {
                Func<IEnumerable<VMwareObject>> provider = ReadPropertiesForObjects(connection, new Type[]
                                                             {
                                                                 typeof(VMwHostSystem)
                                                             });

                if (provider == null)
                {
                    log.ErrorFormat("Cannot get provider for VMware objects.");
                    return null;
                }

                VMwareLoadEntityInfo<VMwHostSystem> hostInfo = new VMwareLoadEntityInfo<VMwHostSystem>("HostSystem", provider);
                List<VMwHostSystem> hostSystems = hostInfo.GetEntities();
                log.DebugFormat("Loaded {0} of ESX hosts.", hostSystems.Count);

                return hostSystems;
            }
            finally
            {
                connection.Disconnect();
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// The vnic, its spec and spec.ip must not be null, because all three are dereferenced
        /// without checks. The IPv4 address is added first, followed by the IPv6 addresses in array
        /// order.
        /// </summary>
        private static IList<IPAddressStorage> GetIpAddressesFromEsxVnic(HostVirtualNic vnic)
        {
            List<IPAddressStorage> ips = new List<IPAddressStorage>();

            // add ipv4
            if (!string.IsNullOrEmpty(vnic.spec.ip.ipAddress))
            {
                string ipAddr = vnic.spec.ip.ipAddress;
                ips.Add(IPAddressStorage.ParseIPAddress(ipAddr));
            }

            // add ipv6
            if (vnic.spec.ip.ipV6Config != null && vnic.spec.ip.ipV6Config.ipV6Address != null)
            {
                // IPv6 entries whose address is null or empty are skipped before parsing, so only
                // real addresses are parsed.
                IEnumerable<IPAddressStorage> addresses = vnic.spec.ip.ipV6Config.ipV6Address.Select(item => item.ipAddress)
                   .Where(item => !string.IsNullOrEmpty(item))
                   .Select(item => IPAddressStorage.ParseIPAddress(item));

                ips.AddRange(addresses);
            }

            return ips;
        }

        /// <summary>
        /// Merges the NIC's flat ipAddress array with the ipConfig entries, in that order. Null or
        /// empty strings are removed before parsing. Duplicates are kept here and removed later by
        /// GetAddressesForGuest.
        /// </summary>
        private static IList<IPAddressStorage> GetIpAddressesFromGuestVnic(GuestNicInfo guestNic)
        {
            List<string> ips = new List<string>();

            if (guestNic.ipAddress != null)
                ips.AddRange(guestNic.ipAddress);

            if (guestNic.ipConfig != null && guestNic.ipConfig.ipAddress != null)
            {
                IEnumerable<string> addresses = guestNic.ipConfig.ipAddress.Select(item => item.ipAddress);
                ips.AddRange(addresses);
            }

            return ips.Where(item => !string.IsNullOrEmpty(item)).Select(item => IPAddressStorage.ParseIPAddress(item)).ToList();
        }

        /// <summary>
        /// Builds one property path row per requested type and runs a single recursive content
        /// retrieval. It then converts every well-formed ObjectContent into a VMwareObject and
        /// returns a function over that finished list.
        /// </summary>
        private static Func<IEnumerable<VMwareObject>> ReadPropertiesForObjects(VMwareVim25Connection connection, Type[] types)
        {
            string[][] allProperties = new string[types.Length][];

            for (int i = 0; i < types.Length; i++)
            {
                // Each row starts with the class name, followed by the class's properties; for
                // example, a class named N with properties p1 and p2 gives the row [N, p1, p2],
                // which is why the capacity is 1 plus the property count.
                VMwareClassDescription classDescription = new VMwareClassDescription(types[i], VmwareApiVersion.VmwareNotSpecified);
                List<string> properties = new List<string>(1 + classDescription.Properties.Count);
                properties.Add(classDescription.ClassName);
                properties.AddRange(classDescription.Properties);

                allProperties[i] = properties.ToArray();
            }

            VmwareVim25ServiceUtil service = new VmwareVim25ServiceUtil(connection);

            // The query runs here and not when the returned function is invoked, so invoking that
            // function repeatedly returns the same list with no new server calls.
            ObjectContent[] objectContents = service.GetContentsRecursively(null, null, allProperties, true);

            List<VMwareObject> objects = new List<VMwareObject>();

            if (objectContents != null)
            {
                foreach (ObjectContent objectContent in objectContents)
                {
                    // Content with a null entry, object, type, value or property set is logged and
                    // skipped, so the result can hold fewer objects than the query returned.
                    if (objectContent == null)
                        log.Warn("A 'content' value in 'objectContents' array is null.");
                    else if (objectContent.obj == null)
                        log.Warn("A 'content.obj' value in 'objectContents' array is null.");
                    else if (objectContent.obj.type == null)
                        log.Warn("A 'content.obj.type' value in 'objectContents' array is null.");
                    else if (objectContent.obj.Value == null)
                        log.Warn("A 'content.obj.Value' value in 'objectContents' array is null.");
                    else if (objectContent.propSet == null)
                        log.WarnFormat("A 'content.propSet' value in 'objectContents' array is null for content.obj = '{0}' ({1}).", objectContent.obj.Value, objectContent.obj.type);
                    else
                    {
                        List<VMwarePropertyValue> values = new List<VMwarePropertyValue>();

                        foreach (DynamicProperty propertyContent in objectContent.propSet)
                        {
                            // A property with a null name is skipped with a warning, and the
                            // object is still added with its remaining properties.
                            if (propertyContent.name != null)
                            {
                                values.Add(new VMwarePropertyValue
                                               {
                                                   Property = propertyContent.name,
                                                   Value = propertyContent.val,
                                               });
                            }
                            else
                            {
                                log.WarnFormat("A 'content.propSet.name' value in 'objectContents' array is null for content.obj = '{0}' ({1}).", objectContent.obj.Value, objectContent.obj.type);
                            }
                        }

                        // Stays empty, because this method collects only property values.
                        List<VMwarePerformanceCounterValue> performanceCounterValues = new List<VMwarePerformanceCounterValue>();

                        VMwareObject vmWareObject = new VMwareObject
                                                        {
                                                            ClassName = objectContent.obj.type,
                                                            Value = objectContent.obj.Value,
                                                            Properties = values,
                                                            PerformanceCounterValues = performanceCounterValues
                                                        };
                        objects.Add(vmWareObject);
                    }
                }
            }
            else
            {
                log.Warn("Result 'objectContents' is null.");
            }

            // Returns a non-null function even when the query returned null, in which case
            // invoking it yields an empty list.
            return () => objects;
        }

        #endregion Private Methods

        #region Virtual Center

        /// <summary>
        /// Reads a VCenter info.
        /// </summary>
        /// <param name="url">
        /// The url.
        /// </param>
        /// <param name="timeout">
        /// The timeout.
        /// </param>
        /// <param name="userName">
        /// The user name.
        /// </param>
        /// <param name="password">
        /// The password.
        /// </param>
        /// <returns>
        /// A <see cref="VMwareVCenterInfo"/> which contains GUID, instance name and API URL or NULL.
        /// </returns>
        public static VMwareVCenterInfo ReadVCenterInfo(string url, int timeout, string userName, string password)
        {
            log.DebugFormat("Starting read VCenter details from {0}", url);
            VMwareVim25Connection connection = new VMwareVim25Connection("ServiceInstance");
            try
            {
                connection.Connect(timeout, url, userName, password);
            }
            catch (VmwareLoginFailedException)
            {
                // Only a login failure returns null. Once connected, the method always returns an
                // info object, even if later reads fail.
                log.ErrorFormat("Reading VCenter details from {0} failed", url);
                return null;
            }

            Guid uuid = Guid.Empty;
            string vName = null;
            string apiUrl = null;
            string wsUrl = null;

            try
            {
                // An instance UUID that cannot be parsed becomes Guid.Empty, so parsing never
                // aborts the read.
                if (!Guid.TryParse(connection.ServiceContent.about.instanceUuid, out uuid))
                {
                    log.DebugFormat("Unable to parse VCenter instance uuid '{0}'", connection.ServiceContent.about.instanceUuid);
                    uuid = Guid.Empty;
                }

                // Keys are lowercased before matching, so the case of option names does not
                // matter. A value that is not a string becomes null through the as cast, and other
                // keys are ignored.
                foreach (var option in new VmwareVim25ServiceUtil(connection).QueryOptions("VirtualCenter."))
                {
                    switch (option.key.ToLower())
                    {
                        case "virtualcenter.instancename":
                            vName = option.value as string;
                            break;

                        case "virtualcenter.vimapiurl":
                            apiUrl = option.value as string;
                            break;

                        case "virtualcenter.vimwebservicesurl":
                            wsUrl = option.value as string;
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                // Errors here are logged but not thrown. Values read before the error are kept and
                // the rest stay null or empty.
                log.Error("Unable to load VCenter info.", e);
            }
            finally
            {
                connection.Disconnect();
            }

            // For example, if QueryOptions throws after the UUID parsed, the result carries that
            // UUID with a null name and null URLs.
            return new VMwareVCenterInfo
                       {
                           Uuid = uuid,
                           InstanceName = vName,
                           ApiUrl = apiUrl,
                           WebServicesUrl = wsUrl
                       };
        }

        #endregion Virtual Center
    }
}
