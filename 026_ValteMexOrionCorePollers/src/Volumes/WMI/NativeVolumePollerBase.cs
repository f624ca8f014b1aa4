/*
 * Polls volume data over WMI. DoPoll builds a query in the subclass and narrows it with caption,
 * volume name and serial conditions taken from the settings. It runs the query on a shared or
 * newly opened connection and hands the reader to the subclass, which builds the result.
 * IsVolumeOfInterest scores a found volume against the settings, and a serial match weighs three
 * times as much as a caption or name match. Whether name matching counts is read once from the
 * calling assembly's configuration and cached in a static shared by all instances. Optional disk
 * drive details are polled last, and if they fail the error is only logged.
 */
using System;
using System.Data;
using System.Management;

using ValteMex.Common.Snmp;
using ValteMex.Net.WMI;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Core.Pollers.Volumes.Results;
using ValteMex.Orion.Core.Pollers.Volumes.Settings;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Volumes.WMI
{
    internal abstract class NativeVolumePollerBase : VolumePollerBase
    {
        /// <summary>
        /// Null means the setting has not yet been read from configuration.
        /// IsVolumeNameMatchEnabled fills it on first use.
        /// </summary>
        private static bool? isVolumeNameMatchEnabled = null;
        private static object volumeNameMatchEnabledLocker = new object();

        protected abstract PollerResultBase ReadPollResults(IDataReader reader, WmiVolumePollerSetting volPollerSetting);
        protected abstract SelectQuery BuildQuery(WmiVolumePollerSetting volPollerSetting);

        public NativeVolumePollerBase(string pollerType, string resultType) : base(pollerType, resultType)
        {
        }

        /// <summary>
        /// Every condition is added with And, so a volume must meet each non-empty setting. Empty
        /// settings add no condition.
        /// </summary>
        protected void ModifyQuery(SelectQuery query, WmiVolumePollerSetting volPollerSetting)
        {
            this.AddCaptionCondition(query, volPollerSetting);
            this.AddVolumeNameCondition(query, volPollerSetting);
            this.AddVolumeSerialCondition(query, volPollerSetting);
        }

        protected virtual void AddCaptionCondition(SelectQuery query, WmiVolumePollerSetting volPollerSetting)
        {
            if (!string.IsNullOrEmpty(volPollerSetting.Caption))
            {
                var condition = $"Caption =\"{EscapeWqlString(volPollerSetting.Caption)}\"";
                WmiQueryBuilder.AddCondition(query, condition, WmiQueryBuilder.WQLConditionType.And);
            }
        }

        protected virtual void AddVolumeNameCondition(SelectQuery query, WmiVolumePollerSetting volPollerSetting)
        {
            if (!string.IsNullOrEmpty(volPollerSetting.VolumeName))
            {
                var condition = $"VolumeName = \"{EscapeWqlString(volPollerSetting.VolumeName)}\"";
                WmiQueryBuilder.AddCondition(query, condition, WmiQueryBuilder.WQLConditionType.And);
            }
        }

        protected virtual void AddVolumeSerialCondition(SelectQuery query, WmiVolumePollerSetting volPollerSetting)
        {
            if (!string.IsNullOrEmpty(volPollerSetting.VolumeSerialNumber))
            {
                var condition = $"VolumeSerialNumber =\"{EscapeWqlString(volPollerSetting.VolumeSerialNumber)}\"";
                WmiQueryBuilder.AddCondition(query, condition, WmiQueryBuilder.WQLConditionType.And);
            }
        }

        /// <summary>
        /// Backslashes are doubled before quotes are escaped. In the other order, the backslash
        /// added for each quote would be doubled too. For example, C:\ becomes C:\\ and a"b becomes
        /// a\"b.
        /// </summary>
        private static string EscapeWqlString(string value)
        {
            return value.Replace("\\", "\\\\").Replace("\"", "\\\"");
        }

        protected static WmiVolumeIdentifier CreateDefaultVolumeDescriptor(WmiVolumePollerSetting volPollerSetting)
        {
            return new WmiVolumeIdentifier
            {
                VolumeCaption = volPollerSetting.Caption,
                VolumeName = volPollerSetting.VolumeName,
                VolumeSerialNumber = volPollerSetting.VolumeSerialNumber
            };
        }

        protected static WmiVolumeIdentifier GetVolumeDescriptor(IDataReader reader)
        {
            string volType = null;
            // A DriveType of 0, which is also the default when the value is absent, leaves
            // VolumeType null. IsVolumeOfInterest treats that as no type information.
            uint wmiDrivetype = reader.ReadValue<uint>("DriveType", 0u);

            if (wmiDrivetype != 0u)
            {
                var wmiMediaType = reader.ReadValue<uint>("MediaType", 0u);
                volType = WmiVolumeHelper.GetDriveType(wmiDrivetype, wmiMediaType).ToString();
            }

            return new WmiVolumeIdentifier()
            {
                VolumeCaption = reader.ReadValue<string>("Caption"),
                VolumeName = reader.ReadValue<string>("VolumeName"),
                VolumeSerialNumber = reader.ReadValue<string>("VolumeSerialNumber"),
                VolumeType = volType
            };
        }

        /// <summary>
        /// Caption and volume name each weigh 1 and the serial weighs 3, and the result is true
        /// when at least half the weight matched. Example: the caption differs, but the serial
        /// matches with a compatible type, giving 3 of 4, which is 0.75 and true. If the caption
        /// matches but the serial differs, the score is 1 of 4 and false.
        /// </summary>
        public static bool IsVolumeOfInterest(WmiVolumePollerSetting volPollerSetting, WmiVolumeIdentifier newVolumeDescriptor)
        {
            int totalComparisons = 0;
            int totalMatches = 0;

            // VolumeType of validation is done due to fix for :FB488650-325/278
            string settingsVolumeType = volPollerSetting.VolumeType;
            string newVolType = newVolumeDescriptor.VolumeType;
            // Both the raw type name and its localized form are kept, so a setting that stores
            // either form compares equal.
            var localizedVolumeType = !string.IsNullOrEmpty(newVolType) ? VolumeTypeHelper.GetLocalizedVolumeType(VolumeTypeHelper.GetVolumeTypeFromName(newVolType)) : string.Empty;


            if (!string.IsNullOrEmpty(volPollerSetting.Caption))
            {
                totalComparisons++;
                if (string.Equals(newVolumeDescriptor.VolumeCaption, volPollerSetting.Caption, StringComparison.OrdinalIgnoreCase))
                {
                    totalMatches++;
                }
                //This fix is for : FB488650-325/278
                else if (string.Equals(newVolType, settingsVolumeType, StringComparison.OrdinalIgnoreCase) ||
                        string.Equals(localizedVolumeType, settingsVolumeType, StringComparison.OrdinalIgnoreCase))
                {
                    // If the caption differs and the found type equals the configured type, a
                    // fixed disk is rejected at once, whatever its name or serial.
                    if (string.Equals(newVolType, VolumeType.FixedDisk.ToString(), StringComparison.OrdinalIgnoreCase))
                        return false;
                }
            }

            // if volume names match is enabled then check for volume names
            if (IsVolumeNameMatchEnabled() && !string.IsNullOrEmpty(volPollerSetting.VolumeName))
            {
                totalComparisons++;
                if (!string.IsNullOrEmpty(newVolumeDescriptor.VolumeName))
                {
                    // Names match as substrings in either direction, ignoring case. For example, a
                    // setting of "Data Volume" matches a found "Data". The found name must be
                    // non-empty because IndexOf of an empty string returns 0, which would always
                    // match.
                    if (volPollerSetting.VolumeName.IndexOf(newVolumeDescriptor.VolumeName, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        totalMatches++;
                    }
                    else if (newVolumeDescriptor.VolumeName.IndexOf(volPollerSetting.VolumeName, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        totalMatches++;
                    }
                }
            }

            // A setting of "0" that equals the found serial is skipped, so two volumes both
            // reporting 0 are not matched by serial. A "0" setting against any other serial still
            // adds 3 comparisons and no matches.
            if (!string.IsNullOrEmpty(volPollerSetting.VolumeSerialNumber)
                    && !(volPollerSetting.VolumeSerialNumber.Equals("0", StringComparison.Ordinal)
                         && volPollerSetting.VolumeSerialNumber.Equals(newVolumeDescriptor.VolumeSerialNumber, StringComparison.Ordinal)))
            {
                totalComparisons = totalComparisons + 3;

                // A serial match counts only when the found type is unknown or equals the
                // configured type, in raw or localized form.
                if (string.Equals(newVolumeDescriptor.VolumeSerialNumber, volPollerSetting.VolumeSerialNumber, StringComparison.OrdinalIgnoreCase))
                {
                    // see FB309829
                    if (string.IsNullOrEmpty(newVolType) ||
                        string.Equals(newVolType, settingsVolumeType, StringComparison.OrdinalIgnoreCase) ||
                        string.Equals(localizedVolumeType, settingsVolumeType, StringComparison.OrdinalIgnoreCase))
                    {
                        totalMatches = totalMatches + 3;
                    }
                }
            }

            bool result = false;
            // When no setting is filled, totalComparisons stays 0 and the volume is rejected.
            if (totalComparisons > 0 && ((double)totalMatches) / totalComparisons >= 0.5)
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Builds a request from the query and runs it on the given connection. The caller disposes
        /// the returned reader.
        /// </summary>
        internal IDataReader RunPoll(ObjectQuery query, WmiConnection connection)
        {
            var request = this.CreateWmiRequest(query);
            return this.Manager.Query(request, connection);
        }

        protected override PollerResultBase DoPoll(WmiVolumePollerSetting pollerSettings)
        {
            PollerResultBase pollerResult = this.CreateResultInstance();

            var volPollerSetting = pollerSettings;
            var query = BuildQuery(volPollerSetting);
            // This must run before CreateWmiRequest so the request carries the added conditions.
            ModifyQuery(query, volPollerSetting);

            // This request is used only to obtain a connection. RunPoll creates its own request
            // from the same query.
            var request = this.CreateWmiRequest(query);

            using (var connection = GetWmiConnection(request))
            {
                using (var reader = this.RunPoll(query, connection))
                {
                    // The placeholder from CreateResultInstance is replaced here. The reader is
                    // disposed before the connection.
                    pollerResult = this.ReadPollResults(reader, volPollerSetting);
                }
            }

            // Drive details are fetched after the connection above is disposed. Catching the
            // exception keeps the volume result from being lost.
            if (volPollerSetting.PollDiskDriveDetails)
            {
                try
                {
                    this.PollDiskDriveVolumeData(volPollerSetting, pollerResult);
                }
                catch (Exception exceptionArg)
                {
                    log.Error(("Cannot poll additional disk drive data."), exceptionArg);
                }
            }

            return pollerResult;
        }

        /// <summary>
        /// The default adds nothing. Subclasses override this to add drive data to the result.
        /// </summary>
        protected virtual void PollDiskDriveVolumeData(WmiVolumePollerSetting pollerSetting, PollerResultBase result)
        { }

        /// <summary>
        /// The configuration is read outside the lock, so concurrent first calls may each read it.
        /// The check inside the lock lets only the first caller store its value. A read error is
        /// logged and leaves the value false.
        /// </summary>
        private static bool IsVolumeNameMatchEnabled()
        {
            if (isVolumeNameMatchEnabled.HasValue)
                return isVolumeNameMatchEnabled.Value;

            bool enabledInConfig = false;
            try
            {
                var config = ConfigurationHelper.GetCallingAssemblyConfiguration();
                enabledInConfig = config.GetBool("VolumeNameMatchEnabled", false);
                
                log.DebugFormat("VolumeNameMatchEnabled in config is set to {0}", enabledInConfig);
            }
            catch (Exception ex)
            {
                log.Error("Error when opening configuration file.", ex);
            }

            if (!isVolumeNameMatchEnabled.HasValue)
            {
                lock (volumeNameMatchEnabledLocker)
                {
                    if (!isVolumeNameMatchEnabled.HasValue)
                    {
                        isVolumeNameMatchEnabled = enabledInConfig;
                    }
                }
            }

            log.DebugFormat("isVolumeNameMatchEnabled in set to {0}", isVolumeNameMatchEnabled.Value);
            return isVolumeNameMatchEnabled.Value;
        }

        /// <summary>
        /// Overwrites the cached value without taking the lock, even if a value was already read
        /// from configuration.
        /// </summary>
        internal static void SetVolumeNameMatchEnabled(bool value)
        {
            isVolumeNameMatchEnabled = value;
        }

        protected WmiConnection GetWmiConnection(WmiRequest request)
        {
            // A shared connection is preferred, and a new one is opened only when
            // GetSharedConnection returns null.
            return this.GetSharedConnection() ?? this.Manager.OpenConnection(request);
        }
    }
}
