/*
 * Supplies job scheduler helper proxies together with an RSA public key.
 */
using System.Security.Cryptography;
using ValteMex.Orion.Core.Common.JobEngine;

namespace ValteMex.VIM.Common
{
    public interface IJobSchedulerFactory
    {
        RSA PublicKey { get; }
        IJobSchedulerHelper CreateProxy();
    }
}
