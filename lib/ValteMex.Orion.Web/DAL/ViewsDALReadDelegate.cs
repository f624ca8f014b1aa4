using System.Data;

namespace ValteMex.Orion.Web.DAL
{
    /// <summary>
    /// Callback that receives only the data reader, with no view.
    /// </summary>
    public delegate void ViewsDALReadDelegate(IDataReader reader);
}
