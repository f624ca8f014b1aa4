/*
 * Lets the calling user unmanage or remanage one network interface by setting its unmanage window.
 * Both public operations first pass the net object ID through ValidateAndGetInterfaceId. That
 * method checks node-management rights, checks that the ID names an interface, confirms by query
 * that the interface exists, and returns the numeric ID. Each operation then opens a
 * business-layer proxy, loads the interface, changes its window and writes it back.
 */
using System;
using System.Data;
using System.Security;
using System.ServiceModel;

using ValteMex.Orion.Core.Common;
using ValteMex.NPM.Common;
using ValteMex.Orion.Core.Common.Models;
using ValteMex.Data.Providers.Orion.OrionDAL;

namespace ValteMex.Data.Providers.NPM.Verbs
{
    public class Interfaces
    {
        /// <summary>
        /// Passed to every proxy this class creates, and rethrows any business-layer exception, so
        /// errors leave Unmanage or Remanage.
        /// </summary>
        private static readonly HandleBusinessLayerException handle =
            delegate(Exception ex)
                {
                    throw ex;
                };

        public string Username
        {
            get { return ServiceSecurityContext.Current.PrimaryIdentity.Name; }
        }

        public void Unmanage(string netObjectId, DateTime unmanageTime, DateTime remanageTime, bool isRelative)
        {
            int interfaceId = ValidateAndGetInterfaceId(netObjectId);

            // In relative mode only the time of day of remanageTime counts, as an offset added to
            // unmanageTime: unmanage at 10:00 with remanageTime 02:30 remanages at 12:30.
            if (isRelative)
                remanageTime = unmanageTime + remanageTime.TimeOfDay;

            using (var proxy = NPMBusinessLayerProxy.CreateNPMBusinessLayerProxy(handle))
            {
                Interface nodeInterface = proxy.GetNpmInterface(interfaceId);
                // Both bounds are stored as local time; ToLocalTime treats values of unspecified
                // kind as UTC.
                nodeInterface.UnManageFrom = unmanageTime.ToLocalTime();
                nodeInterface.UnManageUntil = remanageTime.ToLocalTime();
                proxy.UpdateInterface(nodeInterface);
            }
        }

        public void Remanage(string netObjectId)
        {
            int interfaceId = ValidateAndGetInterfaceId(netObjectId);

            using (var proxy = NPMBusinessLayerProxy.CreateNPMBusinessLayerProxy(handle))
            {
                Interface nodeInterface = proxy.GetNpmInterface(interfaceId);
                // Ending the window now puts the interface back under management; UnManageFrom is
                // left unchanged.
                nodeInterface.UnManageUntil = DateTime.Now;
                proxy.UpdateInterface(nodeInterface);
            }
        }

        private int ValidateAndGetInterfaceId(string netObjectId)
        {
            // The checks run in this order, and the first one that fails throws.
            if (!AccountDAL.UserIsAllowedToManageNodes(Username))
            {
                throw new SecurityException("Node Management rights are required to unmanage.");
            }

            if (!NetObjectHelper.IsInterfaceNetObject(netObjectId))
            {
                throw new NotSupportedException(string.Format("Only interfaces can be unmanaged through this interface. {0} does not refer to a interface.", netObjectId));
            }

            string interfaceId = NetObjectHelper.GetObjectID(netObjectId);

            // Returns false for a non-numeric ID, so int.Parse below only ever receives numeric
            // text.
            if (!ValidateInterfaceAccountLimitations(interfaceId))
            {
                throw new SecurityException("Account limitations prevent this object from becoming unmanaged.");
            }

            return int.Parse(interfaceId);
        }

        private static bool ValidateInterfaceAccountLimitations(string interfaceId)
        {
            int id;
            if (!int.TryParse(interfaceId, out id))
                return false;

            string sqlString = string.Format("SELECT InterfaceID FROM Orion.NPM.Interfaces WHERE InterfaceID = {0}", id);
            InProcessInformationServiceProxy swis = InProcessInformationServiceProxy.Default;
            // Finding no row means the interface is not visible to the query, and validation
            // fails.
            DataTable result = swis.Query(sqlString, false, true);
            return result.Rows.Count > 0;
        }
    }
}
