using System;

namespace ValteMex.Packaging.Core.PostActions.Database
{
    /// <summary>
    /// A database post action of a package: BeforeActionSqlScript runs when the package is
    /// installed (again when the script changes), UninstallActionSqlScript when it is removed.
    /// </summary>
    public class DatabaseTask
    {
        public Guid Id { get; set; }

        public string PackageId { get; set; }

        public int Order { get; set; }

        public string BeforeActionSqlScript { get; set; }

        public string UninstallActionSqlScript { get; set; }

        /// <summary>
        /// Set on a planned task that removes the action.
        /// </summary>
        public bool Uninstall { get; set; }
    }
}
