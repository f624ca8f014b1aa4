using System.Collections.Generic;

namespace ValteMex.VIM.Data
{
    /// <summary>
    /// Reads the VMware settings that discovery profiles of older versions kept in their own columns.
    /// </summary>
    public interface IMigrationDAL
    {
        bool IsPollEsxEnabled(int profileId);

        IEnumerable<long> GetCredentials(int profileId);
    }
}
