/*
 * Carries one progress message for an action run.
 */
using System;

namespace ValteMex.Orion.Core.Models.Actions
{
    public class ActionProgressInfo
    {
        public String Message { get; set; }
    }
}
