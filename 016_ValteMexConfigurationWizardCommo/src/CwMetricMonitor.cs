/*
 * Records Configuration Wizard run metrics and hands them to the improvement program. The
 * constructor stamps the start time, while the duration stopwatch, the session settings and the
 * result messages are filled in by separate public calls. StartUploadMetrics then reads the
 * installation type from the registry and writes a metric row and message rows to the database. It
 * fills CSV files under %TMP% when that write fails, or empties them when it succeeds, and finally
 * launches the improvement executable. CwMetricConfiguration must be set and CollectResultMessages
 * called before StartUploadMetrics, because the session id and message list are read there. A
 * static counter shared by all instances decides which StartUploadMetrics call actually runs.
 */
namespace ValteMex.ConfigurationWizard.Common
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.IO;
    using System.Text;
    using System.Threading;

    using ValteMex.Orion.Common;
    using ValteMex.Orion.Core.Common;

    public class CwMetricMonitor
    {
        /// <summary>
        /// Registry module and value names read by CollectInstallationType. NotAvailable replaces
        /// whichever of the two values stays null.
        /// </summary>
        private const string MainModuleName = "Core";
        private const string InstallationTypeSetting = "Configuration";
        private const string EvalSetting = "EvalInstallType";
        private const string NotAvailable = "N/A";

        /// <summary>
        /// Setting the configuration also pushes its SessionId into Metrics, so the metric row and
        /// every message carry the same session id.
        /// </summary>
        public CwMetricConfiguration CwMetricConfiguration
        {
            get
            {
                return this._cwMetricConfiguration;
            }

            set
            {
                this._cwMetricConfiguration = value;
                if (this.Metrics != null)
                {
                    this.Metrics.SessionId = value.SessionId;
                }
            }
        }

        /// <summary>
        /// Created once in the constructor and filled step by step by the other methods before it
        /// is written out.
        /// </summary>
        protected CwMetrics Metrics { get; private set; }

        public CwMetricMonitor(IOrionConfigHost host)
        {
            // Started is stamped in UTC at construction, not when the duration stopwatch starts,
            // so it can precede the timed span.
            this.Metrics = new CwMetrics
                               {
                                   Started = DateTime.UtcNow
                               };
            this._host = host;
        }

        /// <summary>
        /// Starts timer that measures how long configuration took.
        /// </summary>
        public void StartConfigurationDurationMetric()
        {
            // Must run before FinishConfigurationDurationMetric, which reads this stopwatch.
            // Calling it again replaces the stopwatch and restarts timing from zero.
            this._durationMonitor = new Stopwatch();
            this._durationMonitor.Start();
        }

        /// <summary>
        /// Stops timer and saves measured duration converted to seconds.
        /// </summary>
        public void FinishConfigurationDurationMetric()
        {
            this._durationMonitor.Stop();
            // Integer division truncates to whole seconds: 2999 ms is stored as 2, and a run under
            // one second as 0.
            this.Metrics.ConfigurationDuration = this._durationMonitor.ElapsedMilliseconds / 1000;
        }

        /// <summary>
        /// Order matters: the installation type is filled first so both the database row and the
        /// CSV copy carry it. The database result then decides whether the files get data or are
        /// emptied.
        /// </summary>
        private void CollectCwMetrics()
        {
            this.CollectInstallationType(this.Metrics);
            bool savedToDb = this.InsertMetricsIntoDatabase(this.Metrics);
            this.InsertMetricsIntoFile(this.Metrics, savedToDb);
        }

        private void CollectInstallationType(CwMetrics metrics)
        {
            // If the registry read throws after the first value, InstallationType keeps what was
            // read and EvalType stays null. The fallbacks below replace only the null values.
            try
            {
                metrics.InstallationType = RegistrySettings.GetModuleSetting(MainModuleName, InstallationTypeSetting);
                metrics.EvalType = RegistrySettings.GetModuleSetting(MainModuleName, EvalSetting);
            }
            catch (Exception exception)
            {
                Log.Error("Error while reading installation type from registry.", exception);
            }

            metrics.InstallationType = metrics.InstallationType ?? NotAvailable;
            metrics.EvalType = metrics.EvalType ?? NotAvailable;
        }

        /// <summary>
        /// Collects termination result and associated messages.
        /// </summary>
        private void CollectCwResultAndMessages()
        {
            // The list is rebuilt on each call, and MessageId counts 1, 2, ... in the order
            // messages are added. With database and website failures, for example, the ids are 1
            // and 2.
            this.Metrics.Messages = new List<CwMessage>();
            int messageCounter = 0;

            // On success exactly one message is recorded, and TerminationMode is left as the
            // caller set it. CollectResultMessages sets it to Ok beforehand.
            if (this._host.Info.IsFailureInfoEmpty)
            {
                this.Metrics.Messages.Add(new CwMessage
                                              {
                                                  SessionId = this.CwMetricConfiguration.SessionId,
                                                  MessageId = ++messageCounter,
                                                  MessageType = CwMessageType.Success,
                                                  Message = "ConfigurationWizard finished successfully."
                                              });
                return;
            }

            // Each area with non-empty failure text adds its own message, in the fixed order
            // database, services, website, permissions. If all four texts are empty while
            // IsFailureInfoEmpty is false, the list stays empty and the database insert returns
            // false.
            this.Metrics.TerminationMode = CwTerminationMode.Error;
            if (!string.IsNullOrEmpty(this._host.Info.Database.FailureInfo))
            {
                this.Metrics.Messages.Add(new CwMessage
                                              {
                                                  SessionId = this.CwMetricConfiguration.SessionId,
                                                  MessageId = ++messageCounter,
                                                  MessageType = CwMessageType.DatabaseError,
                                                  Message = this._host.Info.Database.FailureInfo
                                              });
            }

            if (!string.IsNullOrEmpty(this._host.Info.Services.FailureInfo))
            {
                this.Metrics.Messages.Add(new CwMessage
                                              {
                                                  SessionId = this.CwMetricConfiguration.SessionId,
                                                  MessageId = ++messageCounter,
                                                  MessageType = CwMessageType.ServicesError,
                                                  Message = this._host.Info.Services.FailureInfo
                                              });
            }

            if (!string.IsNullOrEmpty(this._host.Info.Website.FailureInfo))
            {
                this.Metrics.Messages.Add(new CwMessage
                                              {
                                                  SessionId = this.CwMetricConfiguration.SessionId,
                                                  MessageId = ++messageCounter,
                                                  MessageType = CwMessageType.WebsiteError,
                                                  Message = this._host.Info.Website.FailureInfo
                                              });
            }

            if (!string.IsNullOrEmpty(this._host.Info.Permissions.FailureInfo))
            {
                this.Metrics.Messages.Add(new CwMessage
                                              {
                                                  SessionId = this.CwMetricConfiguration.SessionId,
                                                  MessageId = ++messageCounter,
                                                  MessageType = CwMessageType.Permissions,
                                                  Message = this._host.Info.Permissions.FailureInfo
                                              });
            }
        }

        /// <summary>
        /// Returns true only when both the metric row and the message rows were written. Any
        /// exception is logged and turned into false, so the CSV files are filled instead.
        /// </summary>
        private bool InsertMetricsIntoDatabase(CwMetrics metrics)
        {
            try
            {
                Log.Debug("Inserting CW metrics into database.");

                var sqlCommand = SqlHelper.GetTextCommand(@"INSERT INTO [dbo].[ConfigWizardMetric]
    ([SessionId]
    ,[Started]
    ,[Duration]
    ,[InstallationType]
    ,[EvalType]
    ,[TerminationMode])
VALUES
    (@sessionId
    ,@started
    ,@duration
    ,@installationType
    ,@evalType
    ,@terminationMode)");

                sqlCommand.Parameters.Add(new SqlParameter("sessionId", SqlDbType.UniqueIdentifier) { Value = metrics.SessionId });
                sqlCommand.Parameters.Add(new SqlParameter("started", SqlDbType.DateTime) { Value = metrics.Started });
                sqlCommand.Parameters.Add(new SqlParameter("duration", SqlDbType.Int) { Value = metrics.ConfigurationDuration });
                sqlCommand.Parameters.Add(new SqlParameter("installationType", SqlDbType.NVarChar) { Value = metrics.InstallationType });
                sqlCommand.Parameters.Add(new SqlParameter("evalType", SqlDbType.NVarChar) { Value = metrics.EvalType });
                sqlCommand.Parameters.Add(new SqlParameter("terminationMode", SqlDbType.Int) { Value = (int)metrics.TerminationMode });
                SqlHelper.ExecuteNonQuery(sqlCommand);

                // The metric row has already been inserted when this check fails, yet false is
                // returned, so the same session is also written to the CSV files.
                if (metrics.Messages == null || metrics.Messages.Count == 0)
                {
                    Log.Debug("No result messages found! There should be at least one.");
                    return false;
                }

                // All messages go in one INSERT. The first row uses the plain parameter names, and
                // each further row i appends a VALUES tuple whose parameter names end in i.
                sqlCommand = SqlHelper.GetTextCommand(@"INSERT INTO [dbo].[ConfigWizardMessage]
    ([MessageId]
    ,[SessionId]
    ,[CwMessageType]
    ,[Message])
VALUES
    (@messageId
    ,@sessionId
    ,@cwMessageType
    ,@message)");

                sqlCommand.Parameters.Add(new SqlParameter("messageId", SqlDbType.Int) { Value = metrics.Messages[0].MessageId });
                sqlCommand.Parameters.Add(new SqlParameter("sessionId", SqlDbType.UniqueIdentifier) { Value = metrics.SessionId });
                sqlCommand.Parameters.Add(new SqlParameter("cwMessageType", SqlDbType.Int) { Value = (int)metrics.Messages[0].MessageType });
                sqlCommand.Parameters.Add(new SqlParameter("message", SqlDbType.NVarChar) { Value = metrics.Messages[0].Message });

                // Example with three messages: the text gains tuples using @messageId1... and
                // @messageId2..., giving three rows and twelve parameters in a single command.
                for (int i = 1; i < metrics.Messages.Count; i++)
                {
                    sqlCommand.CommandText += string.Format(",(@messageId{0}, @sessionId{0}, @cwMessageType{0}, @message{0})", i);
                    sqlCommand.Parameters.Add(new SqlParameter("messageId" + i, SqlDbType.Int) { Value = metrics.Messages[i].MessageId });
                    sqlCommand.Parameters.Add(new SqlParameter("sessionId" + i, SqlDbType.UniqueIdentifier) { Value = metrics.SessionId });
                    sqlCommand.Parameters.Add(new SqlParameter("cwMessageType" + i, SqlDbType.Int) { Value = (int)metrics.Messages[i].MessageType });
                    sqlCommand.Parameters.Add(new SqlParameter("message" + i, SqlDbType.NVarChar) { Value = metrics.Messages[i].Message });
                }

                SqlHelper.ExecuteNonQuery(sqlCommand);
                return true;
            }
            catch (SqlException exception)
            {
                // Any SqlException from either insert lands here, is logged and becomes false.
                Log.Error(
                    "Could not insert Configuration Wizard metrics into the database because the dbo.ConfigWizardMetric" +
                    " table was not created in a previous step. Look for table creation errors earlier in the log file. ",
                    exception);
                return false;
            }
            catch (Exception exception)
            {
                Log.Error("Something went wrong while inserting metrics into database. ", exception);
                return false;
            }
        }

        private void InsertMetricsIntoFile(CwMetrics metrics, bool savedToDb)
        {
            try
            {
                // %TMP% is expanded from the current process environment. The folder, including
                // any missing parent folders, is created if it does not exist.
                string outputFolder = Path.Combine(
                    Environment.ExpandEnvironmentVariables("%TMP%"),
                    @"ValteMex\OIP");

                if (!Directory.Exists(outputFolder))
                {
                    Directory.CreateDirectory(outputFolder);
                }

                string filePath = Path.Combine(outputFolder, @"ConfigWizardMetric.csv");
                string filePathMessage = Path.Combine(outputFolder, @"ConfigWizardMessage.csv");

                // After a successful database write both files are emptied rather than deleted,
                // which clears data left by an earlier failed run.
                if (savedToDb)
                {
                    Log.InfoFormat("Saving metrics into DB passed - truncating temp files: {0}{1}{0}{2}", Environment.NewLine, filePath, filePathMessage);
                    File.WriteAllText(filePath, string.Empty);
                    File.WriteAllText(filePathMessage, string.Empty);
                    return;
                }

                Log.InfoFormat("Writing CW metrics data into file {0}", filePath);

                // The metric file holds whatever CwMetrics.GetCsv produces. The message file gets
                // a header line and one trimmed CSV line per message.
                string metricFileData = metrics.GetCsv();
                File.WriteAllText(filePath, metricFileData);

                StringBuilder sb = new StringBuilder();
                sb.AppendLine("SessionId,MessageId,MessageType,Message");
                foreach (var message in metrics.Messages)
                {
                    sb.AppendLine(message.GetCsv().Trim());
                }

                File.WriteAllText(filePathMessage, sb.ToString());
            }
            catch (Exception exception)
            {
                // Unlike database errors, file errors are rethrown. StartUploadMetrics catches and
                // logs them, and the improvement program is then not launched.
                Log.Error("Error while saving metrics result into file.", exception);
                throw;
            }
        }

        /// <summary>
        /// The static counter is shared by all instances and never reset. In silent mode the first
        /// call runs; otherwise the first call is only counted and the second runs. Non-silent
        /// example: call 1 gives 1 and returns, call 2 gives 2 and proceeds, call 3 gives 3 and
        /// returns. With a consistent mode, only one call per process gets past this check.
        /// </summary>
        public void StartUploadMetrics(bool isSilentMode = false)
        {
            if (Interlocked.Increment(ref _uploadStarted) != (isSilentMode ? 1 : 2))
            {
                return;
            }

            try
            {
                // Metrics are stored locally before the opt-in check, so the database row or CSV
                // files are written even when publishing is disabled.
                this.CollectCwMetrics();
                if (!this._cwMetricConfiguration.OipOptInState)
                {
                    Log.Debug("Publishing of metrics disabled by OIP OptIn registry key.");
                    return;
                }

                // The improvement install folder comes from the registry. It falls back to an
                // OrionImprovement folder under the Orion install path when the registry value is
                // null or empty.
                string oipPath = RegistrySettings.GetModuleSetting("Improvement", "InstallDir");
                if (string.IsNullOrEmpty(oipPath))
                {
                    oipPath = Path.Combine(OrionConfiguration.InstallPath, "OrionImprovement");
                }

                string oipApp = Path.Combine(oipPath, "ValteMex.OrionImprovement.exe");
                if (!File.Exists(oipApp))
                {
                    Log.Error("OrionImprovement installation N/A");
                    return;
                }

                using (var process = new Process { EnableRaisingEvents = false })
                {
                    // With category X the arguments become "run --with-optin true --category X".
                    // Without a category, a trailing space remains after "true".
                    var args = string.IsNullOrWhiteSpace(this.CwMetricConfiguration.OipCategory) ?
                        string.Empty : 
                        $"--category {this.CwMetricConfiguration.OipCategory}";
                    process.StartInfo = new ProcessStartInfo(oipApp, $"run --with-optin true {args}")
                                            {
                                                CreateNoWindow = true,
                                                UseShellExecute = false,
                                                WindowStyle = ProcessWindowStyle.Hidden,
                                                ErrorDialog = false,
                                            };

                    // A false return is only logged, and execution continues to Refresh and the
                    // exit checks.
                    if (!process.Start())
                    {
                        Log.WarnFormat("Cannot Start '{0}'", process);
                    }

                    process.Refresh();

                    // WaitForExit(0) does not block; it only reports whether the process has
                    // already ended. A process that is still running is left running, because
                    // disposing the Process object at the end of the using releases the handle
                    // without stopping the process.
                    if (process.WaitForExit(0) || process.HasExited)
                    {
                        var res = process.ExitCode;
                        if (res == 0)
                        {
                            Log.InfoFormat("'{0}' Finished OK", process);
                        }
                        else
                        {
                            Log.WarnFormat("'{0}' ExitCode={1}", process, res);
                        }
                    }
                    else
                    {
                        Log.InfoFormat("'{0}' Started OK", process);
                    }
                }
            }
            catch (Exception exception)
            {
                Log.ErrorFormat("Cannot run OrionImprovement. {0}", exception);
            }
        }

        /// <summary>
        /// Sets TerminationMode from the host failure state and then builds the message list.
        /// CwMetricConfiguration must be set first, since each message copies its SessionId.
        /// </summary>
        public void CollectResultMessages()
        {
            this.Metrics.TerminationMode = this._host.Info.IsFailureInfoEmpty
                                               ? CwTerminationMode.Ok
                                               : CwTerminationMode.Error;
            this.CollectCwResultAndMessages();
        }
        
        private Stopwatch _durationMonitor;
        private readonly IOrionConfigHost _host;
        private static readonly Logging.Log Log = new Logging.Log();

        /// <summary>
        /// Static and shared across all instances, and incremented atomically by
        /// StartUploadMetrics.
        /// </summary>
        private static int _uploadStarted = 0;
        private CwMetricConfiguration _cwMetricConfiguration;
    }
}
