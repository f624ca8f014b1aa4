/*
 * Maps a cloud instance state to a VimManagedStatus value.
 */
using ValteMex.VIM.Common.Models;

namespace ValteMex.VIM.Common.CloudMonitoring
{
    public interface IInstanceStatusTranslator
    {
        VimManagedStatus TranslateInstanceState(CloudInstanceState cloudInstanceState);
    }
}
