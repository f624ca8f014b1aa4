/*
 * Turns the raw query results of one VMware class into entity objects. ProceedVMwObject reflects
 * over the entity type once. For every raw object it then builds an entity and sends each
 * attributed property either to SetCounterValue or to SetPropertyValue, and both use ConvertValue
 * unless the target type takes the value as it is. Errors are contained per property, so one bad
 * value costs only that property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ValteMex.Logging;
using ValteMex.VIM.Common;
using ValteMex.VIM.Common.VMWareAPI;
using ValteMex.VIM.Contract;

namespace ValteMex.VIM.VMware.Util
{
    /// <summary>
    /// Maps the raw properties and performance counter values of VMware objects onto the entity classes, by the
    /// <see cref="PropertyName"/> attributes of their properties.
    /// </summary>
    public static class VMwareResultHelper
    {
        private static readonly Log log = new Log();

        /// <summary>
        /// Appends to entities rather than replacing their content, so one list can collect the
        /// results of several calls; a missing class key or null object list adds nothing.
        /// </summary>
        public static void ProceedVMwObject<T>(string className, Dictionary<string, List<VMwareObject>> classObjects, List<T> entities)
            where T : IVMwManagedObject, new()
        {
            List<VMwareObject> objects;
            if (classObjects == null || !classObjects.TryGetValue(className, out objects) || objects == null)
                return;

            // Only writable properties with a PropertyName attribute take part; ObjectID has none
            // and is set separately.
            var mappedProperties = typeof(T).GetProperties()
                .Select(p => new { Property = p, Attribute = (PropertyName)p.GetCustomAttributes(typeof(PropertyName), true).FirstOrDefault() })
                .Where(p => p.Attribute != null && p.Property.CanWrite)
                .ToList();

            foreach (VMwareObject vmwareObject in objects)
            {
                var entity = new T { ObjectID = vmwareObject.Value };
                foreach (var mapped in mappedProperties)
                {
                    try
                    {
                        // The attribute's PerformanceCounter flag selects the source list: counter
                        // values versus plain properties.
                        if (mapped.Attribute.PerformanceCounter)
                            SetCounterValue(entity, mapped.Property, mapped.Attribute.PropName, vmwareObject.PerformanceCounterValues);
                        else
                            SetPropertyValue(entity, mapped.Property, mapped.Attribute.PropName, vmwareObject.Properties);
                    }
                    catch (Exception ex)
                    {
                        log.WarnFormat("Unable to map VMware property {0} of {1} {2} onto {3}: {4}", mapped.Attribute.PropName, className, vmwareObject.Value, mapped.Property.Name, ex.Message);
                    }
                }
                // The entity is added even if some of its properties failed to map.
                entities.Add(entity);
            }
        }

        private static void SetPropertyValue(object entity, PropertyInfo property, string propertyName, List<VMwarePropertyValue> values)
        {
            // Only the first entry with the exact path is used; a missing or null value leaves the
            // property at its default.
            VMwarePropertyValue value = values == null ? null : values.FirstOrDefault(v => v.Property == propertyName);
            if (value == null || value.Value == null)
                return;

            property.SetValue(entity, ConvertValue(value.Value, property.PropertyType), null);
        }

        private static void SetCounterValue(object entity, PropertyInfo property, string counterName, List<VMwarePerformanceCounterValue> values)
        {
            List<VMwarePerformanceCounterValue> counterValues = values == null
                ? new List<VMwarePerformanceCounterValue>()
                : values.Where(v => v.CounterName == counterName).ToList();

            // Properties that can hold the whole collection receive every value of the counter,
            // one per instance.
            if (property.PropertyType.IsAssignableFrom(typeof(VMwarePerformanceCounterValueCollection)))
            {
                var collection = new VMwarePerformanceCounterValueCollection();
                collection.AddRange(counterValues);
                property.SetValue(entity, collection, null);
                return;
            }

            // The value of the whole entity has the empty instance name; per-instance values are the fallback.
            VMwarePerformanceCounterValue counterValue = counterValues.FirstOrDefault(v => string.IsNullOrEmpty(v.InstanceName)) ?? counterValues.FirstOrDefault();
            if (counterValue == null)
                return;

            // An explicit conversion operator produces the MinMaxAvgValue, replacing the one the
            // entity's constructor created.
            if (property.PropertyType == typeof(MinMaxAvgValue))
                property.SetValue(entity, (MinMaxAvgValue)counterValue, null);
            else
                property.SetValue(entity, ConvertValue(counterValue.Value, property.PropertyType), null);
        }

        /// <summary>
        /// Example: a string naming an enum member, for an enum property, is not an instance of it,
        /// so Enum.Parse reads it ignoring case. An Int32 of 8 for a short property goes through
        /// ChangeType and becomes 8, while 40000 would throw OverflowException. For int? the target
        /// is the underlying int.
        /// </summary>
        private static object ConvertValue(object value, Type type)
        {
            if (type.IsInstanceOfType(value))
                return value;

            Type targetType = Nullable.GetUnderlyingType(type) ?? type;
            if (targetType.IsInstanceOfType(value))
                return value;
            if (targetType.IsEnum)
                return Enum.Parse(targetType, value.ToString(), true);
            return Convert.ChangeType(value, targetType, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
