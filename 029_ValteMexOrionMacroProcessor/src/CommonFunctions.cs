/*
 * Static helpers for the macro processor that hold no state and can be called in any order. Some
 * build version and install-path text, one reads a registry value and falls back to a default, and
 * the rest turn raw text or numbers into values for field definitions and for display.
 * DataDictionaryField.Load uses XML2Boolean on attribute values, and DataDictionary and Engine
 * build their file paths from AppDotPath.
 */
using System;
using System.Runtime.CompilerServices;

using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.Win32;

namespace ValteMex.Orion.MacroProcessor
{
    [StandardModule]
    internal sealed class CommonFunctions
    {
        /// <summary>
        /// Builds the version text from the assembly's Major, Minor and Build numbers, in that
        /// order, through a localized format string; the Revision number is never passed in.
        /// </summary>
        internal static string AppDotVersion()
        {
            Version version = ValteMex.Orion.MacroProcessor.My.MyProject.Application.Info.Version;
            return string.Format(ValteMex.Orion.Core.Strings.Resources.MACROPARSERCODE_IBO_3, version.Major, version.Minor, version.Build);
        }

        /// <summary>
        /// Returns the configured install folder without a trailing separator, since the callers
        /// here append their own paths that start with a backslash, such as "\\Schemas".
        /// </summary>
        internal static string AppDotPath()
        {
            return ValteMex.Orion.Common.OrionConfiguration.InstallPath;
        }

        /// <summary>
        /// Returns the named value from SubKey under ParentKey, or DefaultValue when the subkey is
        /// missing, the value is missing or anything throws. The subkey is opened with write
        /// access, so a key that can only be read also takes the exception path and yields
        /// DefaultValue. The opened key is closed in the finally block on every path.
        /// </summary>
        [Obsolete("Don't use this routine any more. Use the common c# instead.")]
        private static object ReadRegistry(RegistryKey ParentKey, string SubKey, string ValueName, object DefaultValue = null)
        {
            object objectValue;
            RegistryKey registryKey = null;
            try
            {
                registryKey = ParentKey.OpenSubKey(SubKey, true);
                if (registryKey != null)
                {
                    object obj = registryKey.GetValue(ValueName);
                    if (obj != null)
                    {
                        objectValue = RuntimeHelpers.GetObjectValue(obj);
                    }
                    else
                    {
                        objectValue = RuntimeHelpers.GetObjectValue(DefaultValue);
                    }
                }
                else
                {
                    objectValue = RuntimeHelpers.GetObjectValue(DefaultValue);
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                objectValue = RuntimeHelpers.GetObjectValue(DefaultValue);
                ProjectData.ClearProjectError();
            }
            finally
            {
                if (registryKey != null)
                {
                    registryKey.Close();
                }
            }
            return objectValue;
        }

        /// <summary>
        /// Reads a loose boolean from the first non-whitespace character only: T, 1 or Y in either
        /// case gives true, so "true", "Yes", " 1" and even "10" are true. Null, empty,
        /// all-whitespace text or any other first character gives false.
        /// </summary>
        internal static bool XML2Boolean(string Value)
        {
            bool flag;
            if (Value != null)
            {
                if (Value.Length > 0 && char.IsWhiteSpace(Value[0]))
                {
                    // An empty char array makes TrimStart remove leading white space.
                    Value = Value.TrimStart(new char[0]);
                }
                if (Value.Length > 0)
                {
                    switch (char.ToUpperInvariant(Value[0]))
                    {
                        case 'T':
                        case '1':
                        case 'Y':
                            {
                                flag = true;
                                break;
                            }
                        default:
                            {
                                flag = false;
                                break;
                            }
                    }
                }
                else
                {
                    flag = false;
                }
            }
            else
            {
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// Scales a quantity into short text with a localized suffix followed by Unit. The band is
        /// chosen by the absolute value against decimal thresholds, and Precise only picks the
        /// divisor, 1024 instead of 1000, so negative values keep their sign. Worked example:
        /// 2,500,000 with Precise false falls in the 1e6 to 9e6 band and prints 2.50; with Precise
        /// true it is divided by 1024^2 and prints 2.38.
        /// </summary>
        internal static string Convert_To_MB(double Value, string Unit, bool Precise)
        {
            string str;
            int num = (Precise ? 1024 : 1000);
            double num1 = Math.Abs(Value);
            if (num1 >= 1e+15)
            {
                str = Microsoft.VisualBasic.Strings.Format(Value / Math.Pow((double)num, 5), "##0.0") + ValteMex.Orion.Core.Strings.Resources.MACROPARSERCODE_IBO_8 + Unit;
            }
            else if (num1 >= 1e+12)
            {
                str = Microsoft.VisualBasic.Strings.Format(Value / Math.Pow((double)num, 4), "##0.0") + ValteMex.Orion.Core.Strings.Resources.MACROPARSERCODE_IBO_7 + Unit;
            }
            else if (num1 >= 1e+09)
            {
                str = Microsoft.VisualBasic.Strings.Format(Value / Math.Pow((double)num, 3), "##0.0") + ValteMex.Orion.Core.Strings.Resources.MACROPARSERCODE_IBO_6 + Unit;
            }
            else if (num1 > 9e+06)
            {
                str = Microsoft.VisualBasic.Strings.Format(Value / Math.Pow((double)num, 2), "##0") + ValteMex.Orion.Core.Strings.Resources.MACROPARSERCODE_IBO_5 + Unit;
            }
            else if (num1 >= 1e+06)
            {
                str = Microsoft.VisualBasic.Strings.Format(Value / Math.Pow((double)num, 2), "##0.00") + ValteMex.Orion.Core.Strings.Resources.MACROPARSERCODE_IBO_5 + Unit;
            }
            else if (num1 > 50000)
            {
                str = Microsoft.VisualBasic.Strings.Format(Value / (double)num, "##0") + ValteMex.Orion.Core.Strings.Resources.MACROPARSERCODE_IBO_4 + Unit;
            }
            else if (num1 > 9600)
            {
                str = Microsoft.VisualBasic.Strings.Format(Value / (double)num, "##0.0") + ValteMex.Orion.Core.Strings.Resources.MACROPARSERCODE_IBO_4 + Unit;
            }
            else
            {
                // At 9,600 or below the value is printed unscaled and joined to Unit with a plain
                // space instead of a resource suffix.
                str = Microsoft.VisualBasic.Strings.Format(Value, "##0") + " " + Unit;
            }
            return str;
        }

        /// <summary>
        /// Parses StatusValue as an integer and asks the status helper for its localized text.
        /// Null, empty or non-numeric input is looked up as status 0.
        /// </summary>
        internal static string GetStatusDescription(string StatusValue)
        {
            int num;
            if (!int.TryParse(StatusValue, out num))
            {
                num = 0;
            }

            return ValteMex.Orion.Core.Common.OrionObjectStatusHelper.GetLocalizedStatusText(num);
        }
    }
}
