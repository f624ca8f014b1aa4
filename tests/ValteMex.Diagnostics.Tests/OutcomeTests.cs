/*
 * Checks that an Outcome over a new DiagnosticsCollector finds no valid licence, with
 * LicenseRequired joining the not-found and not-valid messages by a space.
 */
using ValteMex.Diagnostics.Strings;
using ValteMex.Diagnostics.ViewModel;
using Xunit;

namespace ValteMex.Diagnostics.Tests
{
    public class OutcomeTests
    {
        [Fact]
        public void UploadToSupportNeedsALicenceThatTheLicensingFrameworkDoesNotHave()
        {
            var outcome = new Outcome(new DiagnosticsCollector());

            Assert.False(outcome.IsValidSwId);
            Assert.Equal(Resources.Diagnostics_Upload_License_Not_Found + " " + Resources.Diagnostics_Upload_License_Not_Valid, outcome.LicenseRequired);
        }
    }
}
