/*
 * Records activities as they are added and removed, keyed by an IP string and an activity type.
 */
namespace ValteMex.Orion.Discovery.Contract.Interfaces
{
    public interface IActivityWatcher
    {
        void AddActivity(string ip, string activityType);

        void RemoveActivity(string ip, string activityType);
    }
}
