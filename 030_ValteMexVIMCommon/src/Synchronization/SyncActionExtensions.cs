/*
 * Classifies sync actions by type. AddNodeToVim and AddNodeAndSetPollingToVMan count as creating a
 * node; those two, UseCredentialFromVim and UseCredentialFromVMan count as shown for review. Any
 * other type gives false for both checks.
 */
namespace ValteMex.VIM.Common.Synchronization
{
    public static class SyncActionExtensions
    {
        public static bool IsCreatingNewNode(this SyncAction syncAction)
        {
            return syncAction.Type == SyncActionType.AddNodeToVim
                || syncAction.Type == SyncActionType.AddNodeAndSetPollingToVMan;
        }

        public static bool IsInReviewScreen(this SyncAction syncAction)
        {
            return syncAction.Type == SyncActionType.AddNodeToVim || 
                   syncAction.Type == SyncActionType.AddNodeAndSetPollingToVMan || 
                   syncAction.Type == SyncActionType.UseCredentialFromVim ||
                   syncAction.Type == SyncActionType.UseCredentialFromVMan;
        }
    }
}
