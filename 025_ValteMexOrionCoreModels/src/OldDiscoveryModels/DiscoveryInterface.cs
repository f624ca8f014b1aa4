/*
 * Holds one network interface found during discovery so it can be shown and picked. The main
 * constructor stores the raw values and builds InterfaceCaption once, through GetInterfaceCaption,
 * from the description, name and alias. The copy constructor carries over every property,
 * including that caption and IsSelected, so the caption is never rebuilt. Most setters are
 * private, so after construction only InterfaceTypeDescription and IsSelected can change from
 * outside.
 */
using System;
using System.Text.RegularExpressions;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.OldDiscoveryModels
{
    [Serializable]
    public class DiscoveryInterface
    {
		[DataMember]
        public Int32 InterfaceID { get; private set; }

		[DataMember]
        public Int32 InterfaceType { get; private set; }

		[DataMember]
        public string InterfaceTypeDescription { get; set; }

		[DataMember]
        public string InterfaceDescription { get; private set; }

		[DataMember]
        public string InterfaceCaption { get; private set; }

		[DataMember]
        public string OperatingStatus { get; private set; }

		[DataMember]
        public DiscoveryInterfaceStatus InterfaceStatus { get; private set; }

		[DataMember]
        public string IfxName { get; private set; }

		[DataMember]
        public string PhysicalAddress { get; private set; }

		[DataMember]
        public Boolean IsSelected { get; set; }

        /// <summary>
        /// Kept private, so code outside the class has to build instances through one of the public
        /// constructors.
        /// </summary>
        private DiscoveryInterface() { }

		/// <summary>
		/// The alias is not stored in any property; it only feeds the caption, and the
		/// interfaceStatus string becomes OperatingStatus.
		/// </summary>
		public DiscoveryInterface(Int32 interfaceID, Int32 interfaceType,
			string interfaceDescription, string interfaceStatus,
			DiscoveryInterfaceStatus discoveryInterfaceStatus,
			string ifxName, string physicalAddress, string ifAlias)
		{
			InterfaceID = interfaceID;
			InterfaceType = interfaceType;
			InterfaceDescription = interfaceDescription;
			OperatingStatus = interfaceStatus;
			InterfaceStatus = discoveryInterfaceStatus;
			IfxName = ifxName;
			PhysicalAddress = physicalAddress;

			InterfaceCaption = GetInterfaceCaption(interfaceDescription, ifxName, ifAlias);
		}

        /// <summary>
        /// Passing null throws NullReferenceException on the first property read.
        /// </summary>
        public DiscoveryInterface(DiscoveryInterface intf)
        {
            InterfaceID = intf.InterfaceID;
            InterfaceType = intf.InterfaceType;
	        InterfaceTypeDescription = intf.InterfaceTypeDescription;
            InterfaceDescription = intf.InterfaceDescription;
	        InterfaceCaption = intf.InterfaceCaption;
	        OperatingStatus = intf.OperatingStatus;
            InterfaceStatus = intf.InterfaceStatus;
            IfxName = intf.IfxName;
            PhysicalAddress = intf.PhysicalAddress;
            IsSelected = intf.IsSelected;
        }
		/// <summary>
		/// Builds a display caption; it is static, so it can be used without an instance.
		/// </summary>
		public static string GetInterfaceCaption(string ifDescription, string ifName, string ifAlias)
		{
			// Build the node's DisplayName.  DisplayName is equal to ifDescription in most cases; use ifName and ifAlias when iIndex is a number 
			string displayName = "?";
			bool bShortBlueIfInterface = false;
			// The pattern matches names made only of digit groups joined by slashes, with at least
			// one slash, such as 1/1 or 2/0/3; Gi0/1 does not match.
			if (!string.IsNullOrEmpty(ifName))
			{

				// Add logic to display the interface name and alias when iIndex is a number, or when the interface name and DisplayName are confusing
				// DisplayName is nothing more than the ifDescription field
				if (Regex.Match(ifName, "^(\\d+/)+\\d+$", RegexOptions.Compiled).Success)
					bShortBlueIfInterface = true;
			}

			// For a slash-numbered name, the name and the alias (or the description when there is
			// no alias) are handed to a resource format string.
			if (bShortBlueIfInterface)
				displayName = string.Format(Core.Strings.Resources.LIBCODE_DP0_1, ifName, string.IsNullOrEmpty(ifAlias) ? ifDescription : ifAlias); // 1/1<>FastEthernet0/1
			else
			{
				displayName = ifDescription;

				// An alias takes priority over the name; a null description with alias X yields "
				// · X", because concatenating null adds nothing.
				if (!string.IsNullOrEmpty(ifAlias))
					displayName += " · " + ifAlias;
				else if (!string.IsNullOrEmpty(ifName))
				{
					if (!string.IsNullOrEmpty(displayName))
					{
						// Matching compares the description with spaces removed against the name
						// with hyphens removed, ignoring case: "Fast Ethernet" and "Fast-Ethernet"
						// both become FASTETHERNET, so no suffix is added; "eth0" and "Gi0/1" give
						// "eth0 - Gi0/1".
						if (displayName != ifName && displayName.Replace(" ", "").Trim().ToUpper() != ifName.Replace("-", "").Trim().ToUpper())
							displayName = displayName + " - " + ifName;
					}
					else
						displayName = ifName;
				}
			}

			// With no alias, no name and no description, this returns the description argument as
			// given, which may be null.
			return displayName;
		}
    }
}
