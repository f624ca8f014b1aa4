/*
 * Serializable base for poll results: the outcome starts as Unknown, and a null Error is left out
 * of the serialized form.
 */
using System.Runtime.Serialization;

namespace ValteMex.Orion.Pollers.Framework
{
    [DataContract(Name = "PollerResultBase", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    [System.Serializable]
    public abstract class PollerResultBase
    {
        public PollerResultBase()
        {
            this.Outcome = ResultState.Unknown;
        }

        [DataMember]
        public ResultState Outcome { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public ResultError Error { get; set; }

        public override string ToString()
        {
			// Prints only the outcome, for example "PollResult:Unknown" for a fresh result.
			return string.Format("PollResult:{0}", Outcome);
        }
    }
}
