/*
 * Abstract base for job progress records that subclasses turn into a string and fill back from
 * one.
 */
using System.Runtime.Serialization;

namespace ValteMex.NTM.JobSchedulingService.Contract
{
    [DataContract(Name = "JobProgressBase", Namespace = "http://www.contracts.example/NTM/DataContract/2012/03")]
	public abstract class JobProgressBase
	{
		public abstract string ToString();
		public abstract void FillFromSerializedString(string serializedData);
	}
}
