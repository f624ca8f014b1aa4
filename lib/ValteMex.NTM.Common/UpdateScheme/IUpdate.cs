using System;

namespace ValteMex.NTM.Common.UpdateScheme
{
    /// <summary>
    /// One upgrade step; Initialize hands it the services it reads before Execute runs.
    /// </summary>
    public interface IUpdate
    {
        void Initialize(IServiceProvider services);

        void Execute();
    }
}
