/*
 * Maps one Property element's Name and Value attributes onto a ResourceProperty, leaving a field
 * null when its attribute is missing.
 */
using System;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
namespace ValteMex.ConfigurationWizard.Common.DataSeed
{

internal static class ResourcePropertyElementParser
{
public static ResourceProperty Parse(XElement element)
{
	if (element == null)
	{
		throw new ArgumentNullException("element");
	}
	return new ResourceProperty
	{
		PropertyName = (string)element.Attribute("Name"),
		PropertyValue = (string)element.Attribute("Value")
	};
}
}
}
