/*
 * Polls one AWS region for a set of instance IDs and packs everything found into a single
 * CloudAWSPollerResult. DoPoll validates settings and credentials, then runs three stages in a
 * fixed order: instance details plus CloudWatch metrics, auto-scaling membership, and volumes with
 * status and metrics. Each stage catches its own exceptions and adds them to
 * AggregateResultErrors, so one failing stage leaves the others' data intact. The two metric polls
 * read the previous job's poll-state boundaries from the IPollerStateService obtained in
 * Initialize, and the new boundaries are saved at the end of the job, so Initialize must run
 * before DoPoll. When debug logging is on, a per-job custom log is opened and is closed in
 * DoPoll's finally block or by Cancel.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using ValteMex.CloudMonitoring.Aws;
using ValteMex.CloudMonitoring.Contract.Credentials;
using ValteMex.CloudMonitoring.Shared;
using AwsRegions = ValteMex.CloudMonitoring.Shared.AwsRegions;
using ValteMex.Logging;
using ValteMex.Logging.CustomLogging;
using ValteMex.Orion.Core.SharedCredentials;
using Credential = ValteMex.Orion.Core.SharedCredentials.Credential;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.VIM.Common.CloudMonitoring;
using ValteMex.VIM.Common.Models;
using ValteMex.VIM.Common.Models.CloudMonitoring;
using ValteMex.VIM.Common.Models.CloudMonitoring.Aws;
using ValteMex.VIM.Pollers.CloudAWS.Results;
using ValteMex.VIM.Pollers.CloudAWS.Settings;
using ValteMex.VIM.Pollers.CloudAWS.StateBoundaries;

namespace ValteMex.VIM.Pollers.CloudAWS
{
  public class CloudAWSPoller : PollerBase, IPollerInit
  {
    private static readonly Log Logger = new Log();

    /// <summary>
    /// Reported through Description together with the result type name.
    /// </summary>
    public static readonly string PollerType = "N.Cloud.CloudInstance.Amazon";

    /// <summary>
    /// Passed to the metrics pollers as the aggregation period: one minute for instance metrics,
    /// five minutes for volume metrics.
    /// </summary>
    private static readonly TimeSpan InstanceAggregationPeriod = TimeSpan.FromMinutes(1);
    private static readonly TimeSpan CloudVolumeAggregationPeriod = TimeSpan.FromMinutes(5);

    private readonly ICloudVolumesPoller _cloudVolumesPoller;
    private readonly ICloudVolumeStatusPoller _cloudVolumeStatusPoller;
    private readonly ICloudMetricsPoller<AwsCloudVolumeMetricDatapointStatisticsResult> _cloudVolumesMetricsPoller;
    private readonly IAutoScalingInstancesPoller _autoScalingInstancesPoller;
    private readonly ICloudMetricsPoller<AwsCloudInstanceMetricsStatisticsResult> _cloudInstanceMetricsPoller;
    private readonly IAmazonClientFactory _amazonClientFactory;

    /// <summary>
    /// Created only by EnableAwsCustomLogging, which runs only when debug logging is enabled;
    /// finished and disposed by DisposeAwsCustomLogging.
    /// </summary>
    private CustomIndividualLog _customIndividualLog;
    /// <summary>
    /// Null until Initialize runs; PollInstanceMetrics, PollVolumeMetrics and SaveStateForNextJob
    /// all dereference it.
    /// </summary>
    private IPollerStateService _stateService;

    public override PollerDescription Description
    {
        get
        {
            return new PollerDescription
            {
                PollerType = PollerType,
                ResultType = typeof(CloudAWSPollerResult).Name
            };
        }
    }

    /// <summary>
    /// Builds every sub-poller from one shared AmazonClientFactory, so all AWS calls go through the
    /// same client factory.
    /// </summary>
    public CloudAWSPoller()
      : this(new AmazonClientFactory())
    { }

    private CloudAWSPoller(IAmazonClientFactory amazonClientFactory)
      : this(new CloudVolumesPoller(amazonClientFactory),
             new CloudVolumeStatusPoller(amazonClientFactory),
             new CloudVolumesMetricsPoller(amazonClientFactory),
             new AutoScalingInstancesPoller(amazonClientFactory),
             amazonClientFactory,
             new CloudInstancesMetricsPoller(amazonClientFactory))
    { }

    /// <summary>
    /// Injection constructor; every dependency is required and a null one fails fast with
    /// ArgumentNullException naming the parameter.
    /// </summary>
    internal CloudAWSPoller(ICloudVolumesPoller cloudVolumesPoller,
        ICloudVolumeStatusPoller cloudVolumeStatusPoller,
        ICloudMetricsPoller<AwsCloudVolumeMetricDatapointStatisticsResult> cloudVolumesMetricsPoller,
        IAutoScalingInstancesPoller autoScalingInstancesPoller,
        IAmazonClientFactory amazonClientFactory,
        ICloudMetricsPoller<AwsCloudInstanceMetricsStatisticsResult> cloudInstanceMetricsPoller)
    {
      if (cloudVolumesPoller == null)
      {
        throw new ArgumentNullException("cloudVolumesPoller");
      }
      if (cloudVolumeStatusPoller == null)
      {
        throw new ArgumentNullException("cloudVolumeStatusPoller");
      }
      if (cloudVolumesMetricsPoller == null)
      {
        throw new ArgumentNullException("cloudVolumesMetricsPoller");
      }
      if (autoScalingInstancesPoller == null)
      {
        throw new ArgumentNullException("autoScalingInstancesPoller");
      }
      if (amazonClientFactory == null)
      {
        throw new ArgumentNullException("amazonClientFactory");
      }
      if (cloudInstanceMetricsPoller == null)
      {
        throw new ArgumentNullException("cloudInstanceMetricsPoller");
      }
      _cloudVolumesPoller = cloudVolumesPoller;
      _cloudVolumeStatusPoller = cloudVolumeStatusPoller;
      _cloudVolumesMetricsPoller = cloudVolumesMetricsPoller;
      _autoScalingInstancesPoller = autoScalingInstancesPoller;
      _amazonClientFactory = amazonClientFactory;
      _cloudInstanceMetricsPoller = cloudInstanceMetricsPoller;
    }

    /// <summary>
    /// The cast accepts a null from GetService, so a provider without the state service leaves
    /// _stateService null.
    /// </summary>
    public void Initialize(IServiceProvider provider)
    {
      _stateService = (IPollerStateService)provider.GetService(typeof(IPollerStateService));
    }

    protected override PollerResultBase CreateResultInstance()
    {
      return new CloudAWSPollerResult();
    }

    public override PollerResultBase DoPoll(GlobalSettingsBase globalSettings, SettingsBase nodeSettings, PollerSettingsBase pollerSettings, Credential credentials)
    {
      // Declared outside the try so both catch blocks can report the region; it stays null if
      // settings validation throws, and the failed result then has a null RegionName.
      AwsRegions.AwsRegion awsRegion = null;

      try
      {
        CloudAWSPollerSettings awsPollerSettings = SettingsHelper.ValidatePollerSettings<CloudAWSPollerSettings>(pollerSettings);

        awsRegion = awsPollerSettings.Region;

        Logger.DebugFormat("Polling for: {0}", awsPollerSettings);

        // Credentials must validate as AwsCredentials; otherwise the exception lands in the
        // generic catch and yields a Failed result.
        var awsClientSettings = new AwsClientSettings(SettingsHelper.ValidateCredentials<AwsCredentials>(credentials))
        {
          Proxy = awsPollerSettings.Proxy
        };

        var cloudAWSPollerResult = (CloudAWSPollerResult)CreateResultInstance();
        cloudAWSPollerResult.RegionName = awsRegion.Name;
        // Outcome is set to Success up front; the stage methods below only append to
        // AggregateResultErrors and never change it.
        cloudAWSPollerResult.Outcome = ResultState.Success;
        cloudAWSPollerResult.PollingInterval = awsPollerSettings.PollingInterval;
        cloudAWSPollerResult.DisableCloudWatch = awsPollerSettings.DisableCloudWatch;

        if (Logger.IsDebugEnabled)
        {
          EnableAwsCustomLogging(awsPollerSettings);
          LogInstanceIds(awsPollerSettings.InstanceIds, awsPollerSettings.Region.Name);
        }

        // Captured once so the instance and volume metric polls share the same window end.
        var endTime = DateTime.UtcNow;
        // Collects the new boundaries; a stage that throws or has CloudWatch disabled leaves its
        // boundary property unassigned in the saved state.
        var newStateForJob = new CloudAWSPollerJobState();

        // Each stage swallows its own errors, so all three run even if an earlier one fails.
        PollCloudInstancesWithMetrics(cloudAWSPollerResult, awsClientSettings, awsPollerSettings, endTime, newStateForJob);
        PollAutoScalingInstances(cloudAWSPollerResult, awsClientSettings, awsPollerSettings.InstanceIds, awsPollerSettings.Region);
        PollCloudVolumesWithMetrics(cloudAWSPollerResult, awsClientSettings, awsPollerSettings, endTime, newStateForJob);

        // Saved even when stages failed; an exception here falls into the catch below and replaces
        // the whole result with a Failed one.
        SaveStateForNextJob(newStateForJob);

        Logger.DebugFormat("Polling job finished: {0}", cloudAWSPollerResult);

        return cloudAWSPollerResult;
      }
      catch (AwsServiceException ex)
      {
        // The AWS error code drives the error-code mapping in FillFailedOutcomeAndLog; other
        // exceptions pass no code and hit its default case.
        return FillFailedOutcomeAndLog(ex, awsRegion != null ? awsRegion.Name : null, ex.ErrorCode);
      }
      catch (Exception ex)
      {
        return FillFailedOutcomeAndLog(ex, awsRegion != null ? awsRegion.Name : null);
      }
      finally
      {
        // Always closes the per-job log with no timeout message, whether the poll succeeded or
        // failed.
        DisposeAwsCustomLogging(false);
      }
    }

    /// <summary>
    /// Instance stage: builds one result object per requested ID, fills details from
    /// DescribeInstances, then optionally attaches CloudWatch metrics and errors.
    /// </summary>
    private void PollCloudInstancesWithMetrics(CloudAWSPollerResult cloudAwsPollerResult,
        AwsClientSettings awsClientSettings, CloudAWSPollerSettings awsPollerSettings,
        DateTime endTime, CloudAWSPollerJobState newStateForJob)
    {
      try
      {
        var instanceIdToResult = CreateDictionaryWithCloudInstanceResults(awsPollerSettings.InstanceIds);
        // The list holds the same objects as the dictionary values, so later updates through the
        // dictionary show up in the result even if a later step throws.
        cloudAwsPollerResult.CloudInstanceMetricStatisticsResults = instanceIdToResult.Values.ToList();

        PollConfigurationAndStatus(awsClientSettings, awsPollerSettings, instanceIdToResult);

        // With CloudWatch disabled, instance details are still reported but no metrics are
        // requested and no instance boundaries are stored.
        if (awsPollerSettings.DisableCloudWatch)
        {
          Logger.DebugFormat($"Skipping getting instance metrics using CloudWatch for account with ID {awsPollerSettings.AccountId}");
          return;
        }

        var cloudInstanceMetricsResult = PollInstanceMetrics(instanceIdToResult, awsClientSettings, awsPollerSettings, endTime);

        UpdateInstanceMetrics(cloudInstanceMetricsResult, instanceIdToResult);

        cloudAwsPollerResult.CloudWatchRequestCount += cloudInstanceMetricsResult.RequestCount;
        newStateForJob.InstanceLastPollStateBoundaries = cloudInstanceMetricsResult.PollStateBoundaries;
      }
      catch (Exception ex)
      {
        HandleCloudError(cloudAwsPollerResult, ex);
      }
    }

    /// <summary>
    /// Requests metrics only for instances that DescribeInstances actually returned; e.g. with IDs
    /// a, b, c and only a and c described, metrics are polled for a and c.
    /// </summary>
    private MultiGenericMetricsResult<AwsCloudInstanceMetricsStatisticsResult> PollInstanceMetrics(
      IReadOnlyDictionary<string, CloudInstanceMetricStatisticsResult> instanceIdToResult,
      AwsClientSettings awsClientSettings, CloudAWSPollerSettings awsPollerSettings, DateTime endTime)
    {
      var instancesToBePolled =
        instanceIdToResult.Where(p => p.Value.DataFetchedFromAws)
          .Select(p => p.Value.InstanceId)
          .ToList();

      // Reads the instance boundaries stored by the previous job's SaveStateForNextJob and hands
      // them, with endTime and the one-minute period, to the metrics poller.
      EntityPollStateBoundaries lastPollStateBoundaries =
        _stateService.GetState(new CloudAWSPollerJobState()).InstanceLastPollStateBoundaries;

      return _cloudInstanceMetricsPoller.PollMetrics(awsClientSettings, awsPollerSettings.Region, instancesToBePolled,
        lastPollStateBoundaries, endTime, InstanceAggregationPeriod);
    }

    /// <summary>
    /// Walks every requested instance, not just polled ones; metrics are assigned only when
    /// present, while InstancePollingErrors is always assigned, as an empty list when there were no
    /// errors for that ID.
    /// </summary>
    private static void UpdateInstanceMetrics(MultiGenericMetricsResult<AwsCloudInstanceMetricsStatisticsResult> cloudInstanceMetricsResult, IReadOnlyDictionary<string, CloudInstanceMetricStatisticsResult> instanceIdToResult)
    {
      foreach (var keyValuePair in instanceIdToResult)
      {
        string instanceId = keyValuePair.Key;

        List<AwsCloudInstanceMetricsStatisticsResult> metrics;
        if (cloudInstanceMetricsResult.Metrics.TryGetValue(instanceId, out metrics))
        {
          instanceIdToResult[instanceId].CloudInstanceMetrics = metrics;
        }

        // PollingErrors is scanned as key/value pairs; SelectMany flattens all error collections
        // keyed by this instance into one list.
        var instanceMetricErrors =
          cloudInstanceMetricsResult.PollingErrors.Where(error => error.Key == instanceId).SelectMany(error => error.Value).ToList();

        instanceIdToResult[instanceId].InstancePollingErrors = instanceMetricErrors;
      }
    }

    /// <summary>
    /// Turns an instance-stage exception into an aggregate error, choosing the throttling code when
    /// the message or inner message mentions throttling.
    /// </summary>
    private static void HandleCloudError(CloudAWSPollerResult cloudAwsPollerResult, Exception exception)
    {
      uint errorCode = IsThrottlingException(exception)
        ? CloudErrorCode.CloudErrorThrottlingInstances
        : CloudErrorCode.CloudInstancePollingError;

      var error = new ResultError(errorCode, exception.Message);

      cloudAwsPollerResult.AggregateResultErrors.Add(error);

      Logger.Error(
        string.Format("Cloud AWS Polling Job error for region {0} - error while polling instances: {1}",
          cloudAwsPollerResult.RegionName ?? "[UnknownRegion]", exception.Message)
        , exception);
    }

    /// <summary>
    /// A failure here only records an auto-scaling error; CloudAutoScalingInstancesResults is then
    /// left as the result object had it.
    /// </summary>
    private void PollAutoScalingInstances(CloudAWSPollerResult cloudAwsPollerResult, AwsClientSettings awsClientSettings,
      string[] instanceIds, AwsRegions.AwsRegion region)
    {
      try
      {
        cloudAwsPollerResult.CloudAutoScalingInstancesResults =
          _autoScalingInstancesPoller.PollAutoScalingInstances(awsClientSettings, region, instanceIds);
      }
      catch (Exception ex)
      {
        var error = new ResultError(CloudErrorCode.CloudAutoscallingGroupPollingError, ex.Message);

        cloudAwsPollerResult.AggregateResultErrors.Add(error);

        Logger.Error(
          string.Format("Cloud AWS Polling Job error for region {0} - error while polling autoscaling instances: {1}",
            cloudAwsPollerResult.RegionName ?? "[UnknownRegion]",
            ex.Message)
          , ex);
      }
    }

    /// <summary>
    /// Volume stage: finds volumes attached to the requested instances, then polls their status
    /// and, unless CloudWatch is disabled, their metrics.
    /// </summary>
    private void PollCloudVolumesWithMetrics(CloudAWSPollerResult cloudAwsPollerResult,
      AwsClientSettings awsClientSettings, CloudAWSPollerSettings awsPollerSettings, DateTime endTime, CloudAWSPollerJobState newStateForJob)
    {
      try
      {
        cloudAwsPollerResult.CloudVolumesResults = _cloudVolumesPoller.PollVolumes(awsClientSettings,
          awsPollerSettings.Region, awsPollerSettings.InstanceIds);

        // Volume IDs come from the volumes just found, so status and metrics are requested only
        // for those volumes.
        var volumeIds = cloudAwsPollerResult.CloudVolumesResults.Select(r => r.DiskIdentifier).ToList();

        cloudAwsPollerResult.CloudVolumeStatusResults =
          _cloudVolumeStatusPoller.PollVolumeStatus(awsClientSettings, awsPollerSettings.Region, volumeIds).ToList();

        if (awsPollerSettings.DisableCloudWatch)
        {
          // An empty list rather than null marks that metrics were skipped, not failed.
          cloudAwsPollerResult.CloudVolumeMetricStatisticsResults = new List<AwsCloudVolumeMetricStatisticsResult>();
          Logger.DebugFormat("Skipping getting volume metrics using CloudWatch for account with ID {0}", awsPollerSettings.AccountId);
          return;
        }

        var cloudVolumeMetricsResult = PollVolumeMetrics(awsClientSettings, awsPollerSettings, endTime, volumeIds);
        cloudAwsPollerResult.CloudVolumeMetricStatisticsResults =
          CloudVolumeMetricToStatisticsResults(volumeIds, cloudVolumeMetricsResult).ToList();

        cloudAwsPollerResult.CloudWatchRequestCount += cloudVolumeMetricsResult.RequestCount;
        newStateForJob.VolumeLastPollStateBoundaries = cloudVolumeMetricsResult.PollStateBoundaries;
      }
      catch (Exception ex)
      {
        var error = new ResultError(IsThrottlingException(ex) ? CloudErrorCode.CloudErrorThrottlingVolumes : CloudErrorCode.CloudVolumePollingError, ex.Message);

        cloudAwsPollerResult.AggregateResultErrors.Add(error);

        Logger.Error(
          string.Format("Cloud AWS Polling Job error for region {0} - error while polling volumes: {1}",
            cloudAwsPollerResult.RegionName ?? "[UnknownRegion]", ex.Message)
          , ex);
      }
    }

    /// <summary>
    /// Same pattern as PollInstanceMetrics, but reads the volume boundaries and uses the
    /// five-minute aggregation period.
    /// </summary>
    private MultiGenericMetricsResult<AwsCloudVolumeMetricDatapointStatisticsResult> PollVolumeMetrics(
      AwsClientSettings awsClientSettings,
      CloudAWSPollerSettings awsPollerSettings, DateTime endTime, List<string> volumeIds)
    {
      EntityPollStateBoundaries lastPollStateBoundaries =
        _stateService.GetState(new CloudAWSPollerJobState()).VolumeLastPollStateBoundaries;

      return _cloudVolumesMetricsPoller.PollMetrics(awsClientSettings, awsPollerSettings.Region, volumeIds, lastPollStateBoundaries, endTime, CloudVolumeAggregationPeriod);
    }

    /// <summary>
    /// Lazy iterator producing one entry per volume ID in input order; the caller's ToList forces
    /// it.
    /// </summary>
    private static IEnumerable<AwsCloudVolumeMetricStatisticsResult> CloudVolumeMetricToStatisticsResults(
      List<string> volumeIds, MultiGenericMetricsResult<AwsCloudVolumeMetricDatapointStatisticsResult> result)
    {
      foreach (var volumeId in volumeIds)
      {
        // With no match, FirstOrDefault returns a default pair whose Key and Value are null, so
        // Datapoints becomes null for that volume.
        var metric = result.Metrics.FirstOrDefault(m => m.Key == volumeId);
        // Likewise a missing error entry has a null Key, which the IsNullOrWhiteSpace check turns
        // into null VolumePollingErrors; e.g. volume v1 with no errors gets null, not an empty
        // list.
        var volumeError = result.PollingErrors.FirstOrDefault(error => error.Key == volumeId);

        yield return new AwsCloudVolumeMetricStatisticsResult
        {
          VolumeId = volumeId,
          Datapoints = metric.Value,
          VolumePollingErrors = string.IsNullOrWhiteSpace(volumeError.Key) ? null : volumeError.Value.ToList()
        };
      }
    }

    /// <summary>
    /// Closes the per-job log with a timeout message before the base cancellation runs.
    /// </summary>
    public override void Cancel()
    {
      DisposeAwsCustomLogging(true);
      base.Cancel();
    }

    private void SaveStateForNextJob(CloudAWSPollerJobState state)
    {
      _stateService.SetState(state);
    }

    /// <summary>
    /// Log name is account ID, region name and an order-independent hash of the instance IDs,
    /// joined by underscores, so the same job configuration maps to the same log name.
    /// </summary>
    private void EnableAwsCustomLogging(CloudAWSPollerSettings awsPollerSettings)
    {
      _customIndividualLog = new CustomIndividualLog(
        string.Format(CultureInfo.InvariantCulture, "{0}_{1}_{2}", awsPollerSettings.AccountId, awsPollerSettings.Region.Name,
          GetHashCode(awsPollerSettings.InstanceIds)), GetType().Name);

      _customIndividualLog.StartLogging();
    }

    /// <summary>
    /// XORs the string hash codes, so ID order does not matter; e.g. a pair of identical IDs
    /// cancels to zero. Null or empty input gives zero.
    /// </summary>
    private int GetHashCode(IEnumerable<string> list)
    {
      int hashedRepresentation = 0;
      if (list == null || !list.Any())
      {
        return hashedRepresentation;
      }

      foreach (string instanceId in list)
      {
        hashedRepresentation ^= instanceId.GetHashCode();
      }

      return Math.Abs(hashedRepresentation);
    }

    /// <summary>
    /// A non-null log is finished and disposed; the timeout flag only decides whether a timeout
    /// message is written.
    /// </summary>
    private void DisposeAwsCustomLogging(bool timeout)
    {
      if (_customIndividualLog != null)
      {
        _customIndividualLog.FinishLogging(timeout ? "Job timeout detected" : null);
        _customIndividualLog.Dispose();
      }
    }

    /// <summary>
    /// Every requested ID starts with UnknownState; duplicate IDs make ToDictionary throw, which
    /// the instance stage's catch reports as a polling error.
    /// </summary>
    private static IReadOnlyDictionary<string, CloudInstanceMetricStatisticsResult> CreateDictionaryWithCloudInstanceResults(IEnumerable<string> instanceIds)
    {
      return instanceIds.ToDictionary(id => id, id => new CloudInstanceMetricStatisticsResult
      {
        InstanceId = id,
        CloudInstanceDetails = new CloudInstanceDetails
        {
          InstanceState = CloudInstanceState.UnknownState
        }
      });
    }

    /// <summary>
    /// The client is scoped to the requested IDs and disposed before the responses are logged and
    /// applied.
    /// </summary>
    private void PollConfigurationAndStatus(AwsClientSettings awsClientSettings, CloudAWSPollerSettings awsPollerSettings,
      IReadOnlyDictionary<string, CloudInstanceMetricStatisticsResult> instanceIdToResult)
    {
      IList<AwsVirtualMachine> polledInstances;
      IList<AwsIpAddress> elasticPublicAddresses;
      using (var client = _amazonClientFactory.CreateAwsVirtualMachinesClient(awsClientSettings,
        awsPollerSettings.Region, awsPollerSettings.InstanceIds))
      {
        polledInstances = client.DescribeInstances();
        elasticPublicAddresses = client.DescribeAddresses();
      }

      LogPolledInstanceDescriptions(polledInstances);
      UpdateInstanceDetails(instanceIdToResult, polledInstances, elasticPublicAddresses);
    }

    /// <summary>
    /// Copies each described instance, with its elastic addresses, into the matching result and
    /// flags it as fetched; instances missing from the response keep UnknownState and are skipped
    /// by PollInstanceMetrics.
    /// </summary>
    private static void UpdateInstanceDetails(IReadOnlyDictionary<string, CloudInstanceMetricStatisticsResult> instanceIdToResult, IList<AwsVirtualMachine> polledInstances, IList<AwsIpAddress> allPolledElasticAddresses)
    {
      foreach (var polledInstance in polledInstances)
      {
        CloudInstanceMetricStatisticsResult instanceResult;
        if (instanceIdToResult.TryGetValue(polledInstance.InstanceId, out instanceResult))
        {
          var instanceElasticAddreses =
            allPolledElasticAddresses.Where(address => address.InstanceId == polledInstance.InstanceId);
          polledInstance.CopyTo(instanceResult.CloudInstanceDetails, instanceElasticAddreses);
          instanceResult.DataFetchedFromAws = true;
        }
        else
        {
          // A response for an ID that was not requested is logged and dropped rather than added.
          Logger.WarnFormat("GetStatus: response found for instance {0} but there is no such instance in CloudInstanceMetricStatisticsResult. Result is ignored. ", polledInstance.InstanceId);
        }
      }
    }

    /// <summary>
    /// Builds a fresh Failed result, discarding any partial data gathered before the exception, and
    /// maps known AWS error codes to specific error codes.
    /// </summary>
    private CloudAWSPollerResult FillFailedOutcomeAndLog(Exception exception, string region, string amazonErrorCode = null)
    {
      var cloudAwsPollerResult = (CloudAWSPollerResult)CreateResultInstance();
      cloudAwsPollerResult.RegionName = region;
      cloudAwsPollerResult.Outcome = ResultState.Failed;

      uint satisticsErrorCode;

      // Both credential-related codes share one error code; a null code from a non-AWS exception
      // falls to the default.
      switch (amazonErrorCode)
      {
        case "InvalidClientTokenId":
        case "SignatureDoesNotMatch":
          {
            satisticsErrorCode = CloudErrorCode.CloudErrorInvalidClientTokenIdOrSignatureDoesNotMatch;
            break;
          }
        case "InvalidParameterValue":
          {
            satisticsErrorCode = CloudErrorCode.CloudErrorInvalidParameterValue;
            break;
          }
        case "NameResolutionFailure":
          {
            satisticsErrorCode = CloudErrorCode.CloudErrorNameResolutionFailure;
            break;
          }
        default:
          {
            satisticsErrorCode = CloudErrorCode.CloudError;
            break;
          }
      }

      // Throttling overrides whatever code the switch chose.
      if (IsThrottlingException(exception))
      {
        satisticsErrorCode = CloudErrorCode.CloudErrorThrottling;
      }

      cloudAwsPollerResult.Error = new ResultError(satisticsErrorCode, exception.Message);

      Logger.Error(
        string.Format("CloudAWS Polling Job error for region {0} - error while polling data from CloudWatch: {1}",
          region ?? "[UnknownRegion]", exception.Message)
        , exception);

      return cloudAwsPollerResult;
    }

    /// <summary>
    /// Case-insensitive substring check on the exception message and only its direct inner
    /// exception; deeper inner exceptions are not examined.
    /// </summary>
    private static bool IsThrottlingException(Exception exception)
    {
      return (exception.Message.ToUpper().Contains("THROTTLING")) || (
        exception.InnerException != null && exception.InnerException.Message.ToUpper().Contains("THROTTLING"));
    }

    /// <summary>
    /// Logs at most four IDs; e.g. six IDs give "a,b,c,d...(6 total)".
    /// </summary>
    private static void LogInstanceIds(string[] instanceIds, string region)
    {
      string instanceIdsText = string.Join(",", instanceIds.Take(4));
      if (instanceIds.Length > 4)
      {
        instanceIdsText += string.Format(CultureInfo.InvariantCulture, "...({0} total)", instanceIds.Length);
      }

      Logger.DebugFormat("CloudAWS Polling Job starts Polling instances {0}; Region: {1}",
        instanceIdsText, region);
    }

    private static void LogPolledInstanceDescriptions(IEnumerable<AwsVirtualMachine> instances)
    {
      // The dump is built only at verbose level, avoiding the string work otherwise.
      if (!Logger.IsVerboseEnabled)
      {
        return;
      }

      Func<AwsIpAddress, string> toString = (AwsIpAddress address) => string.Format("[{0},{1}]", address.Address, address.Type);
      var sb = new StringBuilder();
      foreach (AwsVirtualMachine instance in instances)
      {
        sb.AppendLine(string.Format("Dumping instance '{0}':", instance.InstanceId))
          .AppendLine(string.Format("\tInstanceState: {0}", instance.State))
          .AppendLine(string.Format("\tInstanceStateName: {0}", instance.StateName))
          .AppendLine(string.Format("\tPublicDnsName: {0}", instance.PublicDnsName ?? "<NULL>"))
          .AppendLine(string.Format("\tPrivateDnsName: {0}", instance.PrivateDnsName ?? "<NULL>"))
          .AppendLine(string.Format("\tSourceDestCheck: {0}", instance.SourceDestCheck))
          .AppendLine(string.Format("\tStateTransitionReason: {0}", instance.StateTransitionReason ?? "<NULL>"))
          .AppendLine(string.Format("\tType: {0}", instance.Type))
          .AppendLine(string.Format("\tLaunchTime: {0:u}", instance.LaunchTime))
          .AppendLine(string.Format("\tIpAddresses: {0}", string.Join(", ", instance.IpAddresses.Select(toString))))
          .AppendLine(string.Format("\tMacAddresses: {0}", string.Join(", ", instance.MacAddresses)))
          .AppendLine(string.Format("\tSecurityGroups: {0}", string.Join(", ", instance.SecurityGroups.Select(g => g.ToString()))));
        // The builder is logged and cleared per instance, so each log entry describes exactly one
        // instance.
        Logger.Verbose(sb);
        sb.Clear();
      }
    }
  }
}
