/*
 * Runs a VMware probe as a job engine job. It reads the credential set and the probe settings from
 * the host's job description, then probes each listed node in turn and sorts it into the VMware
 * node list or the unsuccessful list. The results are XML-serialized into a result stream named
 * VIM.Job.resultInfo. Execute with the host must run first, because it stores the description
 * service that ExecuteInternal reads. Errors are logged and then rethrown.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using ValteMex.JobEngine;
using ValteMex.JobEngine.Serialization;
using ValteMex.JobEngine.Streaming;
using ValteMex.Logging;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Core.Common.Models;
using ValteMex.VIM.Common;
using ValteMex.VIM.Common.Models;
using ValteMex.VIM.Common.Serializer;
using ValteMex.VIM.VMware.Jobs.VMwareService;

namespace ValteMex.VIM.VMware.Jobs
{
    public class VMwareProbeJob : IJob2
    {
        private static readonly Log log = new Log();
        /// <summary>
        /// Set in Execute before ExecuteInternal runs and null until then, so ExecuteInternal
        /// cannot be used on its own.
        /// </summary>
        private IJobDescriptionService jobDescriptionService;

        public void Execute(IJobExecutionHost host)
        {
            try
            {
                if (host == null)
                {
                    throw new ArgumentNullException("host");
                }

                jobDescriptionService = host.GetHostService<IJobDescriptionService>();

                if (jobDescriptionService == null)
                {
                    throw new InvalidOperationException("Unable to retrieve Job Description Service");
                }

                VMwareProbeJobResults vmwJobResult = ExecuteInternal();

                // The using block disposes the result stream even if serialization throws.
                using (var stream = host.GetHostService<IJobResultStorage>().CreateStream("VIM.Job.resultInfo"))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(VMwareProbeJobResults));
                    serializer.Serialize(stream, vmwJobResult);
                }
            }
            catch (Exception exception)
            {
                // Rethrows after logging, so the host still sees the failure.
                log.ErrorFormat("Exception: {0}", exception);
                throw;
            }
        }

        public void Cancel()
        {
        }

        /// <summary>
        /// Only the host-based overload is supported, and this one always throws.
        /// </summary>
        public void Execute(IJobResultStorage output)
        {
            throw new NotSupportedException();
        }

        private VMwareProbeJobResults ExecuteInternal()
        {
            VMwareProbeJobDescription probeJobDescription = null;
            VMwareCredentialSet credentialSet = null;
            VMwareProbeJobResults vmJobResult = new VMwareProbeJobResults();
            // A configuration that cannot be read ends the job before any node is probed.
            try
            {
                credentialSet = SerializationHelper<VMwareCredentialSet>.FromXml(jobDescriptionService.JobDescription.Credential.Data);
                probeJobDescription = new Serializer().FromXmlString<VMwareProbeJobDescription>(jobDescriptionService.JobDescription.JobDetailConfiguration);
            }
            catch (Exception exception)
            {
                log.Error("Cannot get configuration from JobDetailConfiguration", exception);
                throw;
            }

            // Nodes are probed one after another. No exception is caught inside the loop, so one
            // failing probe ends the whole job.
            foreach (NodeDescription node in probeJobDescription.Nodes)
            {
                VMwareProbeInfo info = new VMwareProbeInfo();
                info.UriTemplates = probeJobDescription.Services;
                info.IPAddress = node.IPAddress;
                // Every node gets the full credential list, so UsedCredentialsIds below holds
                // every id in the set, whatever the outcome.
                info.Credentials = credentialSet.Data;
                info.TryLogin = probeJobDescription.TryLogin;

                VMwareService.VMwareProbe probe = new VMwareService.VMwareProbe();
                probe.ProbeConnect(info, probeJobDescription.Timeout);

                // Gets the same value on each pass; with no nodes it keeps its default.
                vmJobResult.EditNodes = probeJobDescription.EditNodes;
                // Connected ESX servers go to the unsuccessful list along with nodes that did not
                // connect. The && ensures About is read only after a successful connection.
                if (info.SuccessfullyConnected && info.About.InfrastuctureType != InfrastructureType.ESXServer)
                {
                    // CredentialPassedId becomes null unless login succeeded with a nonzero id;
                    // for example, logged in with id 0 gives null, and not logged in with id 5
                    // also gives null.
                    var vmNodeProbeInfo = new VMwareNodeInfo
                    {
                        NodeID = node.NodeID,
                        IP = node.IPAddress,
                        VMServiceURIID = info.UsedServiceURI.Id,
                        ServiceURI = info.UsedServiceURI.URI,
                        ProductName = info.About.ProductName,
                        ProductVersion = info.About.ProductVersion,
                        InfrastructureType = info.About.InfrastuctureType,
                        UsedCredentialsIds = info.Credentials.Select(c => c.CredentialID).ToList(),
                        SuccessfullyLogged = info.SuccessfullyLogged,
                        CredentialPassedId = info.SuccessfullyLogged && info.CredentialPassedId != 0 ? info.CredentialPassedId : (long?)null,
                    };

                    // Stays null rather than an empty list when no invalid credentials were
                    // reported.
                    if (info.InvalidCredentials != null && info.InvalidCredentials.Any())
                    {
                        vmNodeProbeInfo.InvalidCredentials = info.InvalidCredentials;
                    }

                    vmJobResult.VMwareNodes.Add(vmNodeProbeInfo);
                }
                else
                {
                    var unsuccessfullProbeInfo = new UnsuccessfulProbeInfo
                                                     {
                                                         IPAddress = node.IPAddress,
                                                         NodeId = node.NodeID,
                                                         Status = info.Status,
                                                         UsedCredentialsIds = info.Credentials.Select(c => c.CredentialID).ToList(),
                                                     };

                    vmJobResult.UnsuccessfulNodes.Add(unsuccessfullProbeInfo);
                }
            }

            return vmJobResult;
        }
    }
}
