/*
 * VM action result that adds the ID and name of the destination datastore.
 */
using System;

namespace ValteMex.VIM.Common.ManagementActions
{
    [Serializable]
    public class VmRelocationActionJobResult : VmManagementActionJobResult
    {
        public int DestinationDatastoreId { get; set; }

        public string DestinationDatastoreName { get; set; }
    }
}
