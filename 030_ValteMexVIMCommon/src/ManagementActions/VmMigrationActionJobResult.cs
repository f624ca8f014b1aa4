/*
 * VM action result that adds the host the machine was moved to.
 */
using System;

namespace ValteMex.VIM.Common.ManagementActions
{
    [Serializable]
    public class VmMigrationActionJobResult : VmManagementActionJobResult
    {
        public int DestinationHostId { get; set; }
    }
}
