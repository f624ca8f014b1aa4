/*
 * Holds an SNMP PDU (request id, error status and error index TLVs plus a list of varbinds) and
 * converts it to and from bytes. Encoding has two phases: EncodePDU computes the lengths and
 * caches them in fields, then GetEncodedData or AppendEncodedData writes bytes using those cached
 * lengths. EncodePDU must therefore run after any change and before writing. SetContentsFromBuffer
 * parses from the buffer's current position, replacing the type, TLVs and varbinds.
 */
using System;
using System.Collections.Generic;

namespace ValteMex.Net.SNMP
{
	internal class PDU
	{
		public PDU()
		{
			requestId = new TLV(String.Empty, SNMPValueType.Integer);
			errorStatus = new TLV(String.Empty, SNMPValueType.Integer);
			errorIndex = new TLV(String.Empty, SNMPValueType.Integer);
			varBinds = new List<VarBind>();
		}

		/// <summary>
		/// Builds new TLV and VarBind objects from the source, but does not copy the cached length
		/// fields, which start at 0, so EncodePDU must run on the copy before it is written.
		/// </summary>
		public PDU(PDU pdu)
		{
			if (pdu == null)
				throw new ArgumentNullException();

			requestId = new TLV(pdu.RequestId);
			errorStatus = new TLV(pdu.ErrorStatus);
			errorIndex = new TLV(pdu.ErrorIndex);
			type = pdu.type;
			varBinds = new List<VarBind>();

			foreach (VarBind varbind in pdu.varBinds)
			{
				varBinds.Add(new VarBind(varbind));
			}
		}

		public int VarBindTotalLen
		{
			get { return varBindTotalLen; }
		}

		public TLV RequestId
		{
			get { return requestId; }
		}

		public TLV ErrorStatus
		{
			get { return errorStatus; }
		}

		public TLV ErrorIndex
		{
			get { return errorIndex; }
		}

		public List<VarBind> VarBinds
		{
			get { return varBinds; }
		}

		public SNMPPDUType Type
		{
			get { return type; }
			set { type = value; }
		}

		internal void ClearVarBinds()
		{
			varBinds.Clear();
		}

		internal void InitErrorVals()
		{
			errorIndex.SetValueAndType(0,SNMPValueType.Integer);
			errorStatus.SetValueAndType(0,SNMPValueType.Integer);
		}

		internal void InitRequestId(uint RequestID)
		{
			requestId.SetValueAndType(RequestID, SNMPValueType.Integer);
		}

		internal void AddRequestOIDToVarBindChain(String OIDString)
		{
			VarBind var = new VarBind(new TLV(OIDString, SNMPValueType.ObjectIdentifier),
									   new TLV(String.Empty, SNMPValueType.Null));
			varBinds.Add(var);
		}

		private int EncodeVarBinds()
		{
			varBindTotalLen = 0;
			foreach (VarBind var in VarBinds)
				varBindTotalLen += var.EncodeVarBind();
			return varBindTotalLen;
		}

		private int EncodePDUTLVs()
		{
			pduTLVLen = requestId.EncodeTLV();
			pduTLVLen += errorStatus.EncodeTLV();
			pduTLVLen += errorIndex.EncodeTLV();

			return pduTLVLen;
		}

		internal int EncodePDU()
		{
			// A request id of 0 counts as unset, so InitRequestId with a nonzero value has to come
			// first.
			if (requestId.NumberValue == 0)
				throw new InvalidOperationException("RequestID must be set before encoding the PDU");

			// The lengths are built from the inside out. The varbind bodies come first, then their
			// enclosing sequence header, then the three header TLVs.
			pduLen = EncodeVarBinds();

			// add 1 for VARBIND_TYPE_BYTE and add how many bytes it took to encode the number of bytes in this next portion
			pduLen += 1 + SNMPUtility.BytesToEncodeLen(pduLen);
			pduLen += EncodePDUTLVs();

			// add 1 for VARBIND_TYPE_BYTE and add how many bytes it took to encode the number of bytes in this next portion
			allocLen = pduLen + 1 + SNMPUtility.BytesToEncodeLen(pduLen);
			return allocLen;
		}

		internal string GetFirstVarBindObjectString()
		{
			if (VarBinds.Count > 0 && VarBinds[0] != null)
				return VarBinds[0].Object.StringValue;
			return String.Empty;
		}

