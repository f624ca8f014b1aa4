/*
 * Represents an indication that records a management action on a cloud instance: who did it,
 * whether it succeeded, any failure message, and the old and new values. The constructor fills one
 * property bag once. GetIndicationProperties starts from the helper's default properties and adds
 * the account id only when a user name was given.
 */
using ValteMex.InformationService.Contract2;
using ValteMex.Orion.Core.Common.Indications;
using ValteMex.VIM.Common.Constants;

namespace ValteMex.VIM.Common.Notification
{
    public class CloudManagementIndication : IIndication
    {
        private readonly string _accountId;
        private readonly PropertyBag _properties = new PropertyBag();

        public CloudManagementIndication(string instanceName, string username, string action,
            bool success, string failureMessage, string newValue, string oldValue)
        {
            // The user name is kept only so GetIndicationProperties can set it as the account id.
            _accountId = username;

            _properties.Add(IndicationProperties.InstanceType, IndicationTypes.CloudInstanceManagement);
            _properties.Add(IndicationProperties.Action, action);
            _properties.Add(IndicationProperties.Name, instanceName);
            _properties.Add(IndicationProperties.Success, success);
            _properties.Add(IndicationProperties.FailureMessage, failureMessage);
            _properties.Add(IndicationProperties.NewValue, newValue);
            _properties.Add(IndicationProperties.OldValue, oldValue);
        }

        public string IndicationType => IndicationTypes.CloudInstanceManagement;

        public PropertyBag GetSourceInstanceProperties()
        {
            // Returns the stored bag itself, not a new one, so a caller's changes to it show in
            // later calls.
            return _properties;
        }

        public PropertyBag GetIndicationProperties()
        {
            var indicationProperties = IndicationHelper.GetIndicationProperties();
            // A null or empty user name leaves the helper's defaults untouched.
            if (!string.IsNullOrEmpty(_accountId))
                indicationProperties[IndicationConstants.AccountId] = _accountId;
            return indicationProperties;
        }
    }
}
