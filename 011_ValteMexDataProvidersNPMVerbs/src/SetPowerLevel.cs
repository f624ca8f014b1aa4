/*
 * Lets a caller with node-management rights override one interface's power level. The rights check
 * runs first; a business-layer proxy then sends the interface ID as text, with the level, to the
 * EnergyWise call, and proxy errors are rethrown by the handle delegate.
 */
using System;
using System.Security;
using System.ServiceModel;
using ValteMex.Orion.Core.Common;
using ValteMex.NPM.Common;
using ValteMex.Data.Providers.Orion.OrionDAL;

namespace ValteMex.Data.Providers.NPM.Verbs
{
    public class SetPowerLevel
    {
        private static readonly HandleBusinessLayerException handle =
            delegate(Exception ex)
                {
                    throw ex;
                };

        public string Username
        {
            get { return ServiceSecurityContext.Current.PrimaryIdentity.Name; }
        }

        public void SetInterfacePowerLevel(int interfaceId, int powerLevel)
        {
            if (!AccountDAL.UserIsAllowedToManageNodes(Username))
            {
                throw new SecurityException("Node Management rights are required to override an interface's power level.");
            }

            using( var proxy = NPMBusinessLayerProxy.CreateNPMBusinessLayerProxy(handle))
            {
                // powerLevel is passed through unchanged, with no range check here.
                proxy.EnergyWiseSetInterfacePowerLevel(interfaceId.ToString(), powerLevel);
            }
        }
    }
}
