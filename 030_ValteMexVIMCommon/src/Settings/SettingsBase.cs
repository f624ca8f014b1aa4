/*
 * Defaults are applied by reflection while the base constructor runs, so values assigned in a
 * derived constructor body override them.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace ValteMex.Settings
{
    /// <summary>
    /// Gives every property marked with <see cref="SettingAttribute"/> its default value.
    /// </summary>
    public abstract class SettingsBase
    {
        protected SettingsBase()
        {
            // NonPublic is included, so private and protected settings properties get their
            // defaults too.
            foreach (PropertyInfo property in GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                var setting = (SettingAttribute)Attribute.GetCustomAttribute(property, typeof(SettingAttribute));
                if (setting == null || setting.Default == null || !property.CanWrite)
                    continue;

                object value = setting.Default;
                // A default of another type is turned into invariant text and parsed by the
                // property type's converter: Default "30" on an int property becomes "30" and then
                // 30.
                if (!property.PropertyType.IsInstanceOfType(value))
                {
                    value = TypeDescriptor.GetConverter(property.PropertyType)
                        .ConvertFrom(null, CultureInfo.InvariantCulture, Convert.ToString(value, CultureInfo.InvariantCulture));
                }
                property.SetValue(this, value, null);
            }
        }
    }
}
