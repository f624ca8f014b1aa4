namespace ValteMex.Orion.Discovery.Contract.Interfaces
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using Configuration;
    using Contract.Inventory;
    using Core.Models.Credentials;
    using Core.Models.Discovery;
    using Core.Models.DiscoveredObjects;
    using Deduplication;
    using Discovery.Contract;
    using Models;

    /// <summary>
    /// Describes a range of addresses between StartAddress and EndAddress, plus a count of hops
    /// left.
    /// </summary>
    public interface IAddressRangeProvider
    {
        IPAddress StartAddress { get; }
        IPAddress EndAddress { get; }
        int HopLeftCount { get; }
    }

    public interface IConfigurationManager
    {
        DiscoveryConfigurationSection GetSection(string name);

        T GetJobDescription<T>() where T : DiscoveryPluginJobDescriptionBase;
    }

    public interface ICredentialProvider
    {
        SerializableCredentialList Credentials { get; set; }
    }

    public interface IAgentsDiscoveryInfoProvider
    {
        bool DiscoverAgentNodes { get; }

        List<string> AgentsAddresses { get;}
    }

    public interface IActiveDirectoryTargetProvider
    {
        IEnumerable<ActiveDirectoryTarget> ActiveDirectoryTargets { get; }
    }

    /// <summary>
    /// Checks a discovered node for duplicates at import time and returns a
    /// DuplicateDetectorResult.
    /// </summary>
    public interface IDiscoveryImportDeDuplicateManager
    {
        DuplicateDetectorResult IsDuplicate(DiscoveredNode discoveredNode);
    }

    public interface IMacProvider
    {
        List<string> MacList { get; }
    }

    public interface INewEndPointsStorage
    {
        void AddNewEndpoint(DiscoveredEndpoint newEndpoint);

        void AddEndPointEnumerator(IEnumerable<DiscoveredEndpoint> endpointSource);
    }

    /// <summary>
    /// HasNodeId should be checked before reading NodeId; GetNodeId returns the same information as
    /// a nullable value.
    /// </summary>
    public interface INodeIdProvider
    {
        bool HasNodeId { get; }
        int NodeId { get; }
        int? GetNodeId();
    }

    public interface ITargetProvider
    {
        List<DiscoveryTargetBase> Targets { get; set; }
    }

    public interface IWmiConfigurationProvider
    {
        TimeSpan WmiRetryInterval { get; set; }
        int WmiRetries { get; set; }
        bool WmiAutoCorrectRDNSInconsistency { get; set; }
    }

    /// <summary>
    /// Checks a single endpoint with no pair to compare against, unlike IDuplicateDetector.
    /// </summary>
    public interface IEarlyDuplicateDetector
    {
        bool IsDuplicate(DiscoveredEndpoint endpoint);
    }

    /// <summary>
    /// Detects duplicates of new candidates against current content of the service.
    /// </summary>
    public interface IDuplicateDetector
    {
        /// <summary>
        /// IsDuplicate may return a result whose Result is null, meaning the check could not
        /// decide.
        /// </summary>
        DuplicateTestResult IsDuplicate(DiscoveredEndpoint target, DiscoveredEndpoint source);
        int Priority { get; }
    }

    /// <summary>
    /// Provides merge mechanism for duplicates. This has to be there because with statistics we want to make sure
    /// that only one statistic exists in history for each interface. Merge is implemented by each step and called
    /// by deduplication phase for each step in case of duplicate.
    /// </summary>
    public interface IDuplicateMerge
    {
        void Migrate(DiscoveredEndpoint target, DiscoveredEndpoint source);
        int Priority { get; }
    }

    /// <summary>
    /// Detects duplicates against already imported database. The result of this should be question for user
    /// whether to overwrite particular object or skip it. If there was no importer then there should be no 
    /// duplicates detectors either.
    /// </summary>
    public interface IImportDuplicateDetector
    {
        /// <summary>
        /// Works by discovered node ID, so it compares against data already stored, not against
        /// endpoints held in memory.
        /// </summary>
        DuplicateDetectorResult IsDuplicate(int discoveredNodeID);

        int Priority { get; }
    }

    public interface IImportDuplicateDetectorProvider
    {
        IEnumerable<IImportDuplicateDetector> CreateDetectors(ImportContext context);
    }
}
