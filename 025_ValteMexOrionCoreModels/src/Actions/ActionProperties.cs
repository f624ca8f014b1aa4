/*
 * Name-keyed list of action properties. Adds go through the hiding Add, which rejects a name
 * already present. Lookup, removal and the indexer match PropertyName with ordinal, case-sensitive
 * string equality and take the first match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace ValteMex.Orion.Core.Models.Actions
{
    /// <summary>
    /// Extends generic list to ensure only one property with a given name exists.
    /// </summary>
    [CollectionDataContract(Name = "ActionProperties", ItemName = "ActionProperty", Namespace = "http://schemas.vendor.example/2008/Orion")]
    public class ActionProperties : List<ActionProperty>
    {
        /// <summary>
        /// `new` hides List.Add instead of overriding it, so adds made through a
        /// List&lt;ActionProperty&gt; or IList reference, or through AddRange or Insert, skip this
        /// duplicate check. A repeated name throws ArgumentException.
        /// </summary>
        public new void Add(ActionProperty property)
        {
            if (!ContainsKey(property.PropertyName))
                base.Add(property);
            else
                throw new ArgumentException(string.Format("Property: {0} already added", property.PropertyName));
        }

        public void Add(string propertyName, string propertyValue)
        {
            Add(new ActionProperty(propertyName, propertyValue));
        }

        public void Add(string propertyName, string propertyValue, bool isShared)
        {
            Add(new ActionProperty(propertyName, propertyValue, isShared));
        }

        /// <summary>
        /// propertyName is ignored; the entry is stored under property.PropertyName.
        /// </summary>
        public void Add(string propertyName, ActionProperty property)
        {
            Add(property);
        }

        public ActionProperty this[string key]
        {
            get { return this.FirstOrDefault(p => p.PropertyName == key); }

            // The old entry is removed and the new one appended, so a replaced entry moves to the
            // end. The stored name is value.PropertyName; if that differs from key and already
            // exists, Add throws after key has been removed.
            set 
            {
                if (ContainsKey(key)) Remove(key);

                Add(value);
            }
        }

        public bool Remove(string propName)
        {
            var property = this.FirstOrDefault(p => p.PropertyName == propName);
            // Returns false when no name matches. Otherwise List.Remove removes that exact
            // instance by reference, since ActionProperty does not override Equals.
            return property != null && Remove(property);
        }

        public string GetPropertyValue(string propertyName)
        {
            var property = this.FirstOrDefault(p => p.PropertyName == propertyName);

            return property == null ? null : property.PropertyValue;
        }

        public bool ContainsKey(string propertyName)
        {
            return this.FirstOrDefault<ActionProperty>(p => p.PropertyName == propertyName) != null;
        }

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();

            foreach (ActionProperty element in this)
            {
                // Every entry is followed by ", ", the last one included, e.g. "a : 1, b : 2, ";
                // an empty list gives "".
                builder.AppendFormat("{0}, ", element);
            }

            return builder.ToString();
        }

        public ActionProperties Clone()
        {
            var clonedProperties = new ActionProperties();
            // AddRange bypasses the hiding Add, so the copy keeps the source's order and entries
            // without re-checking names.
            clonedProperties.AddRange(this.Select(item => item.Clone()));
            return clonedProperties;
        }
    }
}
