/*
 * Plain record of one finished discovery run for a profile: optional batch ID, numeric result and
 * its description, finish time, an auto-import flag and error text.
 */
using System;

namespace ValteMex.Orion.Core.Models.Discovery
{
    public class DiscoveryLog
    {
        public int ProfileID { get; set; }
        public Guid? BatchID { get; set; }
        public int Result { get; set; }
        public string ResultDescription { get; set; }
        public DateTime FinishedTimeStamp { get; set; }
        public bool AutoImport { get; set; }
        public string ErrorMessage { get; set; }
    }
}
