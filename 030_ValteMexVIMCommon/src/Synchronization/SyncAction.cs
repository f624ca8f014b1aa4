using System;
using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Synchronization
{
    [DataContract(Name = "SyncAction", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
    public class SyncAction
    {
        public SyncAction()
        {
            Id = Guid.NewGuid();
        }

        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public Guid DiffId { get; set; }

        [DataMember]
        public bool IsDisabled { get; set; }

        [DataMember]
        public SyncActionType Type { get; set; }

        /// <summary>
        /// Result of the synchronization tasks are aggregated to the summary,
        /// it makes sense to aggregate the important ones on the top of the list,
        /// this allows us to calculate queue order for different SyncActionTypes.
        /// </summary>
        public int Priority
        {
            get
            {
                switch (Type)
                {
                    case SyncActionType.TestWmiCredential:
                        return 10;
                    case SyncActionType.UseCredentialFromVMan:
                    case SyncActionType.UseCredentialFromVim:
                        return 20;
                    case SyncActionType.AddNodeToVim:
                        return 30;
                    case SyncActionType.SetPollingToVim:
                    case SyncActionType.SetPollingToVMan:
                        return 40;
                    case SyncActionType.PollThroughParentVCenter:
                        return 90;
                    default:
                        return 100;
                }
            }
        }       
    }
}
