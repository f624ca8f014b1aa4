/*
 * Builds a LimitationType from one XML element by copying attributes, leaving absent strings null.
 * System and Advanced become "Y"/"N" flags, while IsSwisLimitation stays a bool, and an absent
 * boolean counts as false.
 */
using System;
using System.Xml.Linq;

namespace ValteMex.ConfigurationWizard.Common.DataSeed
{
  internal static class LimitationTypeElementParser
  {
    public static LimitationType Parse(XElement element)
    {
      if (element == null)
      {
        throw new ArgumentNullException("element");
      }

      // A boolean attribute with text other than true, false, 1 or 0 makes its cast throw
      // FormatException.
      var limitationType = new LimitationType
          {
              LimitationTypeName = (string)element.Attribute("Name"),
              LimitationTypeTable = (string)element.Attribute("Table"),
              LimitationTypeField = (string)element.Attribute("Field"),
              Method = (string)element.Attribute("Method"),
              Description = (string)element.Attribute("Description"),
              System = ((bool?)element.Attribute("System") ?? false) ? "Y" : "N",
              Advanced = ((bool?) element.Attribute("Advanced") ?? false) ? "Y" : "N",
              IsSwisLimitation = ((bool?)element.Attribute("IsSwisLimitation") ?? false)
          };

      return limitationType;
    }
  }
}
