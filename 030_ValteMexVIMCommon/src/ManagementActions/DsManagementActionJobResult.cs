/*
 * Management action result that also records the datastore's name.
 */
using System;

namespace ValteMex.VIM.Common.ManagementActions
{
    [Serializable]
    public class DsManagementActionJobResult : ManagementActionJobResult
    {
        public string DataStoreName { get; set; }
    }
}
