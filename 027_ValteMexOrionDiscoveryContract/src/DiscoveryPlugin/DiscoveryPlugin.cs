namespace ValteMex.Orion.Discovery.Contract.DiscoveryPlugin
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using Core.Models.Discovery;
    using Core.Models.DiscoveredObjects;
    using Core.Models.Interfaces;
    using Core.Models.OldDiscoveryModels;
    using Core.SharedCredentials;
    using Inventory;
    using Interfaces;
    using PostProcessing;

    /// <summary>
    /// The core contract every discovery plug-in implements. The other interfaces in this file are
    /// optional additions.
    /// </summary>
    public interface IDiscoveryPlugin
    {
        DiscoveryPluginJobDescriptionBase GetJobDescription(DiscoveryConfigurationBase discoveryConfiguration);

        /// <summary>
        /// Gets the list of detection activities of the plug-in. <see cref="Activity"/>
        /// </summary>
        IList<Activity> GetDetectionDefinitions();

        IList<InventoryStep> GetInventoryDefinitions();

        IList<PostProcessingTask> GetPostProcessingTaskDefinition();

        /// <summary>
        /// Loads the results stored for a profile ID.
        /// </summary>
        DiscoveryPluginResultBase LoadResults(int profileID);

        /// <summary>
        /// The log callback takes a message and a double, as with UpdateImportStatuses.
        /// </summary>
        void ImportResults(DiscoveryResultBase discoveryResult, Action<string, double> log);

        DiscoveryPluginResultBase GetProfileResultFromDiscoveryRun(DiscoveryRun discoveryRun, DiscoveryJobContext jobContext);

        void StoreDiscoveryResult(DiscoveryResultBase result);

        /// <summary>
        /// Lists the extra types the plug-in's results use, so they can be handled when results are
        /// serialized.
        /// </summary>
        List<Type> GetKnownTypes();

        string GetImportPhaseName();

        /// <summary>
        /// Returns a new plug-in result with items on the ignore list taken out of the given
        /// result.
        /// </summary>
        DiscoveryPluginResultBase FilterOutItemsFromIgnoreList(DiscoveryResultBase pluginResultBase);
    }

    /// <summary>
    /// Lets a plug-in process a discovery result further.
    /// </summary>
    public interface IBussinessLayerPostProcessing
    {
        void ProcessDiscoveryResult(DiscoveryResultBase result);
    }

    /// <summary>
    /// This discovery plug-in interface is used by Discovery Engine/Discovery Central job that needs to perform certain activity right before discovery configuration
    /// is stored to DB and before starting of discovery
    /// </summary>
    public interface IModifyConfiguration
    {
        /// <summary>
        /// PluginConfiguration root element provided by ConfigurationManager can be modified using ConfigurationManager.
        /// </summary>
        void Configure(IConfigurationManager configurationManager);
    }

    public interface IDefaultTreeState
    {
        void SetTreeDefaultState(DiscoveredObjectTree treeOfSelection);
    }

    /// <summary>
    /// Support for a discovery of a single node. The node ID is nullable for the case where no node
    /// exists yet.
    /// </summary>
    public interface IOneTimeJobSupport
    {
        DiscoveryPluginConfigurationBase GetOneTimeJobConfiguration(int? nodeId, IPAddress ip, List<Credential> credentials);

        void GetDiscoveredResourcesManagedStatus(DiscoveredObjectTree treeOfSelection, int nodeId);

        /// <summary>
        /// Returns a mapping from string keys to integer IDs.
        /// </summary>
        Dictionary<string, int> UpdateDiscoveredResourcesManagedStatus(DiscoveredObjectTree treeOfSelection, int nodeId);
        IEnumerable<IDiscoveredObjectGroup> GetDiscoveredObjectGroups();
        IEnumerable<ISelectionType> GetSelectionTypes();
    }

    /// <summary>
    /// Plug-ins expose their duplicate rules through this provider and IDuplicateMergeProvider.
    /// </summary>
    public interface IDuplicateDetectorProvider
    {
        IEnumerable<IDuplicateDetector> CreateDetectors();
    }

    public interface IDuplicateMergeProvider
    {
        IEnumerable<IDuplicateMerge> CreateMergeObjects();
    }

    /// <summary>
    /// This interface is an extension to the <see cref="IDiscoveryPlugin"/>.
    /// Can be used if plugin contains generic data store that stores all job informations that's being specified
    /// by one java class implementing <see cref="DiscoveryPluginJobDescriptionBase"/>.
    /// </summary>
    public interface IDiscoveryPluginConfigurationStoreExtension
    {
        /// <summary>
        /// Store discovery configuration.
        /// </summary>
        /// <param name="configuration">job configuration</param>
        /// <returns>List of profile ids for different discovery job types that has to be taken care of.</returns>
        List<int> StoreDiscoveryConfiguration(DiscoveryConfigurationBase configuration);

        /// <summary>
        /// Load discovery configuration
        /// </summary>
        void LoadDiscoveryConfiguration(DiscoveryConfigurationBase configuration);
    }

    /// <summary>
    /// Same as <see cref="IDiscoveryPluginConfigurationStoreExtension"/> but gives possibility to do custom preprocessing
    /// of the discovery configuration for particular plugin before they are converted to the job description and stored to DB.
    /// </summary>
    public interface IDiscoveryPluginConfigurationStoreExtension2 : IDiscoveryPluginConfigurationStoreExtension
    {
        void PreProcessDiscoveryConfiguration(DiscoveryConfigurationBase configuration);
    }

    /// <summary>
    /// Returns a mapping from string keys to integer IDs for elements that are already managed.
    /// </summary>
    public interface IGetManagedElements
    {
        Dictionary<string, int> GetAlreadyManagedElements(List<DiscoveryResultBase> results);
    }

    public interface IScheduledResultConvertor
    {
        /// <summary>
        /// Creates DiscoveryPluginResultBase object from <see cref="DiscoveryResult"/> object which is not supported anymore in newer versions of Orion
        /// </summary>
        /// <param name="oldResult">DiscoveryResult object loaded from the database</param>
        DiscoveryPluginResultBase CreatePluginResultFromOldDiscoveryResult(DiscoveryResult oldResult);
    }

    /// <summary>
    /// This interface can be used by Scheduled discovery to be able to load results already imported from either polling engine or discovery central server.
    /// </summary>
    public interface IScheduledDiscoveryImport
    {
        IEnumerable<IDiscoveredObjectGroupScheduledImport> GetScheduledDiscoveryObjectGroups();

        /// <summary>
        /// Get stored result
        /// </summary>
        DiscoveryPluginResultBase LoadResults(int profileID, int discoveredNodeID);
    }

    public interface IScheduledDiscoveryIgnore : IScheduledDiscoveryImport
    {
        /// <summary>
        /// Store DiscoveryPluginResultBase to the list of ignored results
        /// </summary>
        void StoreResultsToIgnoreList(DiscoveryResultBase discoveryResult);

        /// <summary>
        /// Load already stored ignored results
        /// </summary>
        DiscoveryPluginResultBase LoadIgnoredResults(int ignoredNodeID);

        /// <summary>
        /// The reverse of StoreResultsToIgnoreList.
        /// </summary>
        void RemoveResultsFromIgnoreList(DiscoveryResultBase discoveryResult);
    }

    public interface ISupportImportLog
    {
        void SetImportLogCallback(Action<DiscoveryLogItem> logItem);
    }

    /// <summary>
    /// This interface can be used by Scheduled discovery to be able to update status of imported items when some discovered results is being deleted.
    /// </summary>
    public interface IScheduledDiscoveryPlugin : IDiscoveryPlugin
    {
        /// <summary>
        /// Update status of already imported objects.
        /// </summary>
        void UpdateImportStatuses(DiscoveryResultBase discoveryResult, Action<string, double> log);
    }

    public interface IResultManagement
    {
        /// <summary>
        /// Deletes all results stored for one profile.
        /// </summary>
        void DeleteResultsForProfile(int profileId);
    }

    public interface IAgentPluginJobSupport
    {
        string PluginId { get; }
    }

    public interface IDiscoveryMigration
    {
        /// <summary>
        /// Gets the discovery configuration from old database
        /// </summary>
        /// <param name="profileID">The profile ID.</param>
        string GetDiscoveryConfiguration(int profileID);
    }
}
