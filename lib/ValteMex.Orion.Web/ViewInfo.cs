/*
 * Plain data holder with one settable integer, ViewID.
 */
namespace ValteMex.Orion.Web
{
    public class ViewInfo
    {
        public int ViewID { get; set; }
    }
}
