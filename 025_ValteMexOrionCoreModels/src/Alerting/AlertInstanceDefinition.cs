/*
 * XmlSerializer models for alert definitions and their actions. AlertDefinitionOldList holds
 * AlertDefinition elements, each with a nested AlertActions element made of AlertAction elements,
 * and nearly every scalar is an XML attribute. Flags and times are kept as raw strings; a few
 * read-only helpers, marked XmlIgnore so they are not written, turn some of them into bool or
 * TimeSpan values. The helpers differ on missing data: a null TriggerAction reads as false, while
 * a null Enabled or NotifyEnabled reads as true.
 */
using System.Xml.Serialization;

namespace ValteMex.Orion.Core.Models.Alerting
{
    /// <summary>
    /// One action, whose properties map one-to-one onto XML attributes. Namespace "" keeps it
    /// outside any XML namespace when it is the root.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute("AlertAction")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class AlertAction
    {
        /// <summary>
        /// Backing fields start at null or zero, so an attribute missing from the XML leaves the
        /// matching property null or 0.
        /// </summary>
        private string actionDefIDField;
        private string alertDefIDField;
        private string triggerActionField;
        private string executeIfAcknowledgedField;
        private int timeOffsetField;
        private int repeatIntervalField;
        private string startTimeField;
        private string endTimeField;
        private string dOWField;
        private byte sortOrderField;
        private string actionTypeField;
        private string titleField;
        private string targetField;
        private string parameter1Field;
        private string parameter2Field;
        private string parameter3Field;
        private string parameter4Field;
        private string netObjectTypeField;

        /// <summary>
        /// Only a case-insensitive "true" counts: "TRUE" gives true, while "1", "yes", " true" and
        /// null all give false. The static string.Equals copes with null.
        /// </summary>
        [XmlIgnore]
        public bool TriggerActionBool
        {
            get
            {
                return string.Equals(TriggerAction, "true", System.StringComparison.OrdinalIgnoreCase);
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ActionDefID
        {
            get { return this.actionDefIDField; }
            set { this.actionDefIDField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string AlertDefID
        {
            get { return this.alertDefIDField; }
            set { this.alertDefIDField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TriggerAction
        {
            get { return this.triggerActionField; }
            set { this.triggerActionField = value; }
        }

        /// <summary>
        /// Kept as a raw string with no bool helper, so callers comparing it must handle case and
        /// null themselves.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ExecuteIfAcknowledged
        {
            get { return this.executeIfAcknowledgedField; }
            set { this.executeIfAcknowledgedField = value; }
        }

        /// <summary>
        /// An int attribute: a value XmlSerializer cannot parse as an int makes reading the whole
        /// document fail.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int TimeOffset
        {
            get { return this.timeOffsetField; }
            set { this.timeOffsetField = value; }
        }

        /// <summary>
        /// Same parse-or-fail rule as TimeOffset; no unit or range is enforced here.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int RepeatInterval
        {
            get { return this.repeatIntervalField; }
            set { this.repeatIntervalField = value; }
        }

        /// <summary>
        /// Times and days of week stay as unparsed strings, and no format is checked here.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string StartTime
        {
            get { return this.startTimeField; }
            set { this.startTimeField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string EndTime
        {
            get { return this.endTimeField; }
            set { this.endTimeField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DOW
        {
            get { return this.dOWField; }
            set { this.dOWField = value; }
        }

        /// <summary>
        /// A byte, so only 0 to 255 can be read; any other number makes deserialization fail.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte SortOrder
        {
            get { return this.sortOrderField; }
            set { this.sortOrderField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ActionType
        {
            get { return this.actionTypeField; }
            set { this.actionTypeField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Title
        {
            get { return this.titleField; }
            set { this.titleField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Target
        {
            get { return this.targetField; }
            set { this.targetField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Parameter1
        {
            get { return this.parameter1Field; }
            set { this.parameter1Field = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Parameter2
        {
            get { return this.parameter2Field; }
            set { this.parameter2Field = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Parameter3
        {
            get { return this.parameter3Field; }
            set { this.parameter3Field = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Parameter4
        {
            get { return this.parameter4Field; }
            set { this.parameter4Field = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string NetObjectType
        {
            get { return this.netObjectTypeField; }
            set { this.netObjectTypeField = value; }
        }
    }

    /// <summary>
    /// XmlType gives this class the XML type name AlertDefinition, and inside
    /// AlertDefinitionOldList each item is read and written as an AlertDefinition element.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute("AlertDefinition")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class AlertDefinitionOld
    {
        /// <summary>
        /// enabledField and notifyEnabled start null, which the Bool helpers below read as enabled.
        /// </summary>
        private AlertActionsList alertActionsField;
        private string alertDefIDField;
        private string alertNameField;
        private string alertDescriptionField;
        private string enabledField ;
        private string startTimeField;
        private string endTimeField;
        private string dOWField;
        private string triggerQueryField;
        private string triggerQueryDesignField;
        private string resetQueryField;
        private string resetQueryDesignField;
        private string suppressionQueryField;
        private string suppressionQueryDesignField;
        private long triggerSustainedField ;
        private long resetSustainedField;
        private string lastExecuteTimeField;
        private long executeIntervalField;
        private string blockUntilField;
        private long responseTimeField;
        private string lastErrorTimeField;
        private string lastErrorField;
        private string objectTypeField;
        private string ignoreTimeoutField;
        private string notifyEnabled;
        private string notificationSettings;

        /// <summary>
        /// A null Enabled is replaced by "true", so a definition without the attribute counts as
        /// enabled. Otherwise only a case-insensitive "true" counts, and "false", "0" or "" give
        /// false.
        /// </summary>
        [XmlIgnore]
        public bool EnabledBool
        {
            get
            {
                return (Enabled ?? "true").Equals("true", System.StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Same null-means-true rule as EnabledBool, applied to NotifyEnabled.
        /// </summary>
        [XmlIgnore]
        public bool NotifyEnabledBool
        {
            get
            {
                return (NotifyEnabled ?? "true").Equals("true", System.StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// ExecuteInterval is read as seconds: 300 gives 5 minutes and a negative value gives a
        /// negative span. A value beyond TimeSpan's range makes FromSeconds throw
        /// OverflowException.
        /// </summary>
        [XmlIgnore]
        public System.TimeSpan ExecuteIntervalTimeSpan
        {
            get
            {
                return System.TimeSpan.FromSeconds(ExecuteInterval);
            }
        }

        /// <summary>
        /// Same seconds conversion for ResetSustained, e.g. 90 gives 1 minute 30 seconds.
        /// </summary>
        [XmlIgnore]
        public System.TimeSpan ResetSustainedTimeSpan
        {
            get
            {
                return System.TimeSpan.FromSeconds(ResetSustained);
            }
        }

        /// <summary>
        /// Same seconds conversion for TriggerSustained; 0, the value when the attribute is absent,
        /// gives TimeSpan.Zero.
        /// </summary>
        [XmlIgnore]
        public System.TimeSpan TriggerSustainedTimeSpan
        {
            get
            {
                return System.TimeSpan.FromSeconds(TriggerSustained);
            }
        }

        /// <summary>
        /// Has no XmlAttribute, so it is written as a child AlertActions element holding
        /// AlertAction elements; when that element is absent the property stays null.
        /// </summary>
        public AlertActionsList AlertActions
        {
            get { return this.alertActionsField; }
            set { this.alertActionsField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string AlertDefID
        {
            get { return this.alertDefIDField; }
            set { this.alertDefIDField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string AlertName
        {
            get { return this.alertNameField; }
            set { this.alertNameField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string AlertDescription
        {
            get { return this.alertDescriptionField; }
            set { this.alertDescriptionField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Enabled
        {
            get { return this.enabledField; }
            set { this.enabledField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string StartTime
        {
            get { return this.startTimeField; }
            set { this.startTimeField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string EndTime
        {
            get { return this.endTimeField; }
            set { this.endTimeField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DOW
        {
            get { return this.dOWField; }
            set { this.dOWField = value; }
        }

        /// <summary>
        /// The query strings and their design counterparts are stored as given, and nothing here
        /// runs or parses them.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TriggerQuery
        {
            get { return this.triggerQueryField; }
            set { this.triggerQueryField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TriggerQueryDesign
        {
            get { return this.triggerQueryDesignField; }
            set { this.triggerQueryDesignField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ResetQuery
        {
            get { return this.resetQueryField; }
            set { this.resetQueryField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ResetQueryDesign
        {
            get { return this.resetQueryDesignField; }
            set { this.resetQueryDesignField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SuppressionQuery
        {
            get { return this.suppressionQueryField; }
            set { this.suppressionQueryField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SuppressionQueryDesign
        {
            get { return this.suppressionQueryDesignField; }
            set { this.suppressionQueryDesignField = value; }
        }

        /// <summary>
        /// Second counts held as longs; the TimeSpan helpers above are their only conversion.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public long TriggerSustained
        {
            get { return this.triggerSustainedField; }
            set { this.triggerSustainedField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public long ResetSustained
        {
            get { return this.resetSustainedField; }
            set { this.resetSustainedField = value; }
        }

        /// <summary>
        /// A time kept as a string, with no parsing or format check.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LastExecuteTime
        {
            get { return this.lastExecuteTimeField; }
            set { this.lastExecuteTimeField = value; }
        }

        /// <summary>
        /// Seconds value that ExecuteIntervalTimeSpan converts.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public long ExecuteInterval
        {
            get { return this.executeIntervalField; }
            set { this.executeIntervalField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BlockUntil
        {
            get { return this.blockUntilField; }
            set { this.blockUntilField = value; }
        }

        /// <summary>
        /// A long attribute with the same parse-or-fail rule as the other numbers.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public long ResponseTime
        {
            get { return this.responseTimeField; }
            set { this.responseTimeField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LastErrorTime
        {
            get { return this.lastErrorTimeField; }
            set { this.lastErrorTimeField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LastError
        {
            get { return this.lastErrorField; }
            set { this.lastErrorField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ObjectType
        {
            get { return this.objectTypeField; }
            set { this.objectTypeField = value; }
        }

        /// <summary>
        /// A string flag with no bool helper; unlike Enabled, no default is applied when it is
        /// null.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string IgnoreTimeout
        {
            get { return this.ignoreTimeoutField; }
            set { this.ignoreTimeoutField = value; }
        }

        /// <summary>
        /// A null value here is read as enabled by NotifyEnabledBool.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string NotifyEnabled
        {
            get { return this.notifyEnabled; }
            set { this.notifyEnabled = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string NotificationSettings
        {
            get { return this.notificationSettings; }
            set { this.notificationSettings = value; }
        }
    }

    /// <summary>
    /// Wraps an array of definitions. XmlElement on the property writes each item as a repeated
    /// AlertDefinition element directly inside this one, with no extra wrapper around the array.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute("AlertDefinitions")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class AlertDefinitionOldList
    {
        private AlertDefinitionOld[] alertDefinitionField;

        [System.Xml.Serialization.XmlElementAttribute("AlertDefinition")]
        public AlertDefinitionOld[] AlertDefinition
        {
            get { return this.alertDefinitionField; }
            set { this.alertDefinitionField = value; }
        }
    }

    /// <summary>
    /// Same shape for actions: each array item becomes an AlertAction element directly inside a
    /// definition's AlertActions element.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute("AlertActions")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class AlertActionsList
    {

        private AlertAction[] alertActionField;

        [System.Xml.Serialization.XmlElementAttribute("AlertAction")]
        public AlertAction[] AlertAction
        {
            get { return this.alertActionField; }
            set { this.alertActionField = value; }
        }
    }
}
