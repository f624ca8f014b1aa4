using System;
using System.Runtime.Serialization;

using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Node.Results
{
	[Serializable]
	[DataContract(
		Name = "NodeUptimeResult",
		Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class NodeUptimeResult : PollerResultBase
    {
		[DataMember]
		public double SysUptime { get; set; }

		[DataMember]
		public DateTime TimeStamp { get; set; }

        /// <summary>
        /// IsRequired=false lets data without this member still deserialize, and the flag is then
        /// false.
        /// </summary>
        [DataMember(IsRequired=false, EmitDefaultValue=true)]
        public bool SysUptime64bit { get; set; }
		
		public NodeUptimeResult()
		{
			// -1 marks an uptime that was never read, the same value NodeUptimePoller stores when
			// parsing fails; MinValue marks a missing timestamp.
			SysUptime = -1;
            SysUptime64bit = false;
			TimeStamp = DateTime.MinValue;
		}
	}
}
