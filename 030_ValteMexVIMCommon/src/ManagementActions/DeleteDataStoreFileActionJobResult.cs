/*
 * Datastore action result that adds the IDs of the deleted file and of its datastore.
 */
using System;

namespace ValteMex.VIM.Common.ManagementActions
{
    [Serializable]
    public class DeleteDataStoreFileActionJobResult : DsManagementActionJobResult
    {
        public int FileId { get; set; }

        public int DataStoreId { get; set; }
    }
}
