/*
 * Expects the test environment to have no license: both enablement checks report false, and
 * checking a module license built with these parameters throws ModuleLicenseException.
 */
using ValteMex.Orion.Core.Common;
using Xunit;

namespace ValteMex.VIM.Common.Tests
{
    public class LicensingTests
    {
        [Fact]
        public void WithoutLicenseVimIsDisabled()
        {
            Assert.False(VimLicenseManager.GetIsVimEnabled());
            Assert.False(VimLicenseManager.IsVimFeatureEnabled);
            Assert.Throws<ModuleLicenseException>(() => new FeatureManager().GetModuleLicense("VM", LicenseInfo.ProductVersion, string.Empty, 6, LicenseInfo.BuildTime, "Core.FeatureManager.MaxElementCount.HostSockets").CheckLicense());
        }
    }
}
