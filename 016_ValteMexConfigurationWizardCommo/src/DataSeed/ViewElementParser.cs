/*
 * Parses a View XML element into a View object, then passes each Resource child of an optional
 * Resources element to ResourceElementParser, which in turn parses each resource's properties, so
 * one call builds the whole view, resource and property tree.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
namespace ValteMex.ConfigurationWizard.Common.DataSeed
{

internal static class ViewElementParser
{
public static View Parse(XElement element)
{
	if (element == null)
	{
		throw new ArgumentNullException("element");
	}
	View view = new View();
	view.ViewTitle = (string)element.Attribute("Title");
	view.ViewType = (string)element.Attribute("Type");
	view.ViewKey = (string)element.Attribute("Key");
	int? num = (int?)element.Attribute("Columns");
	// Columns is narrowed from int to short and kept null when missing, while the three width
	// attributes stay nullable ints.
	view.Columns = ((!num.HasValue) ? ((short?)null) : new short?((short)num.GetValueOrDefault()));
	view.Column1Width = (int?)element.Attribute("ColumnWidth1");
	view.Column2Width = (int?)element.Attribute("ColumnWidth2");
	view.Column3Width = (int?)element.Attribute("ColumnWidth3");
	// A missing System or Customizable attribute reads as false and stores "N"; a present value
	// must be a valid XML boolean or the cast throws FormatException.
	view.System = (((bool?)element.Attribute("System")).GetValueOrDefault() ? "Y" : "N");
	view.Customizable = (((bool?)element.Attribute("Customizable")).GetValueOrDefault() ? "Y" : "N");
	view.ViewGroup = (int?)element.Attribute("ViewGroup");
	view.ViewGroupName = (string)element.Attribute("ViewGroupName");
	view.ViewGroupPosition = (int?)element.Attribute("ViewGroupPosition");
	view.ViewIcon = (string)element.Attribute("ViewIcon");
	// These become non-nullable values: a missing DefaultHomePage is false and a missing priority
	// is 0.
	view.DefaultHomePage = ((bool?)element.Attribute("DefaultHomePage")).GetValueOrDefault(false);
	view.DefaultHomePagePriority = ((int?)element.Attribute("DefaultHomePagePriority")).GetValueOrDefault(0);
	XElement xElement = element.Element("Resources");
	if (xElement != null)
	{
		IEnumerator<XElement> enumerator = xElement.Elements("Resource").GetEnumerator();
		try
		{
			while (enumerator.MoveNext())
			{
				XElement current = enumerator.Current;
				Resource item = ResourceElementParser.Parse(current);
				view.Resources.Add(item);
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
	return view;
}
}
}
