/*
 * Carries one migration message as a data contract: a text plus an AlertMigrationCode severity. A
 * set of static read-only properties returns texts taken from fixed Resources2 entries, which
 * callers can pass to the constructor. Only the two instance properties are data members.
 */
namespace ValteMex.Orion.Core.Models.Alerting
{
    using System.Runtime.Serialization;

    using ValteMex.Orion.Core.Strings;

    /// <summary>
    /// DataContract Name pins the contract name, so renaming the class does not change it on the
    /// wire.
    /// </summary>
    [DataContract(Name = "AlertMigrationMessage")]
    public class AlertMigrationMessage
    {
        /// <summary>
        /// DataMember has no Name, so the member is serialized under its property name Messsage.
        /// Renaming the property would change the contract, and existing serialized data would no
        /// longer bind to it.
        /// </summary>
        [DataMember]
        public string Messsage { get; set; }
        [DataMember]
        public AlertMigrationCode Severity { get; set; }

        /// <summary>
        /// These static texts are not DataMembers, so they never travel with a serialized message.
        /// Each getter reads its Resources2 member on every call instead of keeping the text in a
        /// field.
        /// </summary>
        public static string MsgDateTimeKindFieldConstWarning
        {
            get
            {
                return Resources2.LIBCODE_VL0_4;
            }
        }

        public static string MsgDateTimeKindFieldFieldWarning
        {
            get
            {
                return Resources2.LIBCODE_VL0_5;
            }
        }

        public static string MsgBasicAlertMovedToPrimaryEngine
        {
            get
            {
                return Resources2.LIBCODE_VL0_6;
            }
        }

        public static string MsgC1QConditionMigratedAsSQL
        {
            get
            {
                return Resources2.LIBCODE_VL0_7;
            }
        }

        public static string MsgMigrationFailed
        {
            get
            {
                return Resources2.LIBCODE_VL0_8;
            }
        }

        /// <summary>
        /// The key is what decides the text: this property and MsgMigrationNotSupported read IT0
        /// entries, while their neighbours read VL0, TM0 or OM0 entries.
        /// </summary>
        public static string MsgBadTriggerCondition
        {
            get
            {
                return Resources2.LIBCODE_IT0_10;
            }
        }

        public static string MsgMigrationSkipped
        {
            get
            {
                return Resources2.LIBCODE_VL0_9;
            }
        }

        public static string MsgTimeOfDayMigrationError
        {
            get
            {
                return Resources2.LIBCODE_VL0_10;
            }
        }

        public static string MsgActionMigrationError
        {
            get
            {
                return Resources2.LIBCODE_VL0_11;
            }
        }

        public static string MsgBasicActionMigrationError
        {
            get
            {
                return Resources2.LIBCODE_VL0_12;
            }
        }

        public static string MsgBasicAlertAffectedObjectsForTriggerConditionMigrationError
        {
            get
            {
                return Resources2.LIBCODE_VL0_13;
            }
        }

        public static string MsgBasicAlertAffectedObjectsForSuppressionMigrationError
        {
            get
            {
                return Resources2.LIBCODE_TM0_1;
            }
        }

        public static string MsgMigrationNotSupported
        {
            get
            {
                return Resources2.LIBCODE_IT0_13;
            }
        }

        public static string MsgNcmActionMigrationNotSupported
        {
            get
            {
                return Resources2.LIBCODE_TM0_2;
            }
        }

        public static string MsgActiveAlertsMigrationWarning
        {
            get
            {
                return Resources2.LIBCODE_OM0_2;
            }
        }

        public static string MsgFailGetUris
        {
            get
            {
                return Resources2.LIBCODE_OM0_3;
            }
        }

        public static string MsgUnableToEnableMigratedAlertWarning
        {
            get
            {
                return Resources2.LIBCODE_OM0_4;
            }
        }

        public static string MsgUnableToDisableOldAlertWarning
        {
            get
            {
                return Resources2.LIBCODE_OM0_5;
            }
        }

        public static string MsgAlertNotSavedCompletely
        {
            get
            {
                return Resources2.LIBCODE_TM0_3;
            }
        }

        /// <summary>
        /// Leaves Messsage null and Severity at its type's default value.
        /// </summary>
        public AlertMigrationMessage()
        {
        }

        /// <summary>
        /// Stores both values as given, with no null or range check on either.
        /// </summary>
        public AlertMigrationMessage(string messsage, AlertMigrationCode severity)
        {
            Messsage = messsage;
            Severity = severity;
        }
    }
}
