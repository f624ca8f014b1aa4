/*
 * Holds the inputs for an active-alerts query as plain settable properties: node and
 * triggering-object matches, id lists, paging by page index and size, an ordering clause and an
 * acknowledged flag. There are no defaults or checks, so unset arrays and lists stay null.
 */
namespace ValteMex.Orion.Core.Models.Alerting
{
    using System;
    using System.Collections.Generic;

    public class ActiveAlertsRequest
    {   
        public int RelatedNodeId { get; set; }

        public string RelatedNodeEntityUri { get; set; }

        public string[] TriggeringObjectEntityUris { get; set; }
            
        public string[] TriggeringObjectEntityNames { get; set; }

        public IEnumerable<Int32> LimitationIds { get; set; }

        public IEnumerable<Int32> AlertActiveIdsGlobal { get; set; }

        public Int32 CurrentPageIndex { get; set; }

        public Int32 PageSize { get; set; }

        public String OrderByClause { get; set; }

        public bool ShowAcknowledgedAlerts { get; set; }
    }
}
