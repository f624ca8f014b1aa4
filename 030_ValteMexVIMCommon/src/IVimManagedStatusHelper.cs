/*
 * Converts a numeric status id into a VimManagedStatus value.
 */
using ValteMex.VIM.Common.Models;

namespace ValteMex.VIM.Common
{
    public interface IVimManagedStatusHelper
    {
        VimManagedStatus MapStatusId(int statusId);
    }
}
