/*
 * Tells whether a discovery profile is set to run on a schedule.
 */
namespace ValteMex.Orion.Core.Discovery.DAL
{
    internal interface IDiscoveryDAL
    {
        bool IsProfileScheduled(int profileId);
    }
}
