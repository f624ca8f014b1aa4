/*
 * Holds the six USM security fields of an SNMPv3 message as TLVs and serializes them as a SEQUENCE
 * wrapped in an OCTET STRING. Encode must run first: it encodes each TLV, computes the inner and
 * outer lengths, and sets Encoded and EncodedLen. AppendEncodedData and GetEncodedData then write
 * the tags, lengths and TLVs in that same order, and throw InvalidOperationException if Encode has
 * not run. The copy constructor carries these computed lengths over so a copy can be written
 * without encoding again.
 */
namespace ValteMex.Net.SNMP
{
	///<summary>security parameters encoding/decoding</summary>
	internal class CSecurityParameters
	{
		#region private variables
		private TLV				authEngineID;
		private TLV				authEngineBoots;
		private TLV				authEngineTime;
		private TLV				userName;
		private TLV				authParams;	
		private TLV				privacyParams; 
		int						encodedLen;
		bool					encoded;
		ByteBuffer				buffer;
		/// <summary>
		/// Sum of the six encoded TLV lengths, the content length of the SEQUENCE.
		/// </summary>
		int						lenOfEncodedTLVs;	
		/// <summary>
		/// Size of the whole SEQUENCE (tag, length bytes and contents), the content length of the
		/// outer OCTET STRING.
		/// </summary>
		int						structureLen;		
		/// <summary>
		/// Size of the outer OCTET STRING including its own tag and length bytes; this is what
		/// EncodedLen is set to.
		/// </summary>
		int						totalLen;
		#endregion
		#region public properties

		/// <summary>authoritative engine id</summary>
		public TLV AuthEngineID
		{
			get { return authEngineID;}
			set { authEngineID = value; }
		}
		/// <summary>authoritative engine boots</summary>
		public TLV AuthEngineBoots
		{
			get { return authEngineBoots;}
			set { authEngineBoots = value; }
		}
		/// <summary>authoritative engine time</summary>
		public TLV AuthEngineTime
		{
			get { return authEngineTime;}
			set { authEngineTime = value; }
		}
		/// <summary>user name</summary>
		public TLV UserName
		{
			get { return userName; }
			set { userName = value; }
		}
		/// <summary>authentication parameters</summary>
		public TLV AuthParams
		{
			get { return authParams; }
			set { authParams = value; }
		}
		/// <summary>privacy parameters</summary>
		public TLV PrivacyParams
		{
			get { return privacyParams;}
			set { privacyParams = value; }
		}
		/// <summary>encoded length</summary>
		public int EncodedLen
		{
			get { return encodedLen;}
			set { encodedLen = value; }
		}
		/// <summary>Encoded flag</summary>
		public bool Encoded
		{
			get { return encoded;}
			set { encoded = value; }
		}
		/// <summary>data buffer</summary>
		public ByteBuffer Buffer
		{
			get { return buffer;}
			set { buffer=value;}
		}
		#endregion

    #region constructor
		/// <summary>constructor</summary>
		public CSecurityParameters ()
		{
			// Defaults are empty octet strings and zero integers, so a new instance can be encoded
			// before any field is set.
			AuthEngineID = new TLV("", SNMPValueType.OctetString);
			AuthEngineBoots = new TLV("0", SNMPValueType.Integer);
			AuthEngineTime = new TLV("0",SNMPValueType.Integer);
			UserName = new TLV("", SNMPValueType.OctetString);
			AuthParams= new TLV("", SNMPValueType.OctetString);
			PrivacyParams = new TLV("", SNMPValueType.OctetString);
		}
		#endregion	
    #region constructor
		/// <summary>constructor</summary>
		public CSecurityParameters(CSecurityParameters sec)
		{
			AuthEngineID = sec.AuthEngineID;
			AuthEngineBoots = sec.AuthEngineBoots;
			AuthEngineTime = sec.AuthEngineTime;
			UserName = sec.UserName;
			AuthParams=sec.AuthParams;
			PrivacyParams = sec.PrivacyParams;
			EncodedLen = sec.EncodedLen;
			Encoded = sec.Encoded;
			lenOfEncodedTLVs = sec.lenOfEncodedTLVs;
			structureLen = sec.structureLen;
			totalLen = sec.totalLen;
			// A missing source buffer leaves this one null rather than creating an empty buffer.
			if (sec.Buffer != null)
				Buffer = new ByteBuffer(sec.Buffer);
		}
		#endregion	
  
    /// <summary>Encode encode security parameters</summary>
		public int Encode()
		{
			// Reset first so calling Encode again does not add to the previous total.
			lenOfEncodedTLVs = 0;

			lenOfEncodedTLVs += this.AuthEngineID.EncodeTLV();
			lenOfEncodedTLVs += this.AuthEngineBoots.EncodeTLV();
			lenOfEncodedTLVs += this.AuthEngineTime.EncodeTLV();
			lenOfEncodedTLVs += this.UserName.EncodeTLV();
			lenOfEncodedTLVs += this.AuthParams.EncodeTLV();  
			lenOfEncodedTLVs += this.PrivacyParams.EncodeTLV();  

			// E.g. 50 bytes of TLVs with a one-byte length field give structureLen 1+1+50 = 52 and
			// totalLen 1+1+52 = 54.
			structureLen = 1									//SEQUENCE
							+ SNMPUtility.BytesToEncodeLen(lenOfEncodedTLVs)
							+ lenOfEncodedTLVs;

			totalLen = 1 + SNMPUtility.BytesToEncodeLen(structureLen) 
							+ structureLen;
			this.Encoded = true;
			this.EncodedLen = totalLen;
			return this.EncodedLen;
		}
		#region methods 

		/// <summary>GetEncodedData</summary>
		public ByteBuffer GetEncodedData ()
		{
			if (EncodedLen == 0 || false == Encoded) 
				throw new System.InvalidOperationException();		
			// Sized to EncodedLen, which already includes both wrapper headers and all six TLVs.
			ByteBuffer buf = new ByteBuffer(EncodedLen);
  		if (buf == null)
  			throw new System.OutOfMemoryException();
     
			AppendEncodedData(ref buf);
     	return(buf);
		}
      
		#endregion 
		#region methods 

		/// <summary>AppendEncodedData</summary>
		public int AppendEncodedData (ref ByteBuffer buf)
		{
		  if (buf == null)
		    throw new System.ArgumentNullException();
     
		  int oldDataSize = buf.DataSize;
		  if (EncodedLen == 0 || false == Encoded) 
				throw new System.InvalidOperationException();

      // The outer OCTET STRING header is written before the SEQUENCE header, using the lengths
      // Encode computed; both depend on Encode having run on the current field values.
      buf.AppendToBuffer((byte)SNMPValueType.OctetString);//OCTET STRING			
			buf.AppendToBuffer(SNMPUtility.EncodeLen(structureLen),0);

			buf.AppendToBuffer((byte)SNMPValueType.Sequence);		  
			buf.AppendToBuffer(SNMPUtility.EncodeLen(lenOfEncodedTLVs),0);

			// TLVs must be appended in the same order Encode measured them.
			AuthEngineID.AppendEncodedData (ref buf);
			AuthEngineBoots.AppendEncodedData (ref buf);
			AuthEngineTime.AppendEncodedData (ref buf);
			UserName.AppendEncodedData (ref buf);
			AuthParams.AppendEncodedData (ref buf);
			PrivacyParams.AppendEncodedData (ref buf);
      			

			// Returns only the bytes this call added, so it also works on a buffer that already
			// holds data.
			return (buf.DataSize - oldDataSize);
		}
      
		#endregion 
	} //end of CSecurityParameters class
} //end of namespace
