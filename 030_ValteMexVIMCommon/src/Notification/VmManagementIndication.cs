/*
 * Describes the outcome of a VM management action as an indication. The constructor fills a
 * property bag with the action's name, result, object type, failure text and alert name. The
 * longer constructor also adds a resource type with new and old values.
 * GetSourceInstanceProperties hands back that bag, while GetIndicationProperties returns a
 * separate bag from IndicationHelper stamped with the account id.
 */
using System;
using ValteMex.InformationService.Contract2;
using ValteMex.Orion.Core.Common.Indications;
using ValteMex.VIM.Common.Constants;

namespace ValteMex.VIM.Common.Notification
{
    public class VmManagementIndication : IIndication
    {
        private PropertyBag properties = new PropertyBag();

        public VmManagementIndication(string name,
            string action,
            bool success,
            string accountId,
            string managedObjectType,
            string failureMessage,
            string alertName)
        {
            properties.Add(IndicationProperties.InstanceType, IndicationTypes.VmManagement);
            properties.Add(IndicationProperties.Action, action);
            properties.Add(IndicationProperties.Name, name);
            properties.Add(IndicationProperties.Success, success);
            properties.Add(IndicationProperties.ManagedObjectType, managedObjectType);
            properties.Add(IndicationProperties.FailureMessage, failureMessage);
            properties.Add(IndicationProperties.AlertName, alertName);

            // The properties above are added before this check, but an empty string is rejected
            // here just like null, with ArgumentNullException.
            if (string.IsNullOrEmpty(accountId))
                throw new ArgumentNullException("accountId", "Argument must be specified.");

            this.accountId = accountId;
        }

        /// <summary>
        /// Chaining to the shorter constructor runs the shared properties and the account id check
        /// first, then appends the change details.
        /// </summary>
        public VmManagementIndication(string name,
            string action,
            bool success,
            string accountId,
            string managedObjectType,
            string failureMessage,
            string alertName,
            string resourceType,
            string newValue,
            string oldValue)
            : this(name, action, success, accountId, managedObjectType, failureMessage, alertName)
        {
            properties.Add(IndicationProperties.ResourceType, resourceType);
            properties.Add(IndicationProperties.NewValue, newValue);
            properties.Add(IndicationProperties.OldValue, oldValue);
        }

        public string IndicationType
        {
            get
            {
                return IndicationTypes.VmManagement;
            }
        }

        /// <summary>
        /// Returns the field itself, so later changes by a caller show up in this indication.
        /// </summary>
        public PropertyBag GetSourceInstanceProperties()
        {
            return properties;
        }

        public PropertyBag GetIndicationProperties()
        {
            // The account id goes into the bag from IndicationHelper, not into the source-instance
            // properties.
            PropertyBag indicationProperties = IndicationHelper.GetIndicationProperties();

            if (!string.IsNullOrEmpty(accountId))
                indicationProperties[IndicationConstants.AccountId] = accountId;

            return indicationProperties;
        }

        protected readonly string accountId;
    }
}
