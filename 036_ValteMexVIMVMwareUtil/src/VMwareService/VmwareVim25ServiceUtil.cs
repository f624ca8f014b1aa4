/*
 * Builds property collector requests and runs them through the service of a VMwareVim25Connection,
 * which must be connected. GetContentsRecursively walks the inventory with the traversal from
 * BuildFullTraversal. GetObjectProperties reads one object, and GetDynamicProperty picks a single
 * value out of that result. Null collector or root arguments fall back to the connection's own
 * property collector and root folder.
 */
using System.Linq;
using Vim25Api;

namespace ValteMex.VIM.VMware.Util.VMwareService
{
    /// <summary>
    /// Property collector queries over a <see cref="VMwareVim25Connection"/>.
    /// </summary>
    public class VmwareVim25ServiceUtil
    {
        public VmwareVim25ServiceUtil(VMwareVim25Connection connection)
        {
            Connection = connection;
        }

        public VMwareVim25Connection Connection { get; private set; }

        /// <summary>
        /// Collects the given properties of every object below the root (the root folder when null). Each entry of
        /// typeinfo names a type followed by its property paths.
        /// </summary>
        public ObjectContent[] GetContentsRecursively(ManagedObjectReference collector, ManagedObjectReference root, string[][] typeinfo, bool includeMors)
        {
            // Example: typeinfo {{"HostSystem", "name", "runtime.powerState"}} asks for those two
            // paths of every host reached; an entry with no element makes t[0] throw. allSpecified
            // makes the generated proxy send the all flag.
            var spec = new PropertyFilterSpec
            {
                propSet = typeinfo.Select(t => new PropertySpec
                {
                    type = t[0],
                    all = false,
                    allSpecified = true,
                    pathSet = t.Skip(1).ToArray()
                }).ToArray(),
                objectSet = new[]
                {
                    new ObjectSpec
                    {
                        obj = root ?? Connection.Root,
                        skip = false,
                        selectSet = includeMors ? BuildFullTraversal() : null
                    }
                }
            };

            return Connection.Service.RetrieveProperties(collector ?? Connection.PropCol, new[] { spec });
        }

        public ObjectContent[] GetObjectProperties(ManagedObjectReference collector, ManagedObjectReference mobj, string[] properties)
        {
            var spec = new PropertyFilterSpec
            {
                propSet = new[]
                {
                    new PropertySpec
                    {
                        type = mobj.type,
                        all = properties == null || properties.Length == 0,
                        allSpecified = true,
                        pathSet = properties
                    }
                },
                objectSet = new[]
                {
                    new ObjectSpec
                    {
                        obj = mobj,
                        skip = false
                    }
                }
            };

            return Connection.Service.RetrieveProperties(collector ?? Connection.PropCol, new[] { spec });
        }

        public object GetDynamicProperty(ManagedObjectReference mor, string propertyName)
        {
            ObjectContent[] contents = GetObjectProperties(null, mor, new[] { propertyName });
            // Returns null for an object without the property rather than throwing, so callers
            // must check.
            if (contents == null || contents.Length == 0 || contents[0].propSet == null)
                return null;

            DynamicProperty property = contents[0].propSet.FirstOrDefault(p => p.name == propertyName);
            return property == null ? null : property.val;
        }

        public OptionValue[] QueryOptions(string name)
        {
            // Uses the option manager from the service content, so Connect must have run first.
            return Connection.Service.QueryOptions(Connection.ServiceContent.setting, name);
        }

        /// <summary>
        /// Traversal from a folder through datacenters, compute resources, hosts and resource pools to every
        /// managed entity of the inventory.
        /// </summary>
        private static SelectionSpec[] BuildFullTraversal()
        {
            // Each selectSet entry names another spec of the returned array, and the server
            // resolves these names, so renaming a spec without its references breaks the walk.
            // rpToRp names itself to descend into nested pools, and visitFolders names itself to
            // descend into subfolders.
            var resourcePoolToResourcePool = Traversal("rpToRp", "ResourcePool", "resourcePool", "rpToRp", "rpToVm");
            var resourcePoolToVm = Traversal("rpToVm", "ResourcePool", "vm");
            var computeResourceToResourcePool = Traversal("crToRp", "ComputeResource", "resourcePool", "rpToRp", "rpToVm");
            var computeResourceToHost = Traversal("crToH", "ComputeResource", "host");
            var hostToVm = Traversal("HToVm", "HostSystem", "vm", "visitFolders");
            var datacenterToHostFolder = Traversal("dcToHf", "Datacenter", "hostFolder", "visitFolders");
            var datacenterToVmFolder = Traversal("dcToVmf", "Datacenter", "vmFolder", "visitFolders");
            var datacenterToDatastore = Traversal("dcToDs", "Datacenter", "datastore", "visitFolders");
            var visitFolders = Traversal("visitFolders", "Folder", "childEntity",
                "visitFolders", "dcToHf", "dcToVmf", "dcToDs", "crToH", "crToRp", "HToVm", "rpToVm");

            // All nine specs go into the start object's selectSet so that each name can be
            // resolved from there.
            return new SelectionSpec[]
            {
                visitFolders, datacenterToVmFolder, datacenterToHostFolder, datacenterToDatastore, computeResourceToHost,
                computeResourceToResourcePool, hostToVm, resourcePoolToResourcePool, resourcePoolToVm
            };
        }

        private static TraversalSpec Traversal(string name, string type, string path, params string[] selections)
        {
            // skip = false keeps the objects reached along each path in the result; skipSpecified
            // makes the proxy send that flag.
            return new TraversalSpec
            {
                name = name,
                type = type,
                path = path,
                skip = false,
                skipSpecified = true,
                selectSet = selections.Select(s => new SelectionSpec { name = s }).ToArray()
            };
        }
    }
}
