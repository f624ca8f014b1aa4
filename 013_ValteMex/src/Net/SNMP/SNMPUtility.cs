using System;
using System.Globalization;
using System.Text;

namespace ValteMex.Net.SNMP
{
	/// <summary>
	/// BER length, OID and hex helpers shared by the encoders and decoders, and the USM key
	/// localisation of RFC 3414.
	/// </summary>
	internal static class SNMPUtility
	{
		/// <summary>
		/// Definite form: one byte below 128, else 0x80 | count followed by the length in big
		/// endian order.
		/// </summary>
		public static byte[] EncodeLen(int len, bool definite)
		{
			if (len < 0)
				throw new ArgumentOutOfRangeException("len");
			if (!definite)
				return new byte[] { 0x80 };
			if (len < 0x80)
				return new byte[] { (byte)len };

			int count = 0;
			for (int l = len; l > 0; l >>= 8)
				count++;

			byte[] b = new byte[count + 1];
			b[0] = (byte)(0x80 | count);
			for (int i = count; i > 0; i--, len >>= 8)
				b[i] = (byte)(len & 0xFF);
			return b;
		}

		public static byte[] EncodeLen(int len)
		{
			return EncodeLen(len, true);
		}

		public static int BytesToEncodeLen(int len)
		{
			return EncodeLen(len).Length;
		}

		public static void AppendEncodedLen(ref ByteBuffer buffer, int len)
		{
			buffer.AppendToBuffer(EncodeLen(len), 0);
		}

		/// <summary>
		/// Reads the length at pos, moves pos past it and returns in lenBytes how many bytes it
		/// took.
		/// </summary>
		public static int DecodeLen(byte[] buffer, ref int pos, ref int lenBytes)
		{
			byte first = buffer[pos++];
			if ((first & 0x80) == 0)
			{
				lenBytes = 1;
				return first;
			}

			int count = first & 0x7F;
			if (count > 4)
				throw new FormatException("Length field too long");

			int len = 0;
			for (int i = 0; i < count; i++)
				len = (len << 8) | buffer[pos++];
			lenBytes = count + 1;
			return len;
		}

		public static int LenFromBytes(ref ByteBuffer buffer, ref int pos, ref int lenBytes)
		{
			return DecodeLen(buffer.Buffer, ref pos, ref lenBytes);
		}

		public static int LenFromBytes(ref ByteBuffer buffer)
		{
			int lenBytes = 0;
			return DecodeLen(buffer.Buffer, ref buffer.CurrentPos, ref lenBytes);
		}

		/// <summary>
		/// Steps into a constructed value: past its tag and length only.
		/// </summary>
		public static void SkipSequence(ref ByteBuffer buffer)
		{
			buffer.CurrentPos++;
			LenFromBytes(ref buffer);
		}

		/// <summary>
		/// Steps over a whole TLV.
		/// </summary>
		public static void SkipTLV(ref ByteBuffer buffer)
		{
			buffer.CurrentPos++;
			int len = LenFromBytes(ref buffer);
			buffer.CurrentPos += len;
		}

		/// <summary>
		/// Appends one OID sub-identifier in base 128, high groups first with bit 8 set.
		/// </summary>
		public static void EncodeOIDSubToBytes(long val, ref ByteBuffer buffer)
		{
			int count = 1;
			for (long v = val >> 7; v > 0; v >>= 7)
				count++;

			for (int i = count - 1; i >= 0; i--)
			{
				byte b = (byte)((val >> (7 * i)) & 0x7F);
				if (i > 0)
					b |= 0x80;
				buffer.AppendToBuffer(b);
			}
		}

		public static ByteBuffer HexStringToByteBuffer(string hexString)
		{
			StringBuilder digits = new StringBuilder();
			foreach (char c in hexString)
			{
				if (Uri.IsHexDigit(c))
					digits.Append(c);
			}
			if (digits.Length % 2 != 0)
				digits.Insert(0, '0');

			byte[] b = new byte[digits.Length / 2];
			for (int i = 0; i < b.Length; i++)
				b[i] = byte.Parse(digits.ToString(i * 2, 2), NumberStyles.AllowHexSpecifier);
			return new ByteBuffer(b);
		}

		public static string ByteBufferToHexString(ByteBuffer buffer)
		{
			StringBuilder sb = new StringBuilder(buffer.DataSize * 2);
			for (int i = 0; i < buffer.DataSize; i++)
				sb.Append(buffer.Buffer[i].ToString("X2"));
			return sb.ToString();
		}

