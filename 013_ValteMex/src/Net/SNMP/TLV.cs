/*
 * Holds one SNMP value as an ASN.1 BER type/length/value triple and converts it both ways between
 * readable text or numbers and encoded bytes. To send, callers set a value and type, then call
 * EncodeTLV, which runs EncodeData, then EncodeLen, then CalcTLVLen; the bytes are then read with
 * GetEncodedData, AppendEncodedData or PrefixEncodedData. To receive, SetContentsFromBuffer
 * consumes one triple from a shared buffer and calls DecodeData to fill the string, hex and number
 * views. Each property setter and SetValueAndType overload clears the encoded flag, and
 * GetEncodedData refuses to run while it is clear. All instances share one static octet-string
 * encoding, chosen on first construction.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Globalization;
using Microsoft.Win32;
using ValteMex.Logging;
using System.IO;
using System.Xml;

namespace ValteMex.Net.SNMP
{
    internal class TLV
    {
        private static readonly Log log = new Log();
        private const string ENCODING_MONIKER = "sw.snmp.encoding";
        /// <summary>
        /// EncodeData uses stringValue first and, for the octet-string types, falls back to
        /// hexValue only when stringValue is empty.
        /// </summary>
        private string stringValue = "";
        private string hexValue = "";
        /// <summary>
        /// ASN encoded length
        /// </summary>
        private int encodedOutputLen;
        /// <summary>
        /// True while lenBuffer and dataBuffer hold bytes produced from, or read into, the current
        /// value.
        /// </summary>
        private bool encoded;
        private ByteBuffer lenBuffer;
        private ByteBuffer dataBuffer;
        private SNMPValueType type;
        /// <summary>
        /// Length of the value part, as read from the length octets by SetContentsFromBuffer.
        /// </summary>
        private int lengthValue;
        private decimal numberValue;
        // Used to indicate that a TLV was created with a number type
        private bool isNumberValue;
        /// <summary>
        /// Shared by every instance and set once by InitEncoding. It decodes BITSTRING, STRING and
        /// OPAQUE data but encodes only STRING text.
        /// </summary>
        internal static Encoding _octetStringEncoding;

        public decimal NumberValue
        {
            get { return this.numberValue; }
            set
            {
                // Makes the number the value source for EncodeData and marks the stored bytes as
                // out of date.
                isNumberValue = true;
                encoded = false;
                this.numberValue = value;
            }
        }
        public bool Encoded
        {
            get { return this.encoded; }
        }
        public int TLVOutputLen
        {
            get { return this.encodedOutputLen; }
        }
        public SNMPValueType Type
        {
            get { return this.type; }
            set
            {
                this.type = value;
                this.encoded = false;
            }
        }
        /// <summary>
        /// LenBuffer and DataBuffer create their buffers on first access, so reads through these
        /// properties never return null. Code that reads the fields directly relies on an earlier
        /// access having created them.
        /// </summary>
        public ByteBuffer LenBuffer
        {
            get
            {
                if (this.lenBuffer == null)
                    this.lenBuffer = new ByteBuffer();
                return this.lenBuffer;
            }
        }
        public string StringValue
        {
            get
            {
                // A number-sourced value is formatted once and stored in stringValue; for example,
                // NumberValue 42 reads back as "42". NULL-typed values stay empty.
                if (this.isNumberValue
                    && this.stringValue.Length == 0
                    && Type != SNMPValueType.OID_TYPE_NULL)
                {
                    stringValue = numberValue.ToString() ;
                }
                return this.stringValue;
            }
            set
            {
                this.stringValue = value;
                // Assigning text makes it the value source again, so EncodeData parses or encodes
                // the string.
                this.isNumberValue = false;
                this.encoded = false;
            }
        }
        public ByteBuffer DataBuffer
        {
            get
            {
                if (this.dataBuffer == null)
                    this.dataBuffer = new ByteBuffer();
                return this.dataBuffer;
            }
        }
        public string HexValue
        {
            get { return this.hexValue; }
            set
            {
                this.hexValue = value;
                this.encoded = false;
            }
        }
        public TLV()
        {
            this.type = SNMPValueType.OID_TYPE_NULL;
            this.InitEncoding();
        }
        /// <summary>
        /// Copies every value field and the encoded flag. Buffer contents are passed to
        /// CopyIntoBuffer on this instance's own lazily created buffers, and buffers that are null
        /// in the source stay null here.
        /// </summary>
        public TLV(TLV tlv)
        {
            this.encoded = tlv.encoded;
            this.encodedOutputLen = tlv.encodedOutputLen;
            this.type = tlv.type;
            this.stringValue = tlv.stringValue;
            this.hexValue = tlv.hexValue;
            this.numberValue = tlv.numberValue;
            this.isNumberValue = tlv.isNumberValue;
            this.lengthValue = tlv.lengthValue;
            if (tlv.lenBuffer != null)
                this.LenBuffer.CopyIntoBuffer(tlv.lenBuffer);
            if (tlv.dataBuffer != null)
                this.DataBuffer.CopyIntoBuffer(tlv.dataBuffer);
            this.InitEncoding();
        }
        /// <summary>
        /// isNumberValue stays false, so the given text is the value source.
        /// </summary>
        public TLV(string value, SNMPValueType type)
        {
            this.encoded = false;
            this.stringValue = value;
            this.type = type;
            this.InitEncoding();
        }
        /// <summary>
        /// Find configured optional encoding, set static instance
        /// </summary>
        private void InitEncoding()
        {
            // After the first setup, whether it succeeded or fell back to the default, the static
            // field is non-null and later constructors return here at once.
            if (TLV._octetStringEncoding != null)
                // Already Initialized
                return;
            string enc = null;
            try
            {
                // Load from attributes in ApplicationData\ValteMex\sw.snmp.encoding.config
                string commonValteMexAppData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                string swGlobalSettingsPath = Path.Combine(commonValteMexAppData, @"ValteMex\sw.snmp.encoding.config");

                if (File.Exists(swGlobalSettingsPath))
                {
                    XmlDocument doc = new XmlDocument();
                    // With XmlResolver set to null, the document does not resolve external DTDs or
                    // entities while the file is loaded.
                    doc.XmlResolver = null;
                    doc.Load(swGlobalSettingsPath);

                    //<sw.snmp.encoding>
                    //  <encoder>
                    //    <!-- https://www.unicode.org/charts/collation/ -->
                    //    windows-1252
                    //  </encoder>
                    //</sw.snmp.encoding>

                    XmlNode encoding = doc.DocumentElement.SelectSingleNode("encoder");
                    // A missing file, or a missing encoder child of the root element, throws
                    // nothing and leaves the field null for the finally block.
                    if (encoding != null)
                    {
                        // enc is assigned before GetEncoding so the catch block can tell a load or
                        // parse failure (enc still empty) from an unknown encoding name.
                        enc = encoding.InnerText.Trim();
                        TLV._octetStringEncoding = Encoding.GetEncoding(enc);
                    }
                }
            }
            catch (Exception ex)
            {
                if(string.IsNullOrEmpty(enc))
                    log.Error(@"Failed to load setting file 'sw.snmp.encoding.config' within ValteMex appdata. Defaulting to: " + Encoding.Default.WebName, ex);
                else
                    log.Error("Failed to load encoder '" + enc + "' for use with SNMP. Defaulting to: " + Encoding.Default.WebName, ex);
            }
            finally
            {
                // Whatever happened above, an unset encoding falls back to Encoding.Default, so
                // the field is non-null once InitEncoding returns.
                if (TLV._octetStringEncoding == null)
                {
                    TLV._octetStringEncoding = Encoding.Default;
                    log.Debug("Defaulting to snmp encoding / decoding with: " + Encoding.Default.WebName);
                }
            }
        }

        /// <summary>
        /// Encode the ASN length of a TLV
        /// </summary>
        /// <param name="lenToEncode"></param>
        /// <param name="definite"></param>
        private void EncodeLen(int lenToEncode, bool definite)
        {
            this.LenBuffer.KillBuffer();

            byte[] b = SNMPUtility.EncodeLen(lenToEncode, definite);
            // The length buffer is replaced by a new ByteBuffer over the bytes from
            // SNMPUtility.EncodeLen, and definite is passed through unchanged.
            lenBuffer = new ByteBuffer(b);
        }

        /// <summary>
        /// Decode the data, based on its DataType that it was encoded as
        /// </summary>
        public void DecodeData()
        {
            // reset the strings each time in case the decode doesn't change them.
            this.stringValue = "";
            this.hexValue = "";

            // Returning here means a TLV without a data buffer decodes to empty strings, while
            // numberValue keeps its old value.
            if (this.dataBuffer == null)
                return;

            // Each arc after the first byte is base-128, with the high bit marking continuation.
            // For example, bytes 2B 06 01 86 48 give "1.3", ".6", ".1" and then 6<<7 | 0x48 = 840,
            // so the result is "1.3.6.1.840".
            if (this.type == SNMPValueType.OID_TYPE_OID)
            {
                long subid = 0;
                byte[] buffData = this.dataBuffer.GetBuffer();
                int buffSize = this.dataBuffer.GetDataSize();
                int x = 0;

                StringBuilder oidStr = new StringBuilder();

                for (; x < buffSize; x++)
                {
                    if (x > 0)
                    {
                        subid = 0;
                        // Each continuation byte adds its low seven bits and shifts them up. The
                        // loop stops on the first byte whose high bit is clear, and that byte ends
                        // the arc.
                        while ((x < buffSize) && ((buffData[x] & 0x80) != 0))
                        {
                            subid |= (byte)(buffData[x] & 0x7F);
                            subid <<= 7;
                            x++;
                        }

                        // An arc whose last byte is missing is dropped, and decoding stops with
                        // the arcs read so far.
                        if (x >= buffSize)
                            break;

                        subid |= (byte)(buffData[x] & 0x7F);
                        oidStr.Append("." + subid.ToString());
                    }
                    else
                    {
                        byte x0 = buffData[0];
                        // The first byte is 40*first+second. Below 40 the first arc is 0, below 80
                        // it is 1, and anything higher goes to arc 2 with the remainder as the
                        // second arc; 0x2B (43) gives "1.3".
                        if (x0 == 0x2B)
                            oidStr.Append("1.3");
                        else if (x0 < 40)
                            oidStr.Append(String.Format("0.{0}", x0));
                        else if (x0 < 80)
                            oidStr.Append(String.Format("1.{0}", x0 - 40));
                        else
                            oidStr.Append(String.Format("2.{0}", x0 - 80));
                    }
                }

                this.stringValue = oidStr.ToString();
                this.isNumberValue = false;
            }
            else if (this.type == SNMPValueType.OID_TYPE_BOOLEAN)
            {
                int dataSize = dataBuffer.DataSize;
                dataBuffer.CurrentPos = 0; // start from the beginning
                // The data is read as a big-endian two's-complement integer. The accumulator
                // starts at -1 when the first byte's top bit is set, so the sign extends: FF 7F
                // gives -1, then -129, and hexValue "ffffff7f". Up to four bytes use an int and
                // longer data a long.
                if (dataSize <= 4)
                {
                    int i = (dataBuffer[0] & 0x80 /*ASN_NEGATIVE*/) != 0 ? -1 : 0;
                    for (; dataSize-- > 0; )
                        i = (i << 8) | dataBuffer[dataBuffer.CurrentPos++];

                    this.stringValue = "";
                    this.isNumberValue = true;
                    this.numberValue = i;
                    this.hexValue = i.ToString("x2");
                }
                else
                {
                    long i = (dataBuffer[0] & 0x80 /*ASN_NEGATIVE*/) != 0 ? -1 : 0; ;
                    for (; dataSize-- > 0; )
                        i = (i << 8) | dataBuffer[dataBuffer.CurrentPos++];

                    this.stringValue = "";
                    this.isNumberValue = true;
                    this.numberValue = i;
                    this.hexValue = i.ToString("x2");
                }
            }
            else if (this.type == SNMPValueType.OID_TYPE_BITSTRING
                || this.type == SNMPValueType.OID_TYPE_STRING
                || this.type == SNMPValueType.OID_TYPE_OPAQUE)
            {

                // The text is decoded from DataSize bytes with the shared encoding and then cut at
                // the first NUL character, so "ab\0cd" reads as "ab".
                this.stringValue = _octetStringEncoding.GetString(this.dataBuffer.Buffer, 0, this.dataBuffer.DataSize);

                int index = this.stringValue.IndexOf('\0');

                if (index > -1)
                {
                    this.stringValue = this.stringValue.Remove(index);
                }

                StringBuilder sb = new StringBuilder();
                byte [] dataBuff = this.dataBuffer.Buffer;
                // hexValue is built from every byte of the backing Buffer array, with two
                // uppercase hex digits per byte.
                Array.ForEach<byte>(dataBuff,
                    delegate(byte bVal)
                    {
                        sb.Append(bVal.ToString("X2"));
                    });
                this.hexValue = sb.ToString();
                // When the text is empty, for example when the data begins with a zero byte, the
                // hex digits become the string value.
                if(this.stringValue.Length == 0 && this.hexValue.Length > 0)
                    this.stringValue = this.hexValue;
                this.numberValue = 0;
                this.isNumberValue = false;
            }
            else if (this.type == SNMPValueType.OID_TYPE_NULL)
            {
                // NULL clears every view but leaves isNumberValue as it was.
                this.stringValue = "";
                this.hexValue = "";
                this.numberValue = 0;
            }
            else if (this.type == SNMPValueType.OID_TYPE_IP)
            {
                // IPv6 Shenanigans: RFC 791 suggests that there is no trailing IANA value, But
                // there is still stuff like 00.00.AA.FF.FF.FF.0A.01.00.1F.1F.C9
                if (dataBuffer.Buffer.Length > 4 && dataBuffer.Buffer.Length < 16)
                {
                    dataBuffer.TrimData(4, true);
                }
                else if (dataBuffer.Buffer.Length > 16)
                {
                    dataBuffer.TrimData(16, true);
                }

                byte[] buff = dataBuffer.NewByteArray();

                IPAddress ipAddr = new IPAddress(buff);
                stringValue = ipAddr.ToString();
                if (ipAddr.AddressFamily == AddressFamily.InterNetwork)
                {
                    this.hexValue = String.Format("{0:x}.{1:x}.{2:x}.{3:x}", buff[0], buff[1], buff[2], buff[3]);
                }
                else if (ipAddr.AddressFamily == AddressFamily.InterNetworkV6)
                {
                    this.hexValue = SNMPUtility.ByteBufferToHexString(dataBuffer);
                }
            }
            else if (this.type == SNMPValueType.OID_TYPE_COUNTER32 ||
                        this.type == SNMPValueType.OID_TYPE_UNSIGNED32 ||
                        this.type == SNMPValueType.OID_TYPE_GAUGE32 ||
                        this.type == SNMPValueType.OID_TYPE_TIMETICKS)
            {
                byte[] buff = this.dataBuffer.Buffer;
                int i = this.dataBuffer.DataSize;
                int curIdx = 0;
                UInt32 resultVal = 0;

                // Bytes are shifted in big-endian and unsigned, so a leading zero byte added for a
                // set high bit drops out: 00 FF FF FF FF gives 4294967295.
                while (i-- > 0)
                {
                    resultVal = (UInt32)(resultVal << 8 | (byte)(buff[curIdx++]));
                }
                this.stringValue = "";
                this.isNumberValue = true;
                this.numberValue = resultVal;
            }
            else if (this.type == SNMPValueType.OID_TYPE_COUNTER64)
            {
                byte[] buff = this.dataBuffer.Buffer;
                int i = this.dataBuffer.DataSize;
                int curIdx = 0;
                UInt64 resultVal = 0;

                while (i-- > 0)
                {
                    // Counter64 uses the same big-endian unsigned accumulation into 64 bits.
                    resultVal = (UInt64)(resultVal << 8 | (byte)(buff[curIdx++]));
                }
                this.stringValue = "";
                this.isNumberValue = true;
                this.numberValue = resultVal;
            }
            else if (SNMPLog.IsLogEnabled("Debug"))
                SNMPLog.LogMessage("Debug", String.Format("TLV::DecodeData received a type it does not know how to decode: ({0})", this.type));
        }

        /// <summary>
        /// Internal method to simply convert a string into bytes (w/o any encoding like for unicode characters)
        /// Encoding.Default.GetBytes() converts ? to '63' which then gets converted back to '?' 
        /// when using Encoding.Default.GetString().
        /// </summary>
        /// <param name="str">The string to convert to bytes.</param>
        /// <returns>An array of bytes representing the string.</returns>
        private byte[] StringToByteArray(string str)
        {
            // Each char is narrowed to its low byte, so characters up to U+00FF round-trip (é,
            // U+00E9, becomes 0xE9), while higher code points keep only their low eight bits.
            if (String.IsNullOrEmpty(str))
                return new byte[0];

            byte[] bytes = new byte[str.Length];
            int count = 0;
            foreach (char c in str.ToCharArray())
                bytes[count++] = (byte)c;

            return bytes;
        }

        /// <summary>
        /// DataBuffer will already of the appropriate size to hold all of the data
        /// the length should be correct.
        /// </summary>
        private void EncodeData()
        {
            DataBuffer.KillBuffer();

            if ((this.stringValue == null) && (this.hexValue == null))
                return;

            if (this.type == SNMPValueType.OID_TYPE_OID)
            {
                string[] oidSubs = this.stringValue.Split('.');

                int i = 0;
                long val1 = 0; // filled in at the end when i==1

                foreach (string sub in oidSubs)
                {
                    try
                    {
                        if (sub.Length > 0)
                        {
                            long val = Convert.ToInt64(sub);
                            if (i > 1)
                            {
                                SNMPUtility.EncodeOIDSubToBytes(val, ref this.dataBuffer);
                            }
                            else if (i == 1)
                            {
                                val = (40 * val1) + val;
                                SNMPUtility.EncodeOIDSubToBytes(val, ref this.dataBuffer);
                            }
                            else
                            {
                                // i == 0
                                val1 = val;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    // A part that is not a valid Int64 writes nothing but still counts here as an
                    // arc position.
                    if (sub.Length > 0)
                        i++;
                }
            }
            else if (this.type == SNMPValueType.OID_TYPE_BOOLEAN)
            {
                // The value comes from numberValue, otherwise from decimal text, otherwise from
                // hex text. Text that fails TryParse leaves val at zero.
                int val = 0;
                dataBuffer.VerifyBufferSize(4, true);

                if (!isNumberValue)
                {
                    if (this.stringValue.Length > 0)
                    {
                        int.TryParse(this.stringValue, out val);
                    }
                    else if (this.HexValue.Length > 0)
                    {
                        int.TryParse(this.HexValue, NumberStyles.AllowHexSpecifier, null, out val);
                    }
                }
                else
                {
                    val = (int)numberValue;
                }

                if (val != 0)
                {
                    int lead = 4;
                    int mask = unchecked((int)0xff800000);

                    // Leading bytes are dropped while the top nine bits are all zero or all one,
                    // because the next byte's top bit still carries the sign. So 5 gives 05, -1
                    // gives FF, and 128 stops at two bytes, 00 80.
                    while ((((mask & val) == 0) || ((mask & val) == mask)) && (lead > 1))
                    {
                        lead--;
                        val = val << 8;
                    }
                    mask = unchecked((int)0xff000000);
                    // The kept bytes are written from the top byte down, each shifted into the
                    // high position in turn.
                    while (lead-- > 0)
                    {
                        this.dataBuffer.AppendToBuffer((byte)((mask & val) >> 24));
                        val = val << 8;
                    }
                }
                else
                {
                    // Zero encodes as a single 00 byte.
                    this.dataBuffer.CopyIntoBuffer((byte)0);
                }
            }
            else if (this.type == SNMPValueType.OID_TYPE_BITSTRING
                || this.type == SNMPValueType.OID_TYPE_STRING
                || this.type == SNMPValueType.OID_TYPE_OPAQUE)
            {
                // STRING text goes through the configured encoding, while BITSTRING and OPAQUE
                // text is narrowed char by char. With no text, the hex string is parsed to bytes.
                // A number is written as its ASCII decimal digits, so 42 becomes 34 32.
                if (!isNumberValue)
                {
                    if (this.stringValue.Length > 0)
                    {
                        byte[] buf;
                        if(this.type == SNMPValueType.OID_TYPE_STRING)
                            buf = _octetStringEncoding.GetBytes(this.stringValue);
                        else
                            buf = StringToByteArray(this.stringValue);
                        // this is a string like a host name or "Cisco Internetwork Operating System Software \n IOS (tm) 1900 Software (C1900-I-M)"
                        // ByteBuffer.CopyIntoBuffer() assumes the string is NT nul terminated. Here, it might not be.
                        this.dataBuffer.CopyIntoBuffer(buf);
                    }
                    else if (this.hexValue.Length > 0)
                    {
                        // this is a hex string that looks like this: "306636324c35441a3e07"
                        ByteBuffer buf = SNMPUtility.HexStringToByteBuffer(this.hexValue);
                        this.dataBuffer.CopyIntoBuffer(buf.GetBuffer());
                    }
                }
                else
                {
                    string val = this.numberValue.ToString();
                    ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();
                    byte[] buf = asciiEncoding.GetBytes(val);
                    this.dataBuffer.CopyIntoBuffer(buf);
                }
            }
            else if (this.type == SNMPValueType.OID_TYPE_NULL)
            {
                // NULL has no value bytes, so its length encodes as zero.
                dataBuffer.DataSize = 0;
                return;
            }
            else if (this.type == SNMPValueType.OID_TYPE_IP)
            {
                IPAddress ipAddr;
                // Text that does not parse as an address leaves the data empty. GetAddressBytes
                // gives 4 bytes for IPv4 and 16 for IPv6.
                if (this.stringValue.Length > 0
                    && IPAddress.TryParse(this.stringValue, out ipAddr))
                {
                    this.dataBuffer.CopyIntoBuffer(ipAddr.GetAddressBytes());
                }
            }
            else if (this.type == SNMPValueType.OID_TYPE_COUNTER32 ||
                        this.type == SNMPValueType.OID_TYPE_UNSIGNED32 ||
                        this.type == SNMPValueType.OID_TYPE_GAUGE32 ||
                        this.type == SNMPValueType.OID_TYPE_TIMETICKS)
            {
                UInt32 iVal;
                // Text that fails to parse yields 0. A numberValue outside the UInt32 range makes
                // the decimal conversion throw OverflowException.
                if (!isNumberValue)
                {
                    UInt32.TryParse(this.stringValue, out iVal);
                }
                else
                {
                    iVal = (UInt32)this.numberValue;
                }
                byte[] buff = BitConverter.GetBytes(iVal);
                // On a little-endian host, reversing the BitConverter output gives big-endian
                // order.
                Array.Reverse(buff);

                // i becomes the index of the first nonzero byte. An all-zero value keeps one zero
                // byte, and a leading byte with the high bit set gets a 00 prefix so it is not
                // read as negative: 200 gives 00 C8 and 0 gives 00.
                int i = 0;
                for (i = 0; i < 4; i++)
                {
                    if (buff[i] != 0)
                    {
                        break;
                    }
                }

                if (i == 4)
                    i = 3;
                else if ((buff[i] & 0x80) != 0)
                    this.dataBuffer.AppendToBuffer((byte)0);

                this.dataBuffer.AppendToBuffer(buff, i);
            }
            else if (this.type == SNMPValueType.OID_TYPE_COUNTER64)
            {
                // Counter64 follows the same steps over eight bytes, so 2^63 gives 00 followed by
                // 80 and seven zero bytes.
                UInt64 iVal;
                if (!isNumberValue)
                {
                    UInt64.TryParse(this.stringValue, out iVal);
                }
                else
                {
                    iVal = (UInt64)this.numberValue;
                }
                byte[] buff = BitConverter.GetBytes(iVal);
                Array.Reverse(buff);

                int i = 0;
                for (i = 0; i < 8; i++)
                {
                    if (buff[i] != 0)
                    {
                        break;
                    }
                }

                if (i == 8)
                    i = 7;
                else if ((buff[i] & 0x80) != 0)
                    this.dataBuffer.AppendToBuffer((byte)0);

                this.dataBuffer.AppendToBuffer(buff, i);

            }
            else if (SNMPLog.IsLogEnabled("Debug"))
                SNMPLog.LogMessage("Debug", String.Format("TLV::EncodeData() found a unknown DataType: {0}", this.type));
        }

        /// <summary>
        /// Assumes encoding has occurred, and all the bits are in place.
        /// </summary>
        /// <returns></returns>
        public int CalcTLVLen()
        {
            // For example, a two-byte value with a one-byte length gives a total of 4.
            this.encodedOutputLen = 1 // type octet
                + LenBuffer.GetDataSize() // 1 and n octets (probably 1) for length
                + DataBuffer.GetDataSize();  // the actually data
            return this.encodedOutputLen;
        }
        public int EncodeTLV()
        {
            // Order matters: the length octets come from the freshly encoded data size, and the
            // total comes from both buffers.
            EncodeData();

            EncodeLen(dataBuffer.GetDataSize(), true);
            CalcTLVLen();

            this.encoded = true;
            return encodedOutputLen;
        }
        /// <summary>
        /// Makes the text the value source and marks the stored bytes as out of date, so EncodeTLV
        /// must run again before GetEncodedData.
        /// </summary>
        public void SetValueAndType(string value, SNMPValueType valueType)
        {
            this.stringValue = value;
            this.type = valueType;
            this.isNumberValue = false;
            this.encoded = false;
        }
        public void SetValueAndType(Int64 value, SNMPValueType valueType)
        {
            // The number becomes the value source, so EncodeData uses it instead of stringValue.
            this.numberValue = value;
            this.type = valueType;
            this.isNumberValue = true;
            this.encoded = false;
        }
        /// <summary>
        /// Used for decoding. Buffer is decoded from and this object's encodedLen is used as the offset.
        /// buffer is NOT destroyed.
        /// </summary>
        /// <param name="buffer"></param>
        /// <returns></returns>
        public int SetContentsFromBuffer(ref ByteBuffer buffer)
        {
            int idxOffset = 0;

            // These fields are reset before the null check, so even a call that throws leaves this
            // TLV without its old type and text.
            this.type = 0;
            encodedOutputLen = 0;
            this.stringValue = "";
            this.hexValue = "";

            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }
            // initCurPos marks the type byte, so the length octets and the total consumed size can
            // be measured afterwards.
            int initCurPos = buffer.CurrentPos;

            lock (buffer)
            {
                this.type = (SNMPValueType)(buffer[buffer.CurrentPos++]);
                // DecodeLen advances CurrentPos past the length octets; idxOffset is not read
                // afterwards.
                lengthValue = SNMPUtility.DecodeLen(buffer.GetBuffer(), ref buffer.CurrentPos, ref idxOffset);
                // When the buffer holds fewer bytes than the declared length, 0 is returned with
                // CurrentPos already past the type and length octets and nothing copied.
                if (buffer.DataSize < (buffer.CurrentPos + lengthValue))
                {
                    if (SNMPLog.IsLogEnabled("Error"))
                        SNMPLog.LogMessage("Error", "TLV::SetContentsFromBuffer() length check failed! bad packet.");
                    return 0;
                }

                // enough space is in dataBuffer, because of DataBuffer_get
                LenBuffer.CopyIntoBuffer(buffer.GetBuffer(), initCurPos + 1, buffer.CurrentPos - initCurPos - 1);
                DataBuffer.CopyIntoBuffer(buffer.GetBuffer(), buffer.CurrentPos, lengthValue);
                buffer.CurrentPos += lengthValue;

                // For bytes 02 01 05 at position 0, the length octet at index 1 goes to LenBuffer
                // and 05 to DataBuffer. CurrentPos ends at 3, and 3 is returned.
                encodedOutputLen = buffer.CurrentPos - initCurPos;
                // Setting the flag lets the bytes be emitted again exactly as read, without
                // re-encoding.
                encoded = true;
                DecodeData();
            }

            return encodedOutputLen;
        }
        /// <summary>
        /// Return a ByteBuffer of the encoded data.
        /// </summary>
        /// <returns></returns>
        public ByteBuffer GetEncodedData()
        {
            if (!encoded)
                throw new System.InvalidOperationException("GetEncodedData() is being called when the object has not been encoded.");

            // A fresh buffer sized for type, length and value receives the type byte first and
            // then both buffers.
            int size = this.DataBuffer.DataSize + this.LenBuffer.DataSize + 1;
            ByteBuffer returnValue = new ByteBuffer(size);

            returnValue.CopyIntoBuffer((byte)this.type);
            returnValue.AppendToBuffer(this.lenBuffer);
            returnValue.AppendToBuffer(this.dataBuffer);

            return returnValue;
        }
        /// <summary>
        /// Returns the encoded data bytes in a ByteBuffer,
        /// </summary>
        /// <param name="bufIn"></param>
        public void AppendEncodedData(ref ByteBuffer bufIn)
        {
            // These property reads create the buffers if they are still null, so the field reads
            // below have objects to append. The encoded flag is not checked here.
            int size = this.DataBuffer.DataSize + this.LenBuffer.DataSize + 1;
            // verify the buffer is big enough a priori
            bufIn.VerifyBufferSize(size);

            bufIn.AppendToBuffer((byte)this.type);
            bufIn.AppendToBuffer(this.lenBuffer);
            bufIn.AppendToBuffer(this.dataBuffer);
        }
        /// <summary>
        /// Prepends the encoded value to the buffer that was passed in. 
        /// The original data is shifted down.
        /// Returns number of bytes prepended.
        /// </summary>
        /// <param name="buffer"></param>
        public int PrefixEncodedData(ref ByteBuffer buffer)
        {
            // The triple is built in a temporary buffer and placed ahead of the caller's data. The
            // returned count is its size in bytes.
            int size = this.DataBuffer.DataSize + this.LenBuffer.DataSize + 1;
            ByteBuffer temp = new ByteBuffer(size);
            this.AppendEncodedData(ref temp);
            buffer.PrefixToBuffer(temp);
            return size;
        }

        internal int SetDataBufferAndEncode(ByteBuffer buf, SNMPValueTypeASN valueType)
        {
            if (buf == null) throw new ArgumentNullException();

            // Empty input changes nothing and returns the previous TLVOutputLen, which is 0 for a
            // TLV that was never encoded.
            if (buf.DataSize > 0)
            {
                // The bytes are taken as already encoded: stringValue is cleared and DecodeData is
                // not run, so hexValue and numberValue keep their earlier values. The ASN value
                // type is cast directly to SNMPValueType.
                this.DataBuffer.CopyIntoBuffer(buf);
                this.stringValue = "";
                this.type = (SNMPValueType)valueType;

                EncodeLen(dataBuffer.DataSize, true);
                CalcTLVLen();

                this.encoded = true;
            }
            return this.TLVOutputLen;
        }
    }
}
