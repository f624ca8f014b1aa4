/*
 * Declares updating the new-hosts-found notification for a platform.
 */
using ValteMex.VIM.Common;

namespace ValteMex.VIM.Data.Notifications
{
    public interface INotificationsManager
    {
        void UpdateNewNodesFoundNotification(int count, VirtualizationPlatform platform);
    }
}
