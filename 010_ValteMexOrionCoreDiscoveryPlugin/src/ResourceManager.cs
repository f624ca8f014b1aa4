/*
 * Applies a discovery selection to one existing node. It compares the pollers discovered in the
 * tree with the node's current poller assignments and then imports, enables or disables them,
 * publishes audit indications, and clears stale CPU and memory figures. For volumes, it deletes
 * the deselected ones and imports newly selected ones up to the licensed volume count. The
 * constructor caches the node's assignments and the tree's discovered pollers. Each public update
 * method passes the pollers of one polled-entity type through UpdatePollerAssigment and then calls
 * ResetProperties. Assignment changes are appended to the cache, so later calls on the same
 * instance see earlier decisions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Orion.Discovery.Contract.Models;
using ValteMex.Orion.Core.Models.DiscoveredObjects;
using ValteMex.Orion.Core.Discovery.PolledEntities;
using ValteMex.Orion.Core.Common.Models;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Core.Models.Interfaces;
using ValteMex.Orion.Core.Common.DALs;
using ValteMex.Logging;
using System.Collections;
using ValteMex.Orion.Core.Models.Discovery;
using System.Globalization;
using ValteMex.Orion.Core.BusinessLayer;
using ValteMex.Orion.Core.BusinessLayer.DAL;
using ValteMex.Orion.Core.Common.Indications;
using ValteMex.Orion.Core.DiscoveryPlugin.DAL;

namespace ValteMex.Orion.Core.DiscoveryPlugin
{
    public class ResourceManager
    {
        private static readonly Log log = new Log();

        /// <summary>
        /// Node id used as NetObjectID with net-object type "N" for assignments, and in the
        /// "N:{id}" strings sent in indications.
        /// </summary>
        private int nodeId;           
        private PollersDAL pollersDAL = new PollersDAL();     
        /// <summary>
        /// Node columns to overwrite after pollers are switched off. Keys are set through the
        /// indexer, so switching off two CPU pollers (or two memory pollers) in one instance
        /// keeps a single entry per column.
        /// </summary>
        private Dictionary<string, object> propertiesToReset = new Dictionary<string, object>();

        internal DiscoveredObjectTree Tree
        {
            get { return _tree; }
            set { _tree = value; }
        }
        DiscoveredObjectTree _tree;

        /// <summary>
        /// Shared importer that imports new pollers and volumes, and whose NodeBLDALProvider writes
        /// the reset node columns.
        /// </summary>
        ResultImporter importer;
        /// <summary>
        /// In-memory copy of the node's "N" assignments, loaded once in the constructor and
        /// appended to by UpdatePollerAssigment. It is never reloaded, so checks against it reflect
        /// the database at construction plus any decisions made since.
        /// </summary>
        List<PollerAssignment> nodePollers;
        /// <summary>
        /// Every DiscoveredPoller in the tree, captured once. Each polled entity picks its own
        /// pollers from this list through GetEntityPollers.
        /// </summary>
        List<DiscoveredPoller> discoveredPollers;

        /// <summary>
        /// A tree with more than one root is rejected, while an empty tree is accepted.
        /// Construction already reads the node's poller assignments from the database.
        /// </summary>
        public ResourceManager(DiscoveredObjectTree treeOfSelection, int nodeId)
        {
            if (treeOfSelection == null)
                throw new ArgumentNullException("treeOfSelection");
            if (treeOfSelection.RootObjects.Count > 1)
                throw new InvalidOperationException("More than one root node is contained in result tree.");

            this.nodeId = nodeId;
            this.Tree = treeOfSelection;
            this.importer = new ResultImporter();
            this.nodePollers = new List<PollerAssignment>(this.pollersDAL.GetNetObjectPollers("N", nodeId));
            this.discoveredPollers = treeOfSelection.GetAllTreeObjectsOfType<DiscoveredPoller>().ToList();
        }

        /// <summary>
        /// Applies the same assign flag to every poller of the entity type. It passes a null audit
        /// name, so no indication is published.
        /// </summary>
        public void ChangePolledEntityAssigment<PolledEntity>(bool assign)
            where PolledEntity : PolledEntityBase, new()
        {         
            PolledEntity entity = new PolledEntity();
            foreach (var poller in entity.GetEntityPollers(discoveredPollers))
            {
                this.UpdatePollerAssigment(poller, assign, null);
            } 
            this.ResetProperties();
        }

        /// <summary>
        /// Each entity poller follows the selection state of the first node feature whose
        /// PollerTypes list contains its type, and pollers with no such feature are left untouched.
        /// For example, if a deselected feature lists two of the entity's poller types, both
        /// pollers are disabled and audited under that feature's display name.
        /// </summary>
        public void UpdatePolledEntityAssigmentNodeFeature<PolledEntity>()
            where PolledEntity : PolledEntityBase, new()
        {
            PolledEntity entity = new PolledEntity();        
            var features = Tree.GetAllTreeObjectsOfType<DiscoveredNodeFeature>().Where(n => n.PollerTypes.Any(entity.IsPolledBy)).ToList();
            if (features.Count == 0)
            {
                log.DebugFormat("Discovered object [{0}] not found, no pollers will be assigned.", typeof(PolledEntity).Name);
                return;
            }
                
            foreach (var poller in entity.GetEntityPollers(discoveredPollers))
            {
                var selectedFeature = features.FirstOrDefault(n => n.PollerTypes.Contains(poller.PollerType));
                if (selectedFeature != null)
                {
                    this.UpdatePollerAssigment(poller, selectedFeature.IsSelected, selectedFeature.DisplayName);
                }
            }

            this.ResetProperties();

        }

        /// <summary>
        /// Only the first discovered object of the given type is used. Its IsSelected flag decides
        /// every poller of the entity, and its non-empty display name turns on auditing.
        /// </summary>
        public void UpdatePolledEntityAssigment<DiscoveredObjectType, PolledEntity>()
            where DiscoveredObjectType : IDiscoveredObject
            where PolledEntity : PolledEntityBase, new()
        {
            DiscoveredObjectType discoObject = Tree.GetAllTreeObjectsOfType<DiscoveredObjectType>().FirstOrDefault();
            if (discoObject == null)
            {
                log.DebugFormat("Discovered object [{0}] not found, no pollers will be assigned.", typeof(DiscoveredObjectType).Name);
                return;
            }

            string auditDisplayName = discoObject.DisplayName; // used for auditing and alerting

            PolledEntity entity = new PolledEntity();
            foreach (var poller in entity.GetEntityPollers(this.discoveredPollers))
            {
                this.UpdatePollerAssigment(poller, discoObject.IsSelected, auditDisplayName);
            }

            this.ResetProperties();
        }

        /// <summary>
        /// When assign is true, a poller type the node already has is rewritten as enabled only if
        /// no enabled entry exists; otherwise the discovered poller is imported against this node.
        /// When assign is false, a type that is present and disabled is left alone. In every other
        /// case, whether the poller is enabled or was never assigned, a disabled assignment is
        /// written.
        /// </summary>
        private void UpdatePollerAssigment(DiscoveredPoller poller, bool assign, string auditDisplayName)
        {
            bool updatedDB = false;

            PollerAssignment pollerAssignment = new PollerAssignment() {
                NetObjectID = this.nodeId,
                NetObjectType = "N",
                PollerType = poller.PollerType
            };

            if (assign)
            {
                pollerAssignment.Enabled = true;

                if (this.NodeHasPollerAssigned(poller))
                {
                    if (!this.NodeHasPollerEnabled(poller))
                        this.pollersDAL.InsertUpdate(pollerAssignment);

                    log.DebugFormat("There is an assigment of poller [{0}] for node {1} already.", poller.PollerType, nodeId);

                    updatedDB = true;
                }
                else
                {
                    log.DebugFormat("Assigning poller [{0}] to node {1}.", poller.PollerType, nodeId);
                    poller.NetObjectID = this.nodeId;
                    this.importer.ImportPoller(poller);
                }

                // Recording the enabled assignment lets later NodeHasPollerEnabled checks in this
                // instance see it, so the same poller type is not written again.
                this.nodePollers.Add(pollerAssignment);
            }
            else
            {
                pollerAssignment.Enabled = false;

                // Present but with no enabled entry means the poller is already off. Note that a
                // poller type the node never had falls into the else branch and gets a disabled
                // row written.
                if (this.NodeHasPollerAssigned(poller) && !this.NodeHasPollerEnabled(poller))
                {
                    log.DebugFormat("There is no assigment of poller [{0}] to node {1}.", poller.PollerType, this.nodeId);
                }
                else
                {
                    log.DebugFormat("Assigment of poller [{0}] for node {1} will be removed.", poller.PollerType, nodeId);

                    updatedDB = true;

                    this.pollersDAL.InsertUpdate(pollerAssignment);

                    this.nodePollers.Add(pollerAssignment);
                }

                // CPU and memory columns are queued for reset on every unassign, even when nothing
                // was written to the database.
                this.SetPropertiesToReset(poller);

            }
            // Indications are published only when a display name is given. PreviousProperties
            // Assign carries updatedDB, which is true when the node already had the poller on the
            // assign path, or when a disabled row was written on the unassign path.
            if (!string.IsNullOrEmpty(auditDisplayName))
            {
                var nodeBasicInfo = AuditingDAL.GetNodeCaptionAndStatus(this.nodeId);
                var bag = new InformationService.Contract2.PropertyBag
                {
                    {"InstanceType", "Orion.Pollers"},
                    {"NetObject", string.Format("{0}:{1}", poller.NetObjectType, poller.NetObjectID)},
                    {"Displayname", string.Format("{0} ({1})", auditDisplayName, poller.PollerType)},
                    {"NodeCaption", nodeBasicInfo.Key},
                    {"ObjectStatus", nodeBasicInfo.Value},
                    {"Assign", assign},
                    {"PreviousProperties", new InformationService.Contract2.PropertyBag { {"Assign", updatedDB } }}
                };
                var indication = new CommonIndication(IndicationType.System_InstanceModified, bag, IndicationHelper.FixIndicationProperties(new InformationService.Contract2.PropertyBag {
                    {"ParentNetObject", string.Format("N:{0}", nodeId)}
                }));
                IndicationPublisher.CreateV3().ReportIndication(indication);
            }
        }

        /// <summary>
        /// Stores the value -2 for the CPU column, or for the three memory columns. The CPU check
        /// comes first, so a poller matching it never reaches the memory check, and pollers
        /// matching neither add nothing.
        /// </summary>
        private void SetPropertiesToReset(DiscoveredPoller poller)
        {
            if (poller == null)
                throw new ArgumentException("Poller must be set");

            if (new PolledCpu().IsPolledBy(poller))
            {
                // Keys are set through the indexer, so repeated calls overwrite an entry instead
                // of throwing on a duplicate key.
                propertiesToReset["CPULoad"] = -2;
            }
            else if (new PolledMemory().IsPolledBy(poller))
            {
                propertiesToReset["TotalMemory"] = -2;
                propertiesToReset["MemoryUsed"] = -2;
                propertiesToReset["PercentMemoryUsed"] = -2;
            }
        }

        /// <summary>
        /// Nothing is sent when no columns are queued. The dictionary is never cleared, so every
        /// later call on this instance sends all the columns collected so far.
        /// </summary>
        private void ResetProperties()
        {
            if (this.propertiesToReset.Count > 0)
            {
                try
                {
                    this.importer.NodeBLDALProvider.UpdateNode(this.propertiesToReset, this.nodeId);
                    log.Info(string.Format(CultureInfo.InvariantCulture, "Node's with id:{0} has been reset at properties: {1}", this.nodeId, this.propertiesToReset.Keys));
                }
                catch (Exception ex)
                {
                    // Failures are logged as a warning and swallowed, so the assignment changes
                    // already written stay in place.
                    log.WarnFormat("Resetting Node's data: {0} failed with exception: {1}", this.propertiesToReset.Keys, ex);
                }
            }
        }

        private bool NodeHasPollerAssigned(DiscoveredPoller poller)
        {
            if (poller == null)
                throw new ArgumentNullException("poller");

            // Matches on PollerType alone and ignores Enabled, so disabled entries count as
            // assigned.
            return this.nodePollers.Any(p => p.PollerType == poller.PollerType);
        }

        private bool NodeHasPollerEnabled(DiscoveredPoller poller)
        {
            if (poller == null)
                throw new ArgumentNullException("poller");

            // Requires at least one entry of the same type with Enabled set; appended enabled
            // entries count as well.
            return this.nodePollers.Any(p => p.PollerType == poller.PollerType && p.Enabled);
        }

        /// <summary>
        /// Deletes every "N" poller of the node in the database and empties the cache, so later
        /// checks on this instance treat the node as having none.
        /// </summary>
        public void DeleteNodePollers()
        {            
            this.pollersDAL.Delete("N", nodeId);
            this.nodePollers.Clear();
        }

        /// <summary>
        /// Works in three phases: it deletes deselected volumes found in the database, imports
        /// selected volumes that are not yet managed up to the license room, and then attaches SNMP
        /// and WMI volume pollers to each imported volume. It returns how many selected volumes
        /// were left out because of the limit.
        /// </summary>
        public int UpdateVolumes()
        {
            var volumesToDelete = this.Tree.GetAllTreeObjectsOfType<DiscoveredVolume>().Where(v => !v.IsSelected);

            // Database volumes are loaded only when at least one deselected volume exists.
            // Deselected volumes with no VolumeIndex match in the database are ignored.
            if (volumesToDelete.Count() > 0)
            {
                Volumes volumesFromDB = VolumeDAL.GetNodeVolumes(this.nodeId);

                foreach (var vol in Tree.GetAllTreeObjectsOfType<DiscoveredVolume>().Where(v => !v.IsSelected))
                {
                    Volume v = volumesFromDB.Where(dbv => dbv.VolumeIndex == vol.VolumeIndex).FirstOrDefault();
                    if (v != null)
                    {
                        log.InfoFormat("Removing volume [{0}] for node {1}", vol.VolumeDescription, this.nodeId);
                        VolumeDAL.DeleteVolume(v);

                        var coreBasicInfo = AuditingDAL.GetNodeCaptionAndStatus(this.nodeId);
                        var bag = new InformationService.Contract2.PropertyBag
                        {
                            {"InstanceType", "Orion.Volumes"},
                            {"NetObject", string.Format("N:{0}", this.nodeId)},
                            {"VolumeDescription", v.VolumeDescription},
                            {"ObjectStatus", coreBasicInfo.Value},
                            {"NodeCaption", coreBasicInfo.Key}
                        };
                        var indication = new CommonIndication(IndicationType.System_InstanceDeleted, bag, IndicationHelper.FixIndicationProperties(new InformationService.Contract2.PropertyBag {
                            {"ParentNetObject", string.Format("N:{0}", this.nodeId)}
                        }));
                        IndicationPublisher.CreateV3().ReportIndication(indication);
                    }
                }
            }
            
            Intervals settingsPollingIntervals = ImportHelper.GetSettingsPollingIntervals();

            List<int> managedVolumesId = new ImportDAL().GetManagedVolumesIndexes(this.nodeId);
            
            PolledEntityBase[] pollers = new PolledEntityBase[]
                {
                    new PolledSnmpVolume(),
                    new PolledWmiVolume()
                };

            
            FeatureManager featureManager = new FeatureManager();            
            int maxVolumesCount = 0;
            // For example, a limit of 100 with 97 existing volumes leaves room for 3. If 5 new
            // volumes are selected, the first 3 in tree order are kept and 2 is returned. Negative
            // room is clamped to 0, which drops every selected new volume.
            int maxVolumesCanBeAdded = (featureManager.GetMaxElementCount("Volumes") - VolumeDAL.GetVolumeCount());
            if (maxVolumesCanBeAdded < 0)
                maxVolumesCanBeAdded = 0;
            // Volumes whose index is already managed on this node are excluded, so they are
            // neither reimported nor counted against the limit.
            List<DiscoveredVolume> volumesSelectedForImport = Tree.GetAllTreeObjectsOfType<DiscoveredVolume>().Where(v => v.IsSelected && !managedVolumesId.Contains(v.VolumeIndex)).ToList();
            if (volumesSelectedForImport.Count > maxVolumesCanBeAdded)
            {
                maxVolumesCount = volumesSelectedForImport.Count - maxVolumesCanBeAdded;
                volumesSelectedForImport = volumesSelectedForImport.GetRange(0, maxVolumesCanBeAdded);
            }

            // A parent display name is passed to the import only when the tree holds exactly one
            // DiscoveredNode; otherwise null is passed.
            DiscoveredNode parentNode = null;
            IList<DiscoveredNode> parentNodes = Tree.GetAllTreeObjectsOfType<DiscoveredNode>();
            if (parentNodes != null && parentNodes.Count == 1)
                parentNode = parentNodes[0];

            foreach (var vol in volumesSelectedForImport)
            {
                // If the import leaves the id at -1, the volume gets no pollers and no indication.
                int volumeId = -1;
                this.importer.ImportVolume(vol, nodeId, parentNode != null ? parentNode.DisplayName : null, settingsPollingIntervals, out volumeId);
                if (volumeId != -1)
                {
                    foreach (var pollerEntity in pollers)
                    {
                        foreach (var targetPoller in pollerEntity.GetEntityPollers(discoveredPollers))
                        {
                            // Each matching discovered poller is used to build a poller bound to
                            // the new volume id, and all SNMP and WMI volume pollers are tried for
                            // every volume.
                            DiscoveredPoller poller = new DiscoveredPoller(targetPoller) { NetObjectID = volumeId };
                            // A false return is logged as already imported, and no creation
                            // indication is published for it.
                            if (this.importer.ImportPoller(poller))
                            {
                                var coreBasicInfo = AuditingDAL.GetNodeCaptionAndStatus(this.nodeId);
                                var bag = new InformationService.Contract2.PropertyBag
                                {
                                    {"InstanceType", "Orion.Volumes"},
                                    {"NetObject", string.Format("{0}:{1}", poller.NetObjectType, poller.NetObjectID)},
                                    {"DisplayName", poller.PollerType},
                                    {"ParentNetObject", string.Format("N:{0}", this.nodeId)},
                                    {"NodeCaption", coreBasicInfo.Key},
                                    {"ObjectStatus", coreBasicInfo.Value}
                                };
                                var indication = new CommonIndication(IndicationType.System_InstanceCreated, bag);
                                IndicationPublisher.CreateV3().ReportIndication(indication);
                                log.DebugFormat("Volume {0}: added poller {1}", volumeId, targetPoller.PollerType);
                            }
                            else
                                log.DebugFormat("Volume {0}: skipping poller {1} - already imported", volumeId, targetPoller.PollerType);
                        }
                    }
                }
            }

            return maxVolumesCount;
        }

    }
}
