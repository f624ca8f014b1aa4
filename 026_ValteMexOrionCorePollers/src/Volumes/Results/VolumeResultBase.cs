using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Pollers.Framework;


namespace ValteMex.Orion.Core.Pollers.Volumes.Results
{
    /// <summary>
    /// Previously known as VolumeIdentifier.
    /// This class uses a delimited string to encode the volume descriptor, therefore this result can be transfered along the pipeline and reused by any other poller as all information regarding the volume was moved to the descriptor.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.valtemex.com/2008/Orion", Name = "VolumeResultBase")]
    public class VolumeResultBase : PollerResultBase
    {
        /// <summary>
        /// Encoded descriptor for the volume. Because it carries all identifying data, later
        /// pollers can reuse this result without extra settings.
        /// </summary>
        [DataMember]
        public string VolumeDescriptor { get; set; }


	    public override string ToString()
		{
			var pollerResult = base.ToString();
			return $"VolumeIdentifier:{VolumeDescriptor},{pollerResult}";
	    }
    }
}
