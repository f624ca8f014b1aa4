/*
 * Maps a cloud instance state to availability: 100 when Running, 0 for every other state.
 */
namespace ValteMex.VIM.Common.Models
{
    public static class CloudInstanceStateMethods
    {
        public static int ToAvailability(this CloudInstanceState instanceState)
        {
            return instanceState == CloudInstanceState.Running ? 100 : 0;
        }
    }
}