		/// <summary>
		/// Hex dump, 16 bytes to a line, for the error logs.
		/// </summary>
		public static string OutputBuffer(ByteBuffer buffer)
		{
			if (buffer == null)
				return "<null>";

			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < buffer.DataSize; i++)
			{
				if (i > 0)
					sb.Append(i % 16 == 0 ? Environment.NewLine : " ");
				sb.Append(buffer.Buffer[i].ToString("X2"));
			}
			return sb.ToString();
		}

		public static int CompareBuffers(byte[] first, byte[] second, int length)
		{
			for (int i = 0; i < length; i++)
			{
				if (first[i] != second[i])
					return first[i] < second[i] ? -1 : 1;
			}
			return 0;
		}

		/// <summary>
		/// Reads the id that a reply is matched by: the msgID of a v3 message, else the
		/// request-id of the PDU.
		/// </summary>
		public static uint GetRequestIDFromRawPacket(ByteBuffer packet)
		{
			ByteBuffer b = new ByteBuffer(packet);
			b.CurrentPos = 0;
			if (b[b.CurrentPos] != SNMPLib.SEQ)
				return 0;

			SkipSequence(ref b);
			TLV version = new TLV();
			version.SetContentsFromBuffer(ref b);

			if (version.NumberValue == 3)
			{
				// msgGlobalData SEQUENCE, then msgID
				SkipSequence(ref b);
			}
			else
			{
				// community, then the PDU tag and length
				SkipTLV(ref b);
				SkipSequence(ref b);
			}

			TLV id = new TLV();
			id.SetContentsFromBuffer(ref b);
			return (uint)id.NumberValue;
		}

		/// <summary>
		/// RFC 3414 A.2: the password is stretched to a key and localised with the engine id.
		/// Returns the key as hex, or an empty string on failure.
		/// </summary>
		public static string PasswordToLocalizedKey(string password, SNMPAuth authType, string engineID, bool privacyKey)
		{
			ByteBuffer key = LocalizedKey(password, authType, engineID);
			if (key == null)
			{
				if (SNMPLog.IsLogEnabled("Error"))
					SNMPLog.LogMessage("Error", String.Format("Unable to localize the {0} key", privacyKey ? "privacy" : "authentication"));
				return String.Empty;
			}
			return ByteBufferToHexString(key);
		}

		/// <summary>
		/// Privacy key for privType. AES192 and AES256 need more bytes than the hash gives: the key
		/// is extended by appending the hash of the key so far until it is long enough.
		/// </summary>
		public static string PasswordToLocalizedKey(string password, SNMPAuth authType, SNMPPriv privType, string engineID)
		{
			ByteBuffer key = LocalizedKey(password, authType, engineID);
			if (key == null)
			{
				if (SNMPLog.IsLogEnabled("Error"))
					SNMPLog.LogMessage("Error", "Unable to localize the privacy key");
				return String.Empty;
			}

			int keyLen = key.DataSize;
			if (privType == SNMPPriv.AES192)
				keyLen = SNMPEncryption.AES192_KEYLEN;
			else if (privType == SNMPPriv.AES256)
				keyLen = SNMPEncryption.AES256_KEYLEN;

			while (key.DataSize < keyLen)
			{
				ByteBuffer hash;
				if (!SNMPEncryption.Hash(out hash, key, authType) || hash == null)
					return String.Empty;
				key.AppendToBuffer(hash);
			}
			if (key.DataSize > keyLen)
				key.DataSize = keyLen;
			return ByteBufferToHexString(key);
		}

		private static ByteBuffer LocalizedKey(string password, SNMPAuth authType, string engineID)
		{
			if (String.IsNullOrEmpty(password) || String.IsNullOrEmpty(engineID))
				return null;

			ByteBuffer ku;
			if (!SNMPEncryption.PasswordToKey(out ku, new ByteBuffer(Encoding.UTF8.GetBytes(password)), authType) || ku == null)
				return null;

			ByteBuffer input = new ByteBuffer(ku);
			input.AppendToBuffer(HexStringToByteBuffer(engineID));
			input.AppendToBuffer(ku);

			ByteBuffer kul;
			if (!SNMPEncryption.Hash(out kul, input, authType))
				return null;
			return kul;
		}
	}
}
