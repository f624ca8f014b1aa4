/*
 * Shared base for VIM indications. Subclasses set CurrentProperties and optionally OldProperties,
 * and the base turns them into a set of changed fields. That set both decides whether publishing
 * happens and is appended to each payload. ReportIndication hands the indication to a publisher,
 * taken from a static override when one is set and otherwise resolved once per instance through
 * the service locator.
 */
using System;
using ValteMex.InformationService.Contract2;
using ValteMex.Orion.Core.Common.Indications;

namespace ValteMex.VIM.Common.Notification
{
    public abstract class VimIndicationBase : IIndication
    {
        /// <summary>
        /// Static, so setting it redirects publishing for every instance in the process. Null means
        /// the located service is used.
        /// </summary>
        internal static IIndicationPublisher IndicationPublisherOverride = null;
        private IIndicationPublisher _indicationPublisher;

        public abstract PropertyBag GetSourceInstanceProperties();

        /// <summary>
        /// Converts the enum to its string form, so both constructors end up storing a type string.
        /// </summary>
        protected VimIndicationBase(IndicationType indicationType)
            : this(IndicationHelper.GetIndicationType(indicationType))
        {
        }

        protected readonly string _indicationTypeString = null;
        protected VimIndicationBase(string indicationTypeString)
        {
            // Rejects null or empty types, so IndicationType and the subclass type checks always
            // see a value.
            if (string.IsNullOrEmpty(indicationTypeString))
                throw new ArgumentException("Indication type must not be null or empty.", indicationTypeString);

            _indicationTypeString = indicationTypeString;
        }

        public string IndicationType
        {
            get { return _indicationTypeString; }
        }

        public PropertyBag CurrentProperties { get; protected set; }

        public PropertyBag OldProperties { get; protected set; }

        private IIndicationPublisher IndicationPublisher
        {
            get { return IndicationPublisherOverride ?? (_indicationPublisher ?? (_indicationPublisher = ServiceLocator.GetService<IIndicationPublisher>())); }
        }

        public virtual string SourceInstanceType
        {
            get;
            set;
        }

        public virtual string SourceInstanceUri
        {
            get;
            set;
        }

        /// <summary>
        /// A type or URI is added only when non-empty, so blank entries are never included. In
        /// subclasses, reading SourceInstanceUri here may generate and cache the URI.
        /// </summary>
        public virtual PropertyBag GetIndicationProperties()
        {
            PropertyBag indicationProps = IndicationHelper.GetIndicationProperties();
            if (!string.IsNullOrEmpty(SourceInstanceType))
                indicationProps.Add("SourceInstanceType", SourceInstanceType);
            if (!string.IsNullOrEmpty(SourceInstanceUri))
                indicationProps.Add("SourceInstanceUri", SourceInstanceUri);

            return indicationProps;
        }

        public virtual void ReportIndication()
        {
            ReportIndication(true);
        }

        public virtual void ReportIndication(bool onlyIfChanged)
        {
            // Nothing is published when the diff is empty. That covers every deleted indication
            // and every indication without a CurrentProperties snapshot.
            if (onlyIfChanged && GetChangedProperties().Count == 0)
                return;

            IndicationPublisher.ReportIndication(this);
        }

        /// <summary>
        /// Appends each changed field under its own key, after whatever the subclass has already
        /// put in the bag.
        /// </summary>
        protected void AddChangedProperties(PropertyBag properties)
        {
            var changedProperties = GetChangedProperties();

            foreach (var property in changedProperties)
            {
                properties.Add(property.Key, property.Value);
            }
        }

        /// <summary>
        /// Returns the fields of CurrentProperties that count as changed. Deleted indications
        /// always yield an empty bag.
        /// </summary>
        private PropertyBag GetChangedProperties()
        {
            var changedProperties = new PropertyBag();

            if (_indicationTypeString != IndicationHelper.GetIndicationType(ValteMex.Orion.Core.Common.Indications.IndicationType.Instance_Deleted) 
                && CurrentProperties != null)
            {
                foreach (var propertyPair in CurrentProperties)
                {
                    // Without an old snapshot every current field counts as changed, so a creation
                    // reports its full state.
                    bool propertyChanged = OldProperties == null;
                    if (!propertyChanged)
                    {
                        if (OldProperties.ContainsKey(propertyPair.Key))
                        {
                            var oldPropertyValue = OldProperties[propertyPair.Key];
                            // Example: 10:00:00.05 against 10:00:00.00 differs by 0.05 s and
                            // counts as unchanged, while a 0.2 s gap counts as a change.
                            if (propertyPair.Value is DateTime && oldPropertyValue is DateTime)
                            {
                                // Special case for datetimes to compare only to a precision of 0.1 seconds
                                propertyChanged = Math.Abs(((DateTime) propertyPair.Value - (DateTime) oldPropertyValue).TotalSeconds) > 0.1;
                            }
                            else
                            {
                                // Null-aware comparison through Equals, so boxed values compare by
                                // value. A key present only in the new snapshot counts as changed,
                                // and keys present only in the old one are ignored.
                                propertyChanged = (propertyPair.Value == null && oldPropertyValue != null) 
                                                    || (propertyPair.Value != null && !propertyPair.Value.Equals(oldPropertyValue));
                            }
                        }
                        else
                            propertyChanged = true;
                    }

                    if (propertyChanged)
                    {
                        changedProperties.Add(propertyPair.Key, propertyPair.Value);
                    }
                }
            }

            return changedProperties;
        }
    }
}
