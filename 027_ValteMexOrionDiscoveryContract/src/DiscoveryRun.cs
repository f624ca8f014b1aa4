/*
 * Represents one discovery run as a discovered item that holds its endpoints, start time, elapsed
 * time and outcome in the base property table. The constructor registers all four values and then
 * replaces the endpoint list's null default with an empty list, so callers can add endpoints right
 * away.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using ValteMex.Orion.Discovery.Contract.Enums;

namespace ValteMex.Orion.Discovery.Contract
{
    public class DiscoveryRun : DiscoveredItem
    {
        public DiscoveryRun()
            : base("DiscoveryRun")
        {
            InternalProperties.Add("Endpoints", new DiscoveredPropertyCollectionOfT<DiscoveredEndpoint>("endpoints"));
            InternalProperties.Add("Elapsed", new DiscoveredPropertyOfT<TimeSpan>("elapsed"));
			InternalProperties.Add("Outcome", new DiscoveredPropertyOfT<DiscoveryOutcome>("outcome"));
			InternalProperties.Add("StartTime", new DiscoveredPropertyOfT<DateTime>("startTime"));
            Endpoints = new List<DiscoveredEndpoint>();
        }

        public DateTime StartTime
        {
	        // StartTime, Elapsed and Outcome go through the internal indexer, while Endpoints
	        // reads the table directly; both routes reach the same entry.
	        get { return (DateTime) this["StartTime"]; }
        	set { this["StartTime"] = value; }
        }

        public TimeSpan Elapsed
        {
            get { return (TimeSpan)this["Elapsed"]; }
            set { this["Elapsed"] = value; }
        }

        public List<DiscoveredEndpoint> Endpoints
        {
            get { return (List<DiscoveredEndpoint>)InternalProperties["Endpoints"].Value; }
            // Assigning null is accepted here, and the getter then returns null.
            set { InternalProperties["Endpoints"].Value = value; }
        }

	    public DiscoveryOutcome Outcome
        {
            get { return (DiscoveryOutcome) this["Outcome"]; }
            set { this["Outcome"] = value; }
        }

	    public override string ElementName
	    {
	    	get{ return "discoveryRun"; }
	    }
    }
}
