using System.Collections.Generic;

namespace ValteMex.NTM.Common.UpdateScheme
{
    /// <summary>
    /// The updates of one installer step, run in list order.
    /// </summary>
    public interface IUpdatePackage
    {
        List<IUpdate> Updates { get; set; }

        void ExecuteUpdates();
    }
}
