/*
 * Builds a MenuItem from one XML element's attributes, turning the optional System and NewWindow
 * booleans into "Y" or "N" flags.
 */
using System;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
namespace ValteMex.ConfigurationWizard.Common.DataSeed
{

internal static class MenuItemElementParser
{
public static MenuItem Parse(XElement element)
{
	checked
	{
		if (element == null)
		{
			throw new ArgumentNullException("element");
		}
		MenuItem result = new MenuItem
		{
			Link = (string)element.Attribute("Link"),
			Title = (string)element.Attribute("Title")
		};
		// A missing System attribute yields null, which GetValueOrDefault reads as false, giving
		// "N"; a value that isn't a valid XML boolean makes the cast throw FormatException.
		bool? num = (bool?)element.Attribute("System");
		result.System = (num.GetValueOrDefault() ? "Y" : "N");
		num = (bool?)element.Attribute("NewWindow");
		result.NewWindow = (num.GetValueOrDefault() ? "Y" : "N");
		result.Description = (string)element.Attribute("Description");
		return result;
	}
}
}
}
