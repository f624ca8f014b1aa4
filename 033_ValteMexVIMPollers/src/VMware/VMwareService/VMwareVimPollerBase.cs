/*
 * Base for pollers tied to one node address, with a helper that flattens a type name and its
 * property names into a single array.
 */
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Core.Common.Models;
using ValteMex.VIM.Common.VMWareAPI;
using ValteMex.VIM.Contract;
using ValteMex.VIM.Pollers.VMware.VMwareService.Vim25;
using ValteMex.VIM.VMware.Util;
using ValteMex.VIM.VMware.Util.VMwareService;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Services.Protocols;

namespace ValteMex.VIM.Pollers.VMware.VMwareService
{
    /// <summary>
    /// Base class for VMware pollers bound to an address
    /// </summary>
    public abstract class VMwareVimPollerBase
    {
        protected String Address { get; set; }

        public VMwareVimPollerBase(String address)
        {
            this.Address = address;
        }

        /// <summary>
        /// The type name comes first, then the properties in their order, so ("HostSystem",
        /// ["name", "runtime"]) gives ["HostSystem", "name", "runtime"]. A null collection throws
        /// at Count.
        /// </summary>
        protected string[] MakeTypeInfo(string type, ICollection<string> properties)
        {
            var list = new List<string>(1 + properties.Count);
            list.Add(type);
            list.AddRange(properties);
            return list.ToArray();
        }
    }
}
