/*
 * Turns a Resource XML element into a Resource object. It reads the scalar attributes first, then
 * hands each Property child under an optional Properties element to ResourcePropertyElementParser,
 * adding the results in document order.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
namespace ValteMex.ConfigurationWizard.Common.DataSeed
{

internal static class ResourceElementParser
{
public static Resource Parse(XElement element)
{
	if (element == null)
	{
		throw new ArgumentNullException("element");
	}
	Resource resource = new Resource();
	resource.ResourceName = (string)element.Attribute("Name");
	// Column and Position are read as int and narrowed to short; a missing attribute stays null
	// rather than becoming zero.
	int? num = (int?)element.Attribute("Column");
	resource.ViewColumn = ((!num.HasValue) ? ((short?)null) : new short?((short)num.GetValueOrDefault()));
	num = (int?)element.Attribute("Position");
	resource.Position = ((!num.HasValue) ? ((short?)null) : new short?((short)num.GetValueOrDefault()));
	resource.ResourceFile = (string)element.Attribute("File");
	resource.ResourceTitle = (string)element.Attribute("Title");
	resource.ResourceSubTitle = (string)element.Attribute("SubTitle");
	XElement xElement = element.Element("Properties");
	// Without a Properties element, the resource keeps the Properties collection it was
	// constructed with, and only children named Property are read.
	if (xElement != null)
	{
		IEnumerator<XElement> enumerator = xElement.Elements("Property").GetEnumerator();
		try
		{
			while (enumerator.MoveNext())
			{
				XElement current = enumerator.Current;
				ResourceProperty item = ResourcePropertyElementParser.Parse(current);
				resource.Properties.Add(item);
			}
		}
		finally
		{
			if (enumerator != null)
			{
				enumerator.Dispose();
			}
		}
	}
	return resource;
}
}
}
