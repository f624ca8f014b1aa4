// Stand-in for the licensing framework's licence helper.
using System;

namespace ValteMex.Licensing.Framework
{
    public static class LicenseHelper
    {
        // The licence version is the major part of the product version, e.g. "2.4.1" gives 2.
        public static int GetLicenseVersionFromProductVersion(string productVersion)
        {
            return Version.Parse(productVersion).Major;
        }
    }
}
