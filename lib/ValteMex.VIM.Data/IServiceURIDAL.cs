/*
 * Declares reading all service URI templates.
 */
using System.Collections.Generic;
using ValteMex.VIM.Common.Models;

namespace ValteMex.VIM.Data
{
    public interface IServiceURIDAL
    {
        IEnumerable<ServiceURI> GetVMServiceURIs();
    }
}
