using System.Data;

namespace ValteMex.Orion.Web.DAL
{
    /// <summary>
    /// Callback that receives a data reader together with the view it reads for.
    /// </summary>
    public delegate void ResourcesDALReadDelegate(IDataReader reader, ViewInfo view);
}
