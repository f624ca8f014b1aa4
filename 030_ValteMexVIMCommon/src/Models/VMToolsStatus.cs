/*
 * Holds a VMToolsStatusType, either parsed from a tools state string or passed in directly.
 */
using System;

namespace ValteMex.VIM.Common.Models
{
    public class VMToolsStatus
    {
        public VMToolsStatusType StatusType { get; private set; }

        private VMToolsStatus() {}

        public VMToolsStatus(string state)
        {
            // Null or empty input maps to Unknown before the switch, so ToLowerInvariant is never
            // called on null.
            if (String.IsNullOrEmpty(state))
                StatusType = VMToolsStatusType.Unknown;
            else
            {
                // Matching ignores case, so "toolsOk" and "TOOLSOK" both give ToolsOk. Any other
                // text, including text with surrounding whitespace, falls through to Unknown.
                switch (state.ToLowerInvariant())
                {
                    case "toolsold": StatusType = VMToolsStatusType.ToolsOld; break;
                    case "toolsnotinstalled": StatusType = VMToolsStatusType.ToolsNotInstalled; break;
                    case "toolsnotrunning": StatusType = VMToolsStatusType.ToolsNotRunning; break;
                    case "toolsok": StatusType = VMToolsStatusType.ToolsOk; break;
                    default: StatusType = VMToolsStatusType.Unknown; break;
                }
            }
        }

        public VMToolsStatus(VMToolsStatusType state)
        {
            StatusType = state;
        }

        
    }
}
