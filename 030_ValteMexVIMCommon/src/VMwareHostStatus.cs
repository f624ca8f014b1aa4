/*
 * VMware host status; Unknown is zero and so the default.
 */
namespace ValteMex.Orion.Core.Common.Models
{
    public enum VMwareHostStatus
    {
        Unknown = 0,
        NeedCreds = 1,
        Up = 2
    }
}
