/*
 * Records one way an element was discovered: a required method label, plus a message, an outcome
 * and a duration. Each value lives in the base property table under its key, and a typed property
 * casts it on read.
 */
using System;
using ValteMex.Orion.Discovery.Contract.Enums;

namespace ValteMex.Orion.Discovery.Contract
{
    public class DiscoveryMethod : DiscoveredItem
    {
        public override string ElementName
        {
            get { return "discoveryMethod"; }
        }

        public DiscoveryMethod(string method) : base("DiscoveryMethod")
        {
            // The label must be non-null and non-empty; the other three values have no such check.
            if (method == null)
            {
                throw new ArgumentNullException("method");
            }
            if (method.Length == 0)
            {
                throw new ArgumentException("method is empty", "method");
            }
            
            InternalProperties.Add("Method", new DiscoveredPropertyOfT<string>("method"));
            InternalProperties.Add("Message", new DiscoveredPropertyOfT<string>("message"));
		    // Outcome and DiscoveryDuration start as boxed defaults, so their getters can unbox
		    // before anything is set; Message starts as null.
		    InternalProperties.Add("Outcome", new DiscoveredPropertyOfT<DiscoveryOutcome>("outcome"));
		    InternalProperties.Add("DiscoveryDuration", new DiscoveredPropertyOfT<TimeSpan>("discoveryDuration"));

            // This runs only after the keys exist, because the setter looks the key up and would
            // throw KeyNotFoundException before the Add calls.
            Method = method;
        }

        public string Message
        {
            get { return (string)InternalProperties["Message"].Value; }
            set { InternalProperties["Message"].Value = value; }
        }

        public string Method
        {
            get { return (string)InternalProperties["Method"].Value; }
            set { InternalProperties["Method"].Value = value; }
        }

        public DiscoveryOutcome Outcome
        {
            get { return (DiscoveryOutcome)InternalProperties["Outcome"].Value; }
            set { InternalProperties["Outcome"].Value = value; }
        }

        public TimeSpan DiscoveryDuration
        {
            get { return (TimeSpan)InternalProperties["DiscoveryDuration"].Value; }
            // A += on this property reads through the getter and writes the sum back here.
            set { InternalProperties["DiscoveryDuration"].Value = value; }
        }
        
    }
}
