/*
 * A single-instance WCF service standing in for the business layer: GetNpmInterface returns an
 * interface with the requested id, and the two write operations are recorded in public lists for
 * the tests to inspect. Multiple concurrency lets calls overlap on the one instance.
 */
using System.Collections.Generic;
using System.ServiceModel;
using ValteMex.NPM.Common;
using ValteMex.Orion.Core.Common.Models;

namespace ValteMex.Data.Providers.NPM.Verbs.Tests
{
    /// <summary>
    /// Plays the NPM business layer service on 127.0.0.1: hands out interface 5 and records what the
    /// verbs write.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class BusinessLayer : INPMBusinessLayer
    {
        /// <summary>
        /// Interfaces passed to UpdateInterface, in call order.
        /// </summary>
        public readonly List<Interface> Updated = new List<Interface>();
        public readonly List<string> PowerLevels = new List<string>();

        public Interface GetNpmInterface(int interfaceId)
        {
            return new Interface { InterfaceID = interfaceId, Caption = "eth0" };
        }

        public void UpdateInterface(Interface nodeInterface)
        {
            Updated.Add(nodeInterface);
        }

        public void EnergyWiseSetInterfacePowerLevel(string interfaceId, int powerLevel)
        {
            // Kept as "id=level" text, so id 5 at level 3 becomes "5=3".
            PowerLevels.Add(interfaceId + "=" + powerLevel);
        }
    }
}
