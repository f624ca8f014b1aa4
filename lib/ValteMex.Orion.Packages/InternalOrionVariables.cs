namespace ValteMex.Orion.Packages
{
    /// <summary>
    /// Names of the variables that hold the packaging system's own files and folders.
    /// </summary>
    public static class InternalOrionVariables
    {
        public static class Path
        {
            public const string PackagesRoots = "Internal.Path.PackagesRoots";
            public const string PackagesRepository = "Internal.Path.PackagesRepository";
            public const string CurrentStateFile = "Internal.Path.CurrentStateFile";
            public const string DatabasePreparedTasksPath = "Internal.Path.DatabasePreparedTasksPath";
            public const string DatabaseCommittedTasksPath = "Internal.Path.DatabaseCommittedTasksPath";
            public const string MenuItemsPreparedTasksPath = "Internal.Path.MenuItemsPreparedTasksPath";
            public const string WebsitePreparedTasksPath = "Internal.Path.WebsitePreparedTasksPath";
            public const string WebsiteCommittedTasksPath = "Internal.Path.WebsiteCommittedTasksPath";
        }
    }
}
