/*
 * Copies a setting element's SettingName and SettingValue attributes into a WebSetting, leaving
 * null for any attribute that is absent.
 */
using System;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
namespace ValteMex.ConfigurationWizard.Common.DataSeed
{

internal static class WebSettingElementParser
{
public static WebSetting Parse(XElement element)
{
	if (element == null)
	{
		throw new ArgumentNullException("element");
	}
	return new WebSetting
	{
		SettingName = (string)element.Attribute("SettingName"),
		SettingValue = (string)element.Attribute("SettingValue")
	};
}
}
}
