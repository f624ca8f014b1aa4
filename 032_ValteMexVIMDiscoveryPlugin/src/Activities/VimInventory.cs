/*
 * Runs the inventory step that follows VMware detection, on endpoints whose vSphere protocol
 * logged in and that carry the vSphere feature. Execute formats the stored service URI with the
 * endpoint address. It then fills the feature with vCenter information or, for an ESX host, with
 * the host's addresses, unless console addresses are already present. When hops remain, it reads
 * hosts and virtual machines from the service and turns their IP addresses into new endpoints,
 * each with one hop fewer. ESX children produced from a vCenter are marked as already expanded, so
 * their own inventory does not list the same machines again. ParseAddress and ValidateAddresses
 * drop strings that are not IP addresses.
 */
namespace ValteMex.VIM.DiscoveryPlugin.Activities
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;

    using Logging;
    using Orion.Core.Common;
    using ValteMex.Common.Collections;
    using Orion.Discovery.Contract;
    using Orion.Discovery.Contract.Enums;
    using Orion.Discovery.Contract.Inventory;
    using VIM.Contract.Model;
    using VIM.VMware.Jobs.VMwareService;
    using VIM.VMware.Util.VMwareEntities;

    /// <summary>
    /// Discovery step - collects data about virtual machines on ESX and device login hints.
    /// </summary>
    public class VimInventory : InventoryStep
    {
        private static readonly Log Log = new Log();

        /// <summary>
        /// Determines whether this instance should execute on the specified endpoint.
        /// </summary>
        /// <param name="endpoint">The endpoint.</param>
        /// <returns>
        /// <c>true</c> if this instance should execute on the specified endpoint; otherwise, <c>false</c>.
        /// </returns>
        public override bool ShouldExecute(DiscoveredEndpoint endpoint)
        {
            VMwareVSphereServiceModel protocol = endpoint.GetFirstProtocolOfType<VMwareVSphereServiceModel>();
            VMwareVSphereDeviceModel feature = endpoint.GetFirstFeatureOfType<VMwareVSphereDeviceModel>();
            
            Log.DebugFormat("VIM inventory phase - should execute on {0}.", endpoint.ToText());
            // A dead endpoint is recorded as Skipped. An endpoint that is alive but lacks a
            // logged-in protocol or the feature returns false without any activity result.
            if (!endpoint.IsAlive)
            {
                Log.DebugFormat("VIM inventory - endpoint {0} skipped because IsAlive = false.", endpoint.ToText());
                endpoint.AddActivityResult(new ActivityResultBase
                {
                    ActivityType = GetType(),
                    Message = "VIM inventory - endpoint not alive.",
                    Outcome = DiscoveryOutcome.Skipped,
                });
                return false;
            }

            // SuccessfullyLogged, not just SuccessfullyConnected, is required because every reader
            // call in Execute passes the stored username and password. The null checks here are
            // what let Execute use both objects without checking them.
            return protocol != null && protocol.SuccessfullyLogged && feature != null;
        }

        /// <summary>
        /// Gets the target element.
        /// </summary>
        /// <param name="endpoint">The endpoint.</param>
        /// <returns>The target element.</returns>
        protected override DiscoveredElement GetTargetElement(DiscoveredEndpoint endpoint)
        {
            return endpoint;
        }

        /// <summary>
        /// Performs the inventory of the ESX host discovered in detection phase.
        /// </summary>
        /// <param name="activityContext">The activity context.</param>
        /// <param name="endpoint">The endpoint.</param>
        protected override void Execute(ActivityContext activityContext, DiscoveredEndpoint endpoint)
        {
            Log.DebugFormat("VIM inventory phase start on {0}.", endpoint.IPAddress);
            
            VMwareVSphereServiceModel serviceInfo = endpoint.GetFirstProtocolOfType<VMwareVSphereServiceModel>();
            VMwareVSphereDeviceModel featureInfo = endpoint.GetFirstFeatureOfType<VMwareVSphereDeviceModel>();

            VimDiscoveryPluginJobDescription cfg = activityContext.ConfigurationManager.GetJobDescription<VimDiscoveryPluginJobDescription>();

            // A template with a {0} placeholder becomes the URI for this endpoint. The address is
            // converted by IPAddressHelper.ToStringIpForUri before it is inserted.
            string currentUri = string.Format(serviceInfo.Uri, IPAddressHelper.ToStringIpForUri(endpoint.IPAddress));

            // An IsESX of null matches neither branch. In that case no extra data is read and no
            // children are generated later, though the hop check still runs.
            if (featureInfo.IsESX == false)
            { // discovered a VCenter directly
                featureInfo.VCenterInfo = VMwareEntityReader.ReadVCenterInfo(currentUri, cfg.ProbeTimeout, serviceInfo.Username, serviceInfo.Password);
                Log.DebugFormat("Endpoint IP: {0}, {1}", endpoint.IPAddress, featureInfo.VCenterInfo);
            }
            else if (featureInfo.IsESX == true)
            {
                // Host addresses are read only when no console addresses are held yet. A feature
                // that already has them, such as one created by GenerateEsxHosts from a vCenter,
                // is left unchanged.
                if (featureInfo.IpAddressesForConsole == null || !featureInfo.IpAddressesForConsole.Any())
                {
                    VMwHostSystem firstSystem = null;
                    // Unlike the other reader calls in this method, an exception here is logged
                    // and swallowed. Execution then continues to the hop check with the feature
                    // unchanged.
                    try
                    {
                        firstSystem = VMwareEntityReader.ReadEsxHosts(currentUri, cfg.ProbeTimeout, serviceInfo.Username, serviceInfo.Password).FirstOrDefault();
                    }
                    catch (System.Exception e)
                    {
                        Log.Warn("Unable to contact discovered host to gather additional information.", e);
                    }

                    if (firstSystem != null)
                    {
                        List<string> consoleAddressesForEsxHost = VMwareEntityReader.GetConsoleAddressesForEsxHost(firstSystem);
                        List<string> addressesForEsxHost = VMwareEntityReader.GetAddressesForEsxHost(firstSystem);

                        List<IPAddress> validAddressesList = ValidateAddresses(addressesForEsxHost);
                        List<IPAddress> validConsoleAddressesList = ValidateAddresses(consoleAddressesForEsxHost);

                        // IpAddresses keeps every reported string, including ones that fail to
                        // parse. The two lists built by ValidateAddresses hold only parsed
                        // addresses.
                        featureInfo.IpAddresses = addressesForEsxHost;
                        featureInfo.IpAddressesValid = validAddressesList;
                        featureInfo.IpAddressesForConsole = validConsoleAddressesList;

                        featureInfo.ParentVcenterIP = firstSystem.ManagementServerIp;
                    }
                }
            }

            // With zero or fewer hops left, execution stops before hosts or machines are read, so
            // no child endpoints are created. The data gathered above is still kept on the
            // feature.
            if (endpoint.HopLeftCount <= 0)
            {
                Log.DebugFormat("VIM inventory - not enough hops left. Skipping child discovery.");
                return;
            }

            if (featureInfo.IsESX == true)
            {
                Log.Debug("VIM inventory - ESX server.");
                endpoint.AddActivityResult(new ActivityResultBase
                {
                    ActivityType = GetType(),
                    Message = "VIM inventory - ESX server found.",
                    Outcome = DiscoveryOutcome.Success
                });

                // GenerateEsxHosts sets SubItemsAlreadyGenerated on the ESX endpoints it creates
                // from a vCenter. The vCenter run has already added those hosts' virtual machines,
                // so they are not read again here.
                if (!featureInfo.SubItemsAlreadyGenerated)
                {
                    // Children get one hop fewer than this endpoint. For example, with
                    // HopLeftCount 2 each child starts at 1; with 1, children start at 0, which
                    // stops their own child discovery at the hop check.
                    int hopLeftCount = endpoint.HopLeftCount - 1;

                    SWTuple<List<VMwHostSystem>, List<VMwVirtualMachine>> hostsAndMachines =
                        VMwareEntityReader.ReadEsxHostsAndVirtualMachines(currentUri, cfg.ProbeTimeout, serviceInfo.Username, serviceInfo.Password);

                    if (hostsAndMachines != null)
                    {
                        var hosts = hostsAndMachines.Item1;
                        if (hosts != null && hosts.Count > 0)
                        {
                            Log.DebugFormat("VIM inventory phase - found IP addresses for ESX on {0}.", endpoint.IPAddress);
                            // Only the first host is used, and its address list replaces whatever
                            // IpAddresses held before.
                            List<string> allStringAddressesForEsxHost = VMwareEntityReader.GetAddressesForEsxHost(hosts[0]);
                            featureInfo.IpAddresses = allStringAddressesForEsxHost;
                        }

                        // With scope extension disabled, the host addresses above are still
                        // refreshed, but no virtual machine endpoints are added.
                        if (!activityContext.DiscoveryFlags.DisableScopeExtension)
                        {
                            var machines = hostsAndMachines.Item2;
                            if (machines != null && machines.Count > 0)
                            {
                                // GenerateVirtualMachines returns a deferred query. Count() and
                                // the foreach below each run the whole parse-and-create chain, so
                                // the endpoints added are new objects, not the ones counted.
                                IEnumerable<DiscoveredEndpoint> childEndpoints = GenerateVirtualMachines(machines, hopLeftCount);
                                endpoint.AddActivityResult(new ActivityResultBase
                                {
                                    ActivityType = GetType(),
                                    Message = string.Format("VIM inventory - {0} new endpoints added.", childEndpoints.Count()),
                                    Outcome = DiscoveryOutcome.Success
                                });

                                foreach (DiscoveredEndpoint childEndpoint in childEndpoints)
                                {
                                    activityContext.NewEndPoints.AddNewEndpoint(childEndpoint);
                                }
                            }
                        }
                    }
                }
            }
            else if (featureInfo.IsESX == false)
            {
                endpoint.AddActivityResult(new ActivityResultBase
                {
                    ActivityType = GetType(),
                    Message = "VIM inventory - vCenter server found.",
                    Outcome = DiscoveryOutcome.Success
                });

                // A vCenter yields both hosts and virtual machines. Hosts become ESX endpoints
                // that carry this endpoint's address as their parent vCenter, and both lists are
                // merged before reporting.
                if (!activityContext.DiscoveryFlags.DisableScopeExtension)
                {
                    int hopLeftCount = endpoint.HopLeftCount - 1;
                    SWTuple<List<VMwHostSystem>, List<VMwVirtualMachine>> hostsAndMachines =
                        VMwareEntityReader.ReadEsxHostsAndVirtualMachines(currentUri, cfg.ProbeTimeout, serviceInfo.Username, serviceInfo.Password);

                    if (hostsAndMachines != null)
                    {
                        List<DiscoveredEndpoint> endpoints = new List<DiscoveredEndpoint>();

                        var hosts = hostsAndMachines.Item1;
                        if (hosts != null && hosts.Count > 0)
                        {
                            string parentVCenterIP = endpoint.IPAddress.ToString();
                            var generateEsxHosts = GenerateEsxHosts(hosts, hopLeftCount, parentVCenterIP);
                            endpoints.AddRange(generateEsxHosts);
                        }
                        var machines = hostsAndMachines.Item2;
                        if (machines != null && machines.Count > 0)
                        {
                            var newEndpoints = GenerateVirtualMachines(machines, hopLeftCount);
                            endpoints.AddRange(newEndpoints);
                        }

                        // This count includes any children that the address check below then
                        // skips.
                        endpoint.AddActivityResult(new ActivityResultBase
                        {
                            ActivityType = GetType(),
                            Message = string.Format("VIM inventory - {0} new endpoints added.", endpoints.Count()),
                            Outcome = DiscoveryOutcome.Success
                        });

                        foreach (DiscoveredEndpoint childEndpoint in endpoints)
                        {
                            // Skips a child whose address equals this vCenter's own, for example a
                            // guest that reports the vCenter's address, so the vCenter endpoint is
                            // not added a second time.
                            if (!childEndpoint.IPAddress.Equals(endpoint.IPAddress))
                            {
                                activityContext.NewEndPoints.AddNewEndpoint(childEndpoint);
                            }
                        }
                    }
                }
            }

            Log.DebugFormat("VIM inventory phase end on {0}.", endpoint.IPAddress);
        }

        private static List<IPAddress> ValidateAddresses(IEnumerable<string> addresses)
        {
            return
                addresses
                .Select(item => ParseAddress(item))
                .Where(item => item != null)
                .ToList();
        }

        /// <summary>
        /// Creates at most one endpoint per host, and skips a host that has no valid console or
        /// vNIC address. The attached feature carries the host's full address lists and
        /// SubItemsAlreadyGenerated, so the child's own inventory does not read virtual machines
        /// again.
        /// </summary>
        private static IEnumerable<DiscoveredEndpoint> GenerateEsxHosts(IEnumerable<VMwHostSystem> hosts, int hopCount, string parentVCenterIP)
        {
            List<DiscoveredEndpoint> result = new List<DiscoveredEndpoint>();
            foreach (VMwHostSystem host in hosts)
            {
                // just add one of the addresses to the network
                var allAddresses = VMwareEntityReader.GetAddressesForEsxHost(host);
                var consoleAddresses = VMwareEntityReader.GetConsoleAddressesForEsxHost(host);
                var vNicAddresses = VMwareEntityReader.GetVnicAddressesForEsxHost(host);
                var validAddressesList = ValidateAddresses(allAddresses);
                var validConsoleAddressesList = ValidateAddresses(consoleAddresses);
                var validVNicAddressesList = ValidateAddresses(vNicAddresses);

                // Console addresses take precedence over vNIC addresses. For example, with no
                // valid console address and vNIC addresses a and b, only a is used.
                IEnumerable<IPAddress> anAddress = validConsoleAddressesList.Concat(validVNicAddressesList).Take(1);
                foreach (var anIpAddress in anAddress)
                {
                    var childEndpoint = CreateEndpointFromIpAddress(anIpAddress, hopCount);
                    var esxHost = new VMwareVSphereDeviceModel
                    {
                        IpAddresses = allAddresses,
                        IpAddressesValid = validAddressesList,
                        IpAddressesForConsole = validConsoleAddressesList,
                        IsESX = true,
                        ParentVcenterIP = parentVCenterIP,
                        ProductName = host.ProductName,
                        ProductVersion = host.ProductVersion,
                        SubItemsAlreadyGenerated = true
                    };

                    childEndpoint.Features.Add(esxHost);
                    result.Add(childEndpoint);
                }
            }
            return result;
        }

        /// <summary>
        /// Each guest can contribute several endpoints, one per parseable address. The query is
        /// deferred and builds fresh endpoint objects every time it is enumerated.
        /// </summary>
        private static IEnumerable<DiscoveredEndpoint> GenerateVirtualMachines(IEnumerable<VMwVirtualMachine> machines, int hopCount)
        {
            IEnumerable<DiscoveredEndpoint> result =
                machines
                .SelectMany(VMwareEntityReader.GetAddressesForGuest)
                .Select(ParseAddress)
                .Where(item => item != null)
                .Select(item => CreateEndpointFromIpAddress(item, hopCount));
            return result;
        }

        /// <summary>
        /// Returns null instead of throwing, so callers can filter out bad entries with a null
        /// check. IPAddress.TryParse accepts both IPv4 and IPv6 text.
        /// </summary>
        private static IPAddress ParseAddress(string address)
        {
            if (string.IsNullOrEmpty(address))
            {
                return null;
            }

            IPAddress result;
            if (IPAddress.TryParse(address, out result))
            {
                return result;
            }

            return null;
        }

        /// <summary>
        /// The address text is passed to the DiscoveredEndpoint constructor, and the parsed address
        /// is also set on IPAddress. ForceNextIteration is set on every child this class generates.
        /// </summary>
        internal static DiscoveredEndpoint CreateEndpointFromIpAddress(IPAddress address, int hopLeftCount)
        {
            DiscoveredEndpoint result = new DiscoveredEndpoint(address.ToString());
            result.IPAddress = address;
            result.HopLeftCount = hopLeftCount;
            result.ForceNextIteration = true;
            return result;
        }
    }
}
