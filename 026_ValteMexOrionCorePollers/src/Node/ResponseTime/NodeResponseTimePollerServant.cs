/*
 * Runs one status and response-time poll for any INodeResponseTimePoller, ICMP or SNMP. The steps
 * go in this order: start with outcome ErrorNotSending, resolve a dynamic node's address, probe
 * (with fast retries if an up node stays silent), optionally look up DNS, clear any section that
 * was not requested, then mark the outcome Success. The poller supplies the single-probe call, the
 * settings, the cancel flag and the progress service. The servant only sequences these steps and
 * fills in the shared result object.
 */
using System;
using ValteMex.Logging;
using ValteMex.Orion.Core.Pollers.Node.ResponseTime.Results;
using ValteMex.Orion.Core.Pollers.Node.ResponseTime.Settings;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Node.ResponseTime
{
	internal class NodeResponseTimePollerServant : INodeResponseTimePollerServant
	{
		private readonly IAddressResolutionService _addressResolutionService;

		/// <summary>
		/// The public constructor uses the real address resolution service. The internal one
		/// rejects null.
		/// </summary>
		public NodeResponseTimePollerServant() : this(new AddressResolutionService()) { }
		internal NodeResponseTimePollerServant(IAddressResolutionService addressResolutionService)
		{
			if (addressResolutionService == null) throw new ArgumentNullException("addressResolutionService");
			_addressResolutionService = addressResolutionService;
		}

		public NodeStatusAndResponseTimeResult Poll(INodeResponseTimePoller poller)
		{
			if (poller == null) throw new ArgumentNullException("poller");
			var result = new NodeStatusAndResponseTimeResult { Outcome = ResultState.ErrorNotSending };

			// Resolution must come before probing, because it may change TargetIP and so the
			// probe's target.
			ResolveIpAddressForDynamicNode(poller, result);

            bool isNodeResponding = PollResponseTimeByPoller(poller, result);

            // Reverse DNS runs only when TryPollDNS returns false.
            if (!TryPollDNS(isNodeResponding, poller, result))
            {
                DoReverseDNSWhenEnabled(poller, result);
            }

		    result = UpdateResultAccordingToPolledData(poller, result);
		    result.Outcome = ResultState.Success;

			return result;
		}

        /// <summary>
        /// Returns true for a silent node, so it gets no reverse lookup. For a responding node, it
        /// returns false when the poller does not implement INodeDNSPoller, which falls back to
        /// reverse DNS; otherwise PollDNS's answer decides.
        /// </summary>
        private static bool TryPollDNS(bool isNodeResponding, INodeResponseTimePoller poller, NodeStatusAndResponseTimeResult result)
        {
            if (!isNodeResponding)
            {
                return true;
            }

            var nodeDNSPoller = poller as INodeDNSPoller;
            if (nodeDNSPoller == null)
            {
                return false;
            }
            return nodeDNSPoller.PollDNS(result);
        }

        private void ResolveIpAddressForDynamicNode(INodeResponseTimePoller poller, NodeStatusAndResponseTimeResult result)
		{
			// For a dynamic node, a forward lookup by host name, with the current IP and preferred
			// address type, supplies a new IP. That IP is reported and written back to the poller
			// as its target.
			if (poller.PollerSettings.IsDynamic)
			{
				var ip = _addressResolutionService.LookupAddress(poller.PollerSettings.HostName, poller.TargetIP, poller.PollerSettings.PreferredIPAddressType);
				if (_log.IsDebugEnabled)
					_log.DebugFormat("Status Poll for '{0}': Forward DNS lookup for HostName: '{1}' returned IP: '{2}'",
						poller.TargetIP,
						poller.PollerSettings.HostName,
						ip);

				result.IsDynamic = true;
				result.IPAddress = ip.ToString();
			    poller.TargetIP = ip;
			}
			else
			{
				if (_log.IsDebugEnabled) _log.DebugFormat("Status Poll for '{0}': Skipping Forward DNS lookup for non-dynamic node", poller.TargetIP);

				result.IsDynamic = false;
				result.IPAddress = poller.TargetIP.ToString();
			}
		}

        private void DoReverseDNSWhenEnabled(INodeResponseTimePoller poller, NodeStatusAndResponseTimeResult result)
        {
            if (poller.PollerSettings.PollingSettings.EnableRDNS)
            {
                // Dynamic nodes skip the reverse lookup, so their DNS field is left as it was.
                if (!result.IsDynamic)
                {
                    result.DNS = _addressResolutionService.LookupName(poller.TargetIP, poller.PollerSettings.HostName, poller.PollerSettings.PollingSettings.ResolveByNetbios);

                    if (_log.IsDebugEnabled) _log.DebugFormat("Status Poll for '{0}': Reverse DNS lookup result is '{1}'", poller.TargetIP, result.DNS);
                }
                else if (_log.IsDebugEnabled)
                {
                    _log.DebugFormat("Status Poll for '{0}': Skipping Reverse DNS lookup for dynamic node", poller.TargetIP);
                }
            }
            else if (_log.IsDebugEnabled)
            {
                _log.DebugFormat("Status Poll for '{0}': Reverse DNS lookup is disabled", poller.TargetIP);
            }
        }

        private bool PollResponseTimeByPoller(INodeResponseTimePoller poller, NodeStatusAndResponseTimeResult result)
		{
            bool isResponse = poller.PollStatusAndResponseTime(result);
            if (_log.IsDebugEnabled) 
                _log.DebugFormat("Status Poll for '{0}': Responding: {1} Error: {2}", poller.TargetIP, isResponse, result.Error);

			// Fast polling starts only when status is requested, the first probe failed, and the
			// node was last known to be up.
			if (poller.PollerSettings.PolledData.IsStatusPolled() && !isResponse && poller.PollerSettings.NodeStatusIsUp)
			{
			    long counter=0;

                // The first progress report carries counter 1. Each later unanswered retry raises
                // it by one.
                SendUpdateProgress(poller, ++counter);
				if (_log.IsDebugEnabled)
					_log.DebugFormat("Status Poll for '{0}': Starting fast polling with interval {1}", poller.TargetIP, poller.PollerSettings.PollingSettings.FastPollIntervalInSeconds);

				// Example: a 120 s window with a 10 s sleep gives sleepInterval 10000 ms. Retries
				// continue while now plus 10 s is still before the end, so at most about 11 probes
				// run, fewer if probes are slow. The do-while guarantees at least one retry even
				// when the window is no longer than the sleep.
				var endTime = DateTime.UtcNow.AddSeconds(poller.PollerSettings.PollingSettings.FastPollIntervalInSeconds);
				var sleepInterval = poller.PollerSettings.PollingSettings.FastPollSleepIntervalInSeconds * 1000;

			    do
			    {
			        System.Threading.Thread.Sleep(sleepInterval);
			        // Each retry overwrites the same result, so the returned data reflects the
			        // last probe.
			        isResponse = poller.PollStatusAndResponseTime(result);
                
			        if (isResponse)
			        {
                        if (_log.IsDebugEnabled)
			                _log.DebugFormat("Status Poll for '{0}': Stopping fast polling, got response from node", poller.TargetIP, poller.PollerSettings.PollingSettings.FastPollIntervalInSeconds);
			            break;
                    }

                    if (_log.IsDebugEnabled)
                        _log.DebugFormat("Status Poll for '{0}': No response during fast poll", poller.TargetIP, poller.PollerSettings.PollingSettings.FastPollIntervalInSeconds);
                    
                    SendUpdateProgress(poller, ++counter);
                }
                while (endTime > DateTime.UtcNow.AddMilliseconds(sleepInterval) && !poller.CancelPending);
			}

            if (_log.IsDebugEnabled) 
                _log.DebugFormat("Status Poll for '{0}': Poll finished. IsResponding: {1}", poller.TargetIP, isResponse);

		    return isResponse;
		}

        private void SendUpdateProgress(INodeResponseTimePoller poller, long counter)
        {
            // Requires that the poller's Initialize has set PollerProgressService. A null service
            // would throw here.
            poller.PollerProgressService.UpdateProgress(new NodeResponseTimeProgress
            {
                ObservationTime = DateTime.UtcNow,
                PolledData = poller.PollerSettings.PolledData,
                ProgressCounter = counter
            });
        }

        /// <summary>
        /// Guarantees that a section the flags do not request is null in the returned result,
        /// whatever the probes set.
        /// </summary>
        private NodeStatusAndResponseTimeResult UpdateResultAccordingToPolledData(INodeResponseTimePoller poller, NodeStatusAndResponseTimeResult  result)
        {
            if (!poller.PollerSettings.PolledData.IsStatusPolled())
            {
                result.Status = null;
            }

            if (!poller.PollerSettings.PolledData.IsResponseTimePolled())
            {
                result.ResponseTime = null;
            }
            return result;
        }

        private static readonly Log _log = new Log();
	}


}
