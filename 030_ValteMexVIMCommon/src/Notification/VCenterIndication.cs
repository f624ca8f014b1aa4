/*
 * Describes a change to a vCenter record as an indication, in the same way as the host indication
 * but without reliance updates. Constructors take an ID and optional snapshots, the base class
 * compares the snapshots, and GetSourceInstanceProperties assembles the payload with a URI
 * generated lazily from the ID.
 */
using System;
using ValteMex.InformationService.Contract2;
using ValteMex.Orion.Core.Common.Indications;
using ValteMex.VIM.Common.Helpers;
using ValteMex.VIM.Common.Models;

namespace ValteMex.VIM.Common.Notification
{
    public class VCenterIndication : VimIndicationBase
    {
        private readonly int _vCenterId;

        /// <summary>
        /// Filled lazily by SourceInstanceUri when no URI is passed in.
        /// </summary>
        private string _vCenterUri;

        /// <summary>
        /// With no snapshots the base diff stays empty, so only ReportIndication(false) publishes
        /// this indication.
        /// </summary>
        public VCenterIndication(IndicationType indicationType, int vCenterId, string vCenterUri = null)
            : base(indicationType)
        {
            _vCenterId = vCenterId;
            _vCenterUri = vCenterUri;
        }

        public VCenterIndication(IndicationType indicationType, VCenter vCenter, string vCenterUri = null)
            : base(indicationType)
        {
            if (vCenter == null)
                throw new ArgumentNullException("vCenter");

            _vCenterId = vCenter.ID;
            _vCenterUri = vCenterUri;

            CurrentProperties = GetVCenterProperties(vCenter);
        }

        /// <summary>
        /// Both snapshots let the base class keep only the fields that differ. For example, a
        /// Status change from 1 to 2 appears as Status=2 in the payload.
        /// </summary>
        public VCenterIndication(IndicationType indicationType, VCenter vCenter, VCenter oldVCenter, string vCenterUri = null)
            : base(indicationType)
        {
            if (vCenter == null)
                throw new ArgumentNullException("vCenter");

            if (oldVCenter == null)
                throw new ArgumentNullException("oldVCenter");

            _vCenterId = vCenter.ID;
            _vCenterUri = vCenterUri;

            CurrentProperties = GetVCenterProperties(vCenter);
            OldProperties = GetVCenterProperties(oldVCenter);
        }

        /// <summary>
        /// Only NodeID and Status are copied under Object-prefixed keys; the changed fields follow
        /// under their raw names.
        /// </summary>
        public override PropertyBag GetSourceInstanceProperties()
        {
            PropertyBag instanceProps = new PropertyBag
                                            {
                                                { "InstanceType", SourceInstanceType }, 
                                                { "Uri", SourceInstanceUri }, 
                                                { "VCenterID", _vCenterId }
                                            };

            if (CurrentProperties != null)
            {
                instanceProps.Add("ObjectNodeID", CurrentProperties["NodeID"]);
                instanceProps.Add("ObjectStatus", CurrentProperties["Status"]);
            }

            AddChangedProperties(instanceProps);

            return instanceProps;
        }

        private PropertyBag GetVCenterProperties(VCenter vCenter)
        {
            var props = new PropertyBag();

            props.Add("NodeID", vCenter.NodeID);
            props.Add("Name", vCenter.Name);
            props.Add("CredentialID", vCenter.CredentialID);
            props.Add("IPAddress", vCenter.IPAddress);
            // PollingMethod is stored as its string form, so the diff and the payload carry the
            // name rather than a number.
            props.Add("PollingMethod", vCenter.PollingMethod.ToString());
            props.Add("Status", (int) vCenter.ManagedStatus);

            return props;
        }

        public override string SourceInstanceType
        {
            get { return "Orion.VIM.VCenters"; }
        }

        public override string SourceInstanceUri
        {
            // A constructor URI is used as given. Otherwise one is built from the VCenterID key
            // and cached.
            get { return _vCenterUri ?? (_vCenterUri = VimSwisHelper.GenerateSwisUri("Orion.VIM.VCenters", "VCenterID", _vCenterId)); }
        }
    }
}
