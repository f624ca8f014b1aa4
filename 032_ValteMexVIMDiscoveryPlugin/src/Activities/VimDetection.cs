/*
 * Runs the VMware detection step of discovery for one endpoint. Execute reads the plugin job
 * description from the activity context and hands it, with the endpoint, to InternalExecute,
 * passing DoProbe as the probe delegate. InternalExecute returns early with a Success result when
 * VIM discovery is switched off. Otherwise it finds or creates the vSphere service protocol and
 * device feature objects and bundles them into a DoProbeParams. DoProbe contacts the host through
 * VMwareProbe using the configured URI templates and credentials, records an activity result, and
 * fills or resets both objects in place. Newly created objects are attached to the endpoint only
 * after the probe, and only when the connection succeeded.
 */
namespace ValteMex.VIM.DiscoveryPlugin.Activities
{
    using Logging;
    using Orion.Discovery.Contract;
    using Orion.Discovery.Contract.Enums;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;

    using VIM.Contract.Model;
    using VIM.VMware.Jobs;
    using VIM.VMware.Jobs.VMwareService;

    /// <summary>
    /// Retrieves basic information from VMware based on its web service and credentials.
    /// </summary>
    public class VimDetection : Activity
    {
        /// <summary>
        /// Static because the static DoProbe has no instance to log through.
        /// </summary>
        private static Log log = new Log();

        /// <summary>
        /// Performs the VMWare discovery on a specific network device and collects basic data.
        /// </summary>
        /// <param name="activityContext">The activity context.</param>
        /// <param name="endpoint">The endpoint.</param>
        /// <exception cref="System.ArgumentNullException">Invalid context.</exception>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        protected override void Execute(ActivityContext activityContext, DiscoveredEndpoint endpoint)
        {
            if (activityContext == null)
            {
                throw new ArgumentNullException("Invalid context.");
            }

            // The job description is read here rather than in InternalExecute. This lets
            // InternalExecute be called with a configuration and a probe delegate supplied
            // directly, with no activity context.
            VimDiscoveryPluginJobDescription cfg = activityContext.ConfigurationManager.GetJobDescription<VimDiscoveryPluginJobDescription>();
            this.InternalExecute(cfg, endpoint, DoProbe);
        }

        /// <summary>
        /// The probe delegate writes its findings into the service and feature objects it is given.
        /// Only afterwards does this method decide whether those objects are attached to the
        /// endpoint.
        /// </summary>
        internal void InternalExecute(VimDiscoveryPluginJobDescription cfg, DiscoveredEndpoint endpoint, Action<DoProbeParams> probe)
        {
            if (endpoint == null)
            {
                throw new ArgumentNullException("Invalid endpoint.");
            }

            if (cfg == null)
            {
                throw new ArgumentNullException("Configuration for activity not found.");
            }

            log.Debug("VIM detection phase start.");

            // When discovery is disabled, nothing is probed and no protocol or feature is created
            // or changed, yet the step still reports Success.
            if (!cfg.IsDiscoveryForVimEnabled)
            {
                endpoint.AddActivityResult(new ActivityResultBase
                {
                    ActivityType = this.GetType(), 
                    Message = "VIM discovery disabled.", 
                    Outcome = DiscoveryOutcome.Success
                });
                log.Info("VIM discovery disabled.");
                return;
            }

            // An existing protocol object is reused and overwritten by the probe in place. A
            // repeated run on the same endpoint therefore updates it rather than adding a second
            // one.
            VMwareVSphereServiceModel serviceInfo = endpoint.GetFirstProtocolOfType<VMwareVSphereServiceModel>();
            // The flag records that the object is not yet attached to the endpoint, so a fresh
            // object from a failed probe is simply dropped.
            bool newService = false;
            if (serviceInfo == null)
            {
                serviceInfo = new VMwareVSphereServiceModel();
                newService = true;
            }

            VMwareVSphereDeviceModel featureInfo = endpoint.GetFirstFeatureOfType<VMwareVSphereDeviceModel>();
            bool newFeature = false;
            if (featureInfo == null)
            {
                featureInfo = new VMwareVSphereDeviceModel();
                newFeature = true;
            }
            
            DoProbeParams probeParams = new DoProbeParams
            {
                Cfg = cfg, 
                Endpoint = endpoint, 
                InfoObject = serviceInfo, 
                FeatureInfo = featureInfo
            };

            probe(probeParams);

            // Attaching depends on SuccessfullyConnected, not SuccessfullyLogged. A host that
            // answers but rejects every credential still gets the protocol, with empty credentials
            // and a null CredentialId.
            if (newService && serviceInfo.SuccessfullyConnected)
            {
                log.Debug("Protocol of type VMwareVSphereService not found - it was added.");
                endpoint.Protocols.Add(serviceInfo);
            }

            // The feature is gated by the service object's connection flag, because the feature
            // object carries no success state of its own.
            if (newFeature && serviceInfo.SuccessfullyConnected)
            {
                log.Debug("Feature of type VMwareVSphereDevice not found - it was added.");
                endpoint.Features.Add(featureInfo);
            }

            log.Debug("VIM detection phase end.");            
        }

