/*
 * Progress of a management action job: the job ID, the percent done and whether cancellation was
 * requested; XMLSerialize turns it into an XML string.
 */
using System;
using ValteMex.VIM.Common.Helpers;

namespace ValteMex.VIM.Common.ManagementActions
{
    [Serializable]
    public class ManagementActionsJobProgress
    {
        public string JobId { get; set; }

        public int Percent { get; set; }

        public bool IsCancellationPending { get; set; }

        public string XMLSerialize()
        {
            return SerializationHelper.XMLSerialize(this);
        }
    }
}