		internal ByteBuffer GetEncodedData()
		{
			ByteBuffer buff = new ByteBuffer(allocLen);
			if (buff == null)
				return buff;
      
			this.AppendEncodedData(ref buff);
			return buff;
		}

		internal void AppendEncodedData(ref ByteBuffer b)
		{
			if (b == null)
				throw new System.ArgumentNullException();

			// Sizes the buffer from allocLen left by the last EncodePDU call.
			b.VerifyBufferSize(allocLen);
			b.AppendToBuffer((byte)Type);
			SNMPUtility.AppendEncodedLen(ref b, pduLen);
			requestId.AppendEncodedData(ref b);
			errorStatus.AppendEncodedData(ref b);
			errorIndex.AppendEncodedData(ref b);
			b.AppendToBuffer(VARBIND_TYPE_BYTE);  //write the varbind 'start' marker
			SNMPUtility.AppendEncodedLen(ref b, varBindTotalLen);
			foreach (VarBind var in VarBinds)
			{
				// Each varbind is wrapped in its own sequence, whose length is taken from
				// GetTLVLen.
				b.AppendToBuffer(VARBIND_TYPE_BYTE);   //write the varbind 'start' marker
				SNMPUtility.AppendEncodedLen(ref b, var.GetTLVLen());
				var.Object.AppendEncodedData(ref b);
				var.Value.AppendEncodedData(ref b);
			}
		}
        
		internal int SetContentsFromBuffer(ref ByteBuffer buffer)
		{
			if (buffer == null)
				throw new System.ArgumentNullException("buffer");

			// Cached lengths and varbinds are reset so a failed parse never leaves data from an
			// earlier encode or parse.
			allocLen = 0;
			pduLen = 0;
			pduTLVLen = 0;
			varBindTotalLen = 0;
			this.ClearVarBinds();
			int start = buffer.CurrentPos;

			//get the type of PDU..so buffer.CurrentPos gets incremented in the below code as a side effect
			type = (SNMPPDUType)buffer[buffer.CurrentPos++];
			pduLen = SNMPUtility.LenFromBytes(ref buffer);

			// Rejects a declared PDU length that runs past the received data. In that case 0 is
			// returned and the header TLVs are not read.
			if (buffer.CurrentPos + pduLen > buffer.DataSize)
			{
				if (SNMPLog.IsLogEnabled("Error"))
					SNMPLog.LogMessage("Error", "PDUSetContentsFromBuffer() Size check failed!");
				return 0;
			}
			requestId.SetContentsFromBuffer(ref buffer);
			errorStatus.SetContentsFromBuffer(ref buffer);
			errorIndex.SetContentsFromBuffer(ref buffer);

			if (buffer[buffer.CurrentPos++] != VARBIND_TYPE_BYTE)
			{
				if (SNMPLog.IsLogEnabled("Error"))
					SNMPLog.LogMessage("Error", "PDU::SetContentsFromBuffer, Invalid packet structure");
				return 0;
			}

			varBindTotalLen = SNMPUtility.LenFromBytes(ref buffer);

			int cnt = varBindTotalLen;

			// Each VarBind parse returns the bytes it consumed, which are taken off the declared
			// total. The loop ends when that total reaches zero or when the next byte is not a
			// sequence marker.
			while (cnt > 0 && buffer[buffer.CurrentPos] == VARBIND_TYPE_BYTE)
			{
				VarBind var = new VarBind();
				cnt -= var.SetContentsFromBuffer(ref buffer);
				VarBinds.Add(var);
			}
			// Returns the number of bytes consumed, counted from the PDU type byte.
			return buffer.CurrentPos - start;
		}

		const byte VARBIND_TYPE_BYTE = 0x30;

		ValteMex.Net.SNMP.TLV requestId;
		ValteMex.Net.SNMP.TLV errorStatus;
		ValteMex.Net.SNMP.TLV errorIndex;
		List<VarBind> varBinds;
		ValteMex.Net.SNMP.SNMPPDUType type;

		//Length of all Varbind TLV's as encoded, does not include the TLV's for these lengths
		int varBindTotalLen = 0;
		//Bytes allocated while encoding, includes 3 total TLV bytes
		int allocLen = 0;
		//Length of the entire PDU
		int pduLen = 0;
		//Len of request,error val,error index TLVs
		int pduTLVLen = 0;    
	}
}
