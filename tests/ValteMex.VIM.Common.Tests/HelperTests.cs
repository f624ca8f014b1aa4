/*
 * Round-trips text through the compression helper and a credential through the encryption helper.
 * Also pins the output of the formatting helpers for a few sample values.
 */
using ValteMex.VIM.Common.Helpers;
using ValteMex.VIM.Common.Models;
using Xunit;

namespace ValteMex.VIM.Common.Tests
{
    public class HelperTests
    {
        [Fact]
        public void CompressedTextComesBack()
        {
            // 5000 repeated characters compress well. The trailing non-ASCII letters check that
            // the round trip keeps characters beyond ASCII.
            string text = new string('x', 5000) + " Virtualization ěšč";

            byte[] compressed = CompressorHelper.CompressString(text);

            Assert.True(compressed.Length < text.Length);
            Assert.Equal(text, CompressorHelper.DecompressString(compressed));
        }

        [Fact]
        public void EncryptedMessageNeedsItsVector()
        {
            byte[] vector = VManEncryptionHelper.GenerateIV();
            var credential = new Credential { Description = "vcenter", Username = "administrator", Password = "Vmware1!" };

            string message = VManEncryptionHelper.EncryptMessage(credential, vector);

            Assert.DoesNotContain("Vmware1!", message);
            Assert.Equal("Vmware1!", VManEncryptionHelper.DecryptMessage<Credential>(message, vector).Password);
            // Decryption with the generated vector restores the password. Without the vector, any
            // exception is accepted as the expected failure.
            Assert.ThrowsAny<System.Exception>(() => VManEncryptionHelper.DecryptMessage<Credential>(message));
        }

        [Fact]
        public void ValuesAreFormattedWithAdaptiveRounding()
        {
            // Input is in megabytes: 2048 becomes 2 GB, while 512 stays below a gigabyte and is
            // shown in MB.
            Assert.Equal("2 GB", FormatHelper.FormatMemoryValue(2048));
            Assert.Equal("512 MB", FormatHelper.FormatMemoryValue(512));
            // Positive values get a plus sign. 0.0041 keeps a single significant digit, while
            // -12.34 is rounded to one decimal.
            Assert.Equal("+0.004%", FormatHelper.AdaptiveRoundFormat(0.0041));
            Assert.Equal("-12.3%", FormatHelper.AdaptiveRoundFormat(-12.34));
            Assert.Equal("INCREASE", FormatHelper.DetermineTrendType(1, 2));
        }
    }
}
