using System;
using System.Collections.Generic;

namespace ValteMex.Orion.Core.Common.Models
{
    /// <summary>
    /// The poller assignments of a net object.
    /// </summary>
    [Serializable]
    public class Pollers : List<PollerAssignment>
    {
    }
}