        private static void DoProbe(DoProbeParams doProbeParams)
        {
            log.Debug("VIM detection phase - probe start.");

            var discoveryInfoCredentials = doProbeParams.Cfg.SelectedVmWareCredentials;
            var discoveryInfoWebServicrURIs = doProbeParams.Cfg.WebServiceURIs;

            var probe = new VMwareProbe();

            // Every configured URI template and credential is copied into the probe's own types.
            // TryLogin is false when no credentials are selected, in which case the probe is asked
            // only to connect.
            var probeInfo = new VMwareProbeInfo
            {
                UriTemplates =
                    discoveryInfoWebServicrURIs.Select(item => new VIM.Common.Models.ServiceURI { Id = item.Id, URI = item.Uri })
                        .ToList(),
                IPAddress = doProbeParams.Endpoint.IPAddress.ToString(),
                Credentials = discoveryInfoCredentials
                    .Select(item => new VMwareCredential { CredentialID = item.Id, Username = item.Login, Password = item.Password, Description = string.Empty })
                    .ToList(),
                TryLogin = discoveryInfoCredentials.Any()
            };

            var timeOut = doProbeParams.Cfg.ProbeTimeout;
            // Either signal counts as a found endpoint: the return value of ProbeConnect, or the
            // SuccessfullyConnected flag read from probeInfo after the call.
            if (probe.ProbeConnect(probeInfo, timeOut) || probeInfo.SuccessfullyConnected)
            {
                log.DebugFormat("VIM detection phase - probe successfull on {0}.", doProbeParams.Endpoint.IPAddress);
                doProbeParams.InfoObject.SuccessfullyConnected = probeInfo.SuccessfullyConnected;
                doProbeParams.InfoObject.SuccessfullyLogged = probeInfo.SuccessfullyLogged;
                
                if (probeInfo.SuccessfullyLogged)
                {
                    log.DebugFormat("VIM detection phase - logged successfully on {0}.", doProbeParams.Endpoint.IPAddress);
                    doProbeParams.Endpoint.AddActivityResult(new ActivityResultBase
                    {
                        ActivityType = typeof(VimDetection),
                        Message = "VIM detection - logged successfully.",
                        Outcome = DiscoveryOutcome.Success,
                    });
                    // First throws if no copied credential has the id the probe reports as passed.
                    // This line therefore requires CredentialPassedId to name one of the
                    // credentials sent in.
                    var validCredentialsPassed = probeInfo.Credentials.First(item => item.CredentialID == probeInfo.CredentialPassedId);
                    doProbeParams.InfoObject.CredentialId = probeInfo.CredentialPassedId;
                    doProbeParams.InfoObject.Username = validCredentialsPassed.Username;
                    doProbeParams.InfoObject.Password = validCredentialsPassed.Password;
                }
                else
                {
                    log.DebugFormat("VIM detection phase - logging failed on {0}.", doProbeParams.Endpoint.IPAddress);
                    doProbeParams.Endpoint.AddActivityResult(new ActivityResultBase
                    {
                        ActivityType = typeof(VimDetection),
                        Message = "VIM detection - logging failed.",
                        Outcome = DiscoveryOutcome.Failed,
                    });
                    // Clearing the credentials stops a reused protocol object from keeping a login
                    // from an earlier run.
                    doProbeParams.InfoObject.CredentialId = null;
                    doProbeParams.InfoObject.Username = string.Empty;
                    doProbeParams.InfoObject.Password = string.Empty;
                }

                // UsedServiceURI has the same ServiceURI type as the UriTemplates entries.
                // VimInventory later passes this Uri to string.Format with the endpoint address,
                // so it is expected to hold a format placeholder.
                doProbeParams.InfoObject.Uri = probeInfo.UsedServiceURI.URI;
                doProbeParams.InfoObject.UriId = probeInfo.UsedServiceURI.Id;
                if (probeInfo.About != null)
                {
                    doProbeParams.FeatureInfo.ProductVersion = probeInfo.About.ProductVersion;
                    doProbeParams.FeatureInfo.ProductName = probeInfo.About.ProductName;
                    // IsESX is three-state: false for a vCenter, true for an ESX host, and null
                    // for any other type. VimInventory picks its branch from this value and does
                    // nothing type-specific for null.
                    switch (probeInfo.About.InfrastuctureType)
                    {
                        case VIM.Common.Models.InfrastructureType.VCenterServer:
                            doProbeParams.FeatureInfo.IsESX = false;
                            break;
                        case VIM.Common.Models.InfrastructureType.ESXServer:
                            doProbeParams.FeatureInfo.IsESX = true;
                            break;
                        default:
                            doProbeParams.FeatureInfo.IsESX = null;
                            break;
                    }
                }
                else
                {
                    doProbeParams.FeatureInfo.IsESX = null;
                    doProbeParams.FeatureInfo.ProductName = string.Empty;
                    doProbeParams.FeatureInfo.ProductVersion = string.Empty;
                }
            }
            else
            {
                log.DebugFormat("VIM detection phase - probe failed on {0}.", doProbeParams.Endpoint.IPAddress);
                // An unreachable endpoint is reported as FailedPolicy, unlike the Failed outcome
                // used when only the login fails.
                doProbeParams.Endpoint.AddActivityResult(new ActivityResultBase
                {
                    ActivityType = typeof(VimDetection),
                    Message = "VIM detection - Unable to find VMWare endpoint.",
                    Outcome = DiscoveryOutcome.FailedPolicy,
                });

                // Every field of both objects is reset, with UriId set to -1, so a reused protocol
                // or feature does not keep data from an earlier run.
                doProbeParams.InfoObject.SuccessfullyLogged = false;
                doProbeParams.InfoObject.SuccessfullyConnected = false;
                doProbeParams.InfoObject.CredentialId = null;
                doProbeParams.InfoObject.Username = string.Empty;
                doProbeParams.InfoObject.Password = string.Empty;
                doProbeParams.InfoObject.Uri = string.Empty;
                doProbeParams.InfoObject.UriId = -1;
                doProbeParams.FeatureInfo.IpAddresses = new System.Collections.Generic.List<string>();
                doProbeParams.FeatureInfo.IsESX = null;
                doProbeParams.FeatureInfo.ParentVcenterIP = string.Empty;
                doProbeParams.FeatureInfo.ProductName = string.Empty;
                doProbeParams.FeatureInfo.ProductVersion = string.Empty;
            }
            
            log.Debug("VIM detection phase - probe start.");
        }

        /// <summary>
        /// Carries the configuration, the endpoint and the two objects the probe fills. The probe
        /// writes through these references, so InternalExecute sees the results in its own
        /// serviceInfo and featureInfo variables.
        /// </summary>
        internal class DoProbeParams
        {
            public VimDiscoveryPluginJobDescription Cfg { get; set; }

            public DiscoveredEndpoint Endpoint { get; set; }

            public VMwareVSphereServiceModel InfoObject { get; set; }

            public VMwareVSphereDeviceModel FeatureInfo { get; set; }
        }
    }
}
