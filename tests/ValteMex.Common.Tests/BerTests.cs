/*
 * Tests of the SNMP BER encoder and decoder: length forms, integers, gauges, object identifiers,
 * application types, truncation, a full GetRequest packet and localized keys. Encode builds a TLV
 * from text and a type and returns its hex. Decode parses hex and checks that the whole buffer was
 * consumed.
 */
using System;
using ValteMex.Net.SNMP;
using Xunit;

namespace ValteMex.Common.Tests
{
    public class BerTests
    {
        private static string Encode(string value, SNMPValueType type)
        {
            TLV tlv = new TLV(value, type);
            tlv.EncodeTLV();
            return SNMPUtility.ByteBufferToHexString(tlv.GetEncodedData());
        }

        private static TLV Decode(string hex)
        {
            ByteBuffer buffer = SNMPUtility.HexStringToByteBuffer(hex);
            TLV tlv = new TLV();
            // SetContentsFromBuffer returns the number of bytes consumed, so equality with
            // DataSize means nothing is left after the value.
            Assert.Equal(buffer.DataSize, tlv.SetContentsFromBuffer(ref buffer));
            return tlv;
        }

        [Theory]
        [InlineData(5, "05")]
        [InlineData(127, "7F")]
        [InlineData(128, "8180")]
        [InlineData(256, "820100")]
        [InlineData(70000, "83011170")]
        public void LengthsUseTheShortFormBelow128AndTheLongFormAbove(int length, string hex)
        {
            // The short form is one byte up to 127. Above that, a first byte of 0x80 plus the
            // count of length bytes comes first; 256 is 0x0100, so it encodes as 82 01 00.
            byte[] encoded = SNMPUtility.EncodeLen(length);
            int pos = 0, lenBytes = 0;

            Assert.Equal(hex, BitConverter.ToString(encoded).Replace("-", ""));
            Assert.Equal(length, SNMPUtility.DecodeLen(encoded, ref pos, ref lenBytes));
            // DecodeLen advances pos past every length byte it read.
            Assert.Equal(encoded.Length, pos);
        }

        [Theory]
        [InlineData("0", "020100")]
        [InlineData("127", "02017F")]
        [InlineData("128", "02020080")]
        [InlineData("-1", "0201FF")]
        [InlineData("-129", "0202FF7F")]
        [InlineData("65536", "0203010000")]
        public void IntegersAreMinimalTwosComplement(string value, string hex)
        {
            // Two's complement in the fewest bytes that keep the sign: 128 needs a leading 00 (02
            // 02 00 80), and -129 is FF 7F.
            Assert.Equal(hex, Encode(value, SNMPValueType.Integer));
            Assert.Equal(decimal.Parse(value), Decode(hex).NumberValue);
        }

        [Theory]
        [InlineData("0", "420100")]
        [InlineData("4294967295", "420500FFFFFFFF")]
        public void GaugesAreMinimalUnsignedIntegers(string value, string hex)
        {
            // Unsigned values still get a leading 00 when the top bit is set, so 4294967295 takes
            // five content bytes.
            Assert.Equal(hex, Encode(value, SNMPValueType.OID_TYPE_GAUGE32));
            Assert.Equal(decimal.Parse(value), Decode(hex).NumberValue);
        }

        [Fact]
        public void OidsPackTheFirstTwoArcsAndUseBase128()
        {
            string hex = Encode("1.3.6.1.4.1.2021.268435455", SNMPValueType.ObjectIdentifier);

            // The first two arcs pack as 40*1+3 = 0x2B. Later arcs use base 128, with the high bit
            // marking continuation: 2021 = 15*128+101 gives 8F 65, and 268435455 gives FF FF FF
            // 7F.
            Assert.Equal("060B2B060104018F65FFFFFF7F", hex);
            Assert.Equal("1.3.6.1.4.1.2021.268435455", Decode(hex).StringValue);
        }

        [Fact]
        public void ApplicationTypesDecodeAsUnsignedNumbers()
        {
            // Application tags decode as unsigned despite the leading 00, and the rule holds up to
            // nine content bytes for the largest 64-bit value.
            Assert.Equal(4294967295m, Decode("410500FFFFFFFF").NumberValue);
            Assert.Equal(18446744073709551615m, Decode("4608FFFFFFFFFFFFFFFF").NumberValue);
            Assert.Equal(SNMPValueType.OID_TYPE_TIMETICKS, Decode("430100").Type);
        }

        [Fact]
        public void IpAddressesAndStringsDecodeToText()
        {
            Assert.Equal("10.1.0.31", Decode("40040A01001F").StringValue);
            Assert.Equal("sw", Decode("04027377").StringValue);
            // HexValue gives the raw content bytes as hex, where StringValue gives text.
            Assert.Equal("0102", Decode("04020102").HexValue);
        }

        [Fact]
        public void ATruncatedValueIsRejected()
        {
            ByteBuffer buffer = SNMPUtility.HexStringToByteBuffer("040A7377");

            // The length byte 0A claims ten content bytes but only two follow, so decoding
            // consumes nothing and returns 0.
            Assert.Equal(0, new TLV().SetContentsFromBuffer(ref buffer));
        }

        [Fact]
        public void AGetRequestEncodesToTheV2cMessageLayoutAndItsIdIsReadBack()
        {
            Request request = new Request();
            request.IP = System.Net.IPAddress.Loopback;
            request.Version = 1;
            request.Community = "public";
            request.RequestID = 0x1234;
            request.PDU.Type = SNMPPDUType.Get;
            request.PDU.AddRequestOIDToVarBindChain("1.3.6.1.2.1.1.5.0");

            ByteBuffer packet = request.Encode();

            // A sequence of version, community and a GetRequest PDU (tag A0). The PDU holds
            // request ID 0x1234, error status 0, error index 0 and one varbind with a NULL value.
            Assert.Equal("302702010104067075626C6963A01A02021234020100020100300E300C06082B060102010105000500",
                SNMPUtility.ByteBufferToHexString(packet));
            // The request ID is read back straight from the encoded bytes.
            Assert.Equal(0x1234u, SNMPUtility.GetRequestIDFromRawPacket(packet));
        }

        [Theory]
        [InlineData(SNMPAuth.MD5, "526F5EED9FCCE26F8964C2930787D82B")]
        [InlineData(SNMPAuth.SHA1, "6695FEBC9288E36282235FC7151F128497B38F3F")]
        public void PasswordsLocalizeToTheRfc3414Keys(SNMPAuth auth, string key)
        {
            // The key comes back as uppercase hex: 16 bytes for MD5 and 20 for SHA1.
            Assert.Equal(key, SNMPUtility.PasswordToLocalizedKey("maplesyrup", auth, "000000000000000000000002", false));
        }

        [Fact]
        public void Aes256KeysAreExtendedWithTheHashOfTheKey()
        {
            string key = SNMPUtility.PasswordToLocalizedKey("maplesyrup", SNMPAuth.SHA1, SNMPPriv.AES256, "000000000000000000000002");

            // 64 hex characters are 32 bytes, and the first 20 are the SHA1 localized key from the
            // test above, so AES256 extends that key rather than replacing it.
            Assert.Equal(64, key.Length);
            Assert.StartsWith("6695FEBC9288E36282235FC7151F128497B38F3F", key);
        }
    }
}
