using System;

namespace ValteMex.Net.SNMP
{
	/// <summary>
	/// One variable binding: the OID TLV and its value TLV, written as a SEQUENCE of the two.
	/// </summary>
	internal class VarBind
	{
		private TLV obj;
		private TLV value;
		//Length of the two encoded TLVs, without the SEQUENCE header
		private int tlvLen;

		public VarBind()
		{
			obj = new TLV(String.Empty, SNMPValueType.ObjectIdentifier);
			value = new TLV(String.Empty, SNMPValueType.Null);
		}

		public VarBind(TLV obj, TLV value)
		{
			this.obj = obj;
			this.value = value;
		}

		public VarBind(VarBind varBind)
		{
			if (varBind == null)
				throw new ArgumentNullException("varBind");
			obj = new TLV(varBind.obj);
			value = new TLV(varBind.value);
		}

		public TLV Object
		{
			get { return obj; }
		}

		public TLV Value
		{
			get { return value; }
		}

		public int GetTLVLen()
		{
			return tlvLen;
		}

		/// <summary>
		/// Encodes both TLVs and returns the full length including the SEQUENCE header.
		/// </summary>
		public int EncodeVarBind()
		{
			tlvLen = obj.EncodeTLV() + value.EncodeTLV();
			return 1 + SNMPUtility.BytesToEncodeLen(tlvLen) + tlvLen;
		}

		/// <summary>
		/// Reads a varbind at buffer.CurrentPos and returns the number of bytes consumed.
		/// </summary>
		public int SetContentsFromBuffer(ref ByteBuffer buffer)
		{
			int start = buffer.CurrentPos;
			if (buffer[buffer.CurrentPos++] != SNMPLib.SEQ)
				throw new FormatException("Varbind does not start with a SEQUENCE");

			tlvLen = SNMPUtility.LenFromBytes(ref buffer);
			int end = buffer.CurrentPos + tlvLen;
			obj.SetContentsFromBuffer(ref buffer);
			value.SetContentsFromBuffer(ref buffer);
			buffer.CurrentPos = end;
			return end - start;
		}
	}
}
