/*
 * Builds the licensing data for the module. A static constructor copies build metadata from
 * BuildInfo once. CreateModuleLicense combines that data with FeatureManager to return a license
 * keyed by the licensed feature name. When the installed package type is not MainPackage, it
 * returns a NullModuleLicense keyed "Other" instead.
 */
using ValteMex.Orion.Core.Common;
using System;
using System.Collections.Generic;

namespace ValteMex.VIM.Common
{
    public static class LicenseInfo
    {
        private const int RequiredLicenseVersion = 6;

        private const string ElementCountFeaturePattern = "Core.FeatureManager.MaxElementCount.";

        public static readonly Version ProductVersion;
        public static readonly string VersionDisplayString;
        public static readonly string ApplicationName;
        public static readonly DateTime BuildTime;
        public static readonly int LicenseVersion;
        public static readonly string LicenseProductName;
        public static readonly string ProductVersionSpecification;
        
        static LicenseInfo()
        {
            ApplicationName = BuildInfo.ApplicationName;
            ProductVersion = BuildInfo.Version;
            // Version.ToString(4) throws when the version has fewer than four components, which
            // would make the whole type fail to initialize.
            VersionDisplayString = ProductVersion.ToString(4);
            BuildTime = BuildInfo.BuildTime;
            LicenseVersion = RequiredLicenseVersion;

            LicenseProductName = "VM";
            ProductVersionSpecification = string.Empty;
        }

        public static KeyValuePair<string, IModuleLicense> CreateModuleLicense()
        {
            PackageType productGroup = RegistrySettings.OrionPackageType();
            if (productGroup != PackageType.MainPackage)
                return new KeyValuePair<string, IModuleLicense>("Other", new NullModuleLicense());

            // check if PoweredOnVM or HostSockets feature is licensed
            FeatureManager fm = new FeatureManager();
            // Any count above zero selects "PoweredOnVM"; zero or less falls back to
            // "HostSockets". Example: a count of 0 gives the key "HostSockets" and the feature
            // name "Core.FeatureManager.MaxElementCount.HostSockets".
            int elementCount = fm.GetMaxElementCount("PoweredOnVM");
            string product;
            if (elementCount > 0)
            {
                product = "PoweredOnVM";
            }
            else 
            {
                product = "HostSockets";
            }

            return new KeyValuePair<string, IModuleLicense>(product, fm.GetModuleLicense(LicenseProductName, ProductVersion,
                ProductVersionSpecification, LicenseVersion, BuildTime, ElementCountFeaturePattern + product));
        }
    }
}
