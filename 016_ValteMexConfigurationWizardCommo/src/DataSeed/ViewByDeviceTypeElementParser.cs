/*
 * Builds a ViewsByDeviceType record from an XML element, turning its View attribute into a numeric
 * view id through two lookup tables supplied at construction.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
namespace ValteMex.ConfigurationWizard.Common.DataSeed
{

internal class ViewByDeviceTypeElementParser
{
private readonly IDictionary<string, int> viewKeyDictionary;

private readonly IDictionary<string, int> viewTitleDictionary;

public ViewByDeviceTypeElementParser(IDictionary<string, int> viewKeyDictionary, IDictionary<string, int> viewTitleDictionary)
{
	if (viewKeyDictionary == null)
	{
		throw new ArgumentNullException("viewKeyDictionary");
	}
	if (viewTitleDictionary == null)
	{
		throw new ArgumentNullException("viewTitleDictionary");
	}
	this.viewKeyDictionary = viewKeyDictionary;
	this.viewTitleDictionary = viewTitleDictionary;
}

public ViewsByDeviceType Parse(XElement element)
{
	if (element == null)
	{
		throw new ArgumentNullException("element");
	}
	return new ViewsByDeviceType
	{
		DeviceType = (string)element.Attribute("DeviceType"),
		ObjectType = (string)element.Attribute("ObjectType"),
		ViewId = GetViewId((string)element.Attribute("View"))
	};
}

/// <summary>
/// The name is tried as a key first and then as a title, so a name found in both resolves to the
/// key's id. A null, empty or unmatched name gives 0, so View="Home" missing from both maps yields
/// ViewId 0.
/// </summary>
private int GetViewId(string viewTitle)
{
	if (string.IsNullOrEmpty(viewTitle))
	{
		return 0;
	}
	if (viewKeyDictionary.ContainsKey(viewTitle))
	{
		return viewKeyDictionary[viewTitle];
	}
	if (!viewTitleDictionary.ContainsKey(viewTitle))
	{
		return 0;
	}
	return viewTitleDictionary[viewTitle];
}
}
}
