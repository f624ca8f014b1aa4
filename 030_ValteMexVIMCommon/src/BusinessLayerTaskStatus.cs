/*
 * Lists the states a business-layer task lookup can report: running, finished or not found.
 */
namespace ValteMex.VIM.Common
{
    public enum BusinessLayerTaskStatus
    {
        Running,
        Finished,
        NotFound,
    }
}
