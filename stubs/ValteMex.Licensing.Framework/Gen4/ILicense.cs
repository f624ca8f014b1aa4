// Stand-in for the fourth generation licence contract (nothing implements it here: no licence exists).
using System;

namespace ValteMex.Licensing.Gen4.Interfaces
{
    public interface ILicense
    {
        DateTime Expiration { get; }
        DateTime MaintenanceExpiration { get; }
    }
}
