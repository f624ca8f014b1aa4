/*
 * Holds everything for one SNMP exchange and turns it into wire bytes and back. The addressing,
 * timing, callback, walk and bulk settings are merged by FillNonDefaultFields and
 * FillDefaultFields, and SetRequestByte picks the PDU type. BuildPacket then calls Encode, which
 * fills in port and version defaults. For version 3, Encode has EncodeV3 lay out the message from
 * the session through SessionToV3Fields, encrypts the scoped PDU with EncryptPDU when privacy
 * applies, and patches in the HMAC through CreateAuthDigest and WriteAuthDigestToPacket. Received
 * bytes placed in Buffer go through Decode for v1/v2c or DecodeV3 for v3. DecodeV3 checks the
 * digest, decrypts in place and moves the shared session through the Init, Init2 and
 * DiscoveryComplete discovery states.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Net;

namespace ValteMex.Net.SNMP
{
	/// <summary>
	/// SNMP Request class - Contains all data related to an SNMP Request
	/// </summary>
	internal class Request
	{
        #region General Members

		/// <summary>
		/// Opaque caller object; this class only carries it along in the copy constructor and in
		/// FillNonDefaultFields, and never reads it.
		/// </summary>
		private Object userObject;
        /// <summary>
        /// Created on first access, so this getter never returns null. Encode relies on that: its
        /// first PDU.Type read creates the pdu field that the rest of the method uses directly.
        /// </summary>
        public PDU PDU
        {
            get
            {
                if (pdu == null)
                    pdu = new PDU();
                return pdu;
            }
        }
        /// <summary>
        /// Lazily created like PDU, but several methods read the session field directly. If nothing
        /// has touched this property or setter yet, those paths see null, and Encode reports an
        /// error for version 3 in that case.
        /// </summary>
        public CSession Session
        {
            get 
            {
                if (session == null)
                    session = new CSession();
                return session;
            }
            set { session = value; }
        }
        /// <summary>
        /// Lazily created holder for the decoded or to-be-encoded v3 header and security
        /// parameters; EncodeV3 and SessionToV3Fields also create it when it is missing.
        /// </summary>
        public CVersion3Fields V3Fields
        {
            get
            {
                if (v3Fields == null)
                    v3Fields = new CVersion3Fields();
                return v3Fields;
            }
        }
		public Object UserObject
		{
			get
			{
				return userObject;
			}
			set
			{
				userObject = value;
			}
		}

        // ReplyInterface is used for synchronous calls
        private ISNMPReply replyInterface;
        /// <summary>
        /// Only stored, copied by the copy constructor and merged by FillNonDefaultFields here;
        /// nothing in this class calls it.
        /// </summary>
        public ISNMPReply ReplyInterface
        {
            get
            {
                return replyInterface;
            }
            set
            {
                replyInterface = value;
            }
        }

        // ReplyDelegate is used for asynchronous calls
        private SNMPReply.ReplyDelegate replyDelegate;
        /// <summary>
        /// Carried through copies and merges like ReplyInterface; this class never invokes it.
        /// </summary>
        public SNMPReply.ReplyDelegate ReplyDelegate
        {
            get
            {
                return replyDelegate;
            }
            set
            {
                replyDelegate = value;
            }
        }

        /// <summary>
        /// Numeric error code, where 0 means no error. Encode, DecodeV3, the crypto helpers and
        /// SetRequestByte set it. ErrorDescription uses its decimal text as a resource key, and
        /// CheckForSNMPv3Error reports true whenever it is nonzero.
        /// </summary>
        private uint error;
		public uint Error
		{
			get
			{
				return error;
			}
			set
			{
				error = value;
			}
		}

        /// <summary>
        /// Free text appended after the resource description in ErrorDescription; starts as an
        /// empty string so that concatenation never sees null.
        /// </summary>
        private string extraError;
        public string ExtraError
        {
            get
            {
                return extraError;
            }
            set
            {
                extraError = value;
            }
		}

        private IPAddress ip;
		public IPAddress IP
		{
			get
			{
                return ip;
			}
			set
			{
                ip = value;
			}
		}

        /// <summary>
        /// The value 0 is replaced in Encode by 161, or 162 for a Trap PDU. SetRequestByte
        /// overwrites it with TrapTargetPort for trap requests.
        /// </summary>
        private int port;
        public int Port
        {
            get
            {
                return port;
            }
            set
            {
                port = value;
            }
        }

        /// <summary>
        /// Only defaulted, copied and merged here; the sending socket is not handled in this class.
        /// </summary>
        private int sendingPort;
        public int SendingPort
        {
            get
            {
                return sendingPort;
            }
            set
            {
                sendingPort = value;
            }
        }

        /// <summary>
        /// SetRequestByte copies this into Port when the query type is Trap.
        /// </summary>
        private int trapTargetPort;
        public int TrapTargetPort
        {
            get
            {
                return trapTargetPort;
            }
            set
            {
                trapTargetPort = value;
            }
        }

        /// <summary>
        /// Defaulted by FillDefaultFields and merged by FillNonDefaultFields; the retry loop itself
        /// is not in this class.
        /// </summary>
        private int retries;
        public int Retries
        {
            get
            {
                return retries;
            }
            set
            {
                retries = value;
            }
        }

        /// <summary>
        /// Same sentinel handling as Retries: it starts at RequestNotSets.Timeout and is replaced
        /// only when still equal to it.
        /// </summary>
        private int timeout;
        public int Timeout
        {
            get
            {
                return timeout;
            }
            set
            {
                timeout = value;
            }
		}

        // If not an np-blocking call, completeEvent is used here to signal an event.
        private ManualResetEvent completeEvent;        
        /// <summary>
        /// ReleaseSyncCall sets this only when Async is false. A clone made by the copy constructor
        /// shares the same event object, so signalling either one releases the same waiter.
        /// </summary>
        public ManualResetEvent CompleteEvent
        {
            get
            {
                return completeEvent;
            }
            set
            {
                completeEvent = value;
            }
        }
        
        private ManualResetEvent cancelEvent;
        /// <summary>
        /// Shared by reference between a request and its copies, like CompleteEvent.
        /// </summary>
        public ManualResetEvent CancelEvent
        {
            get
            {
                return cancelEvent;
            }
            set
            {
                cancelEvent = value;
            }
        }

        // Async flag is set when the thread manager executes the request
        private bool async;
        /// <summary>
        /// Decides whether ReleaseSyncCall signals CompleteEvent: a timed-out synchronous call is
        /// released, and an asynchronous one is not.
        /// </summary>
        public bool Async
        {
            get
            {
                return async;
            }
            set
            {
                async = value;
            }
        }

        /// Used for GetDevice
        private string nodeId;
        /// <summary>
        /// Starts empty; FillNonDefaultFields copies it across only when the source string is
        /// non-empty.
        /// </summary>
        public string NodeId
        {
            get
            {
                return nodeId;
            }
            set
            {
                nodeId = value;
            }
        }

        /// For Bulk Requests
        private int nonRepeaters;
        /// <summary>
        /// For GetBulk, Encode writes this into the PDU's error-status slot, which is where SNMP
        /// GetBulk carries non-repeaters.
        /// </summary>
        public int NonRepeaters
        {
            get 
            { 
                return nonRepeaters; 
            }
            set 
            { 
                nonRepeaters = value; 
            }
        }

        private int maxReps;
        /// <summary>
        /// For GetBulk, Encode writes this into the error-index slot, which is where SNMP GetBulk
        /// carries max-repetitions.
        /// </summary>
        public int MaxReps
        {
            get 
            { 
                return maxReps; 
            }
            set 
            { 
                maxReps = value; 
            }
        }
        #endregion

        #region Encoding Fields
        /// <summary>
        /// Scratch TLV rebuilt on each v1/v2c Encode and filled by Decode. The copy constructor
        /// gives the clone its own TLV instance.
        /// </summary>
        private TLV CommunityTLV;       // Community String - Encoded format
        private string community;
        public string Community
        {
            get
            {
                return community;
            }
            set
            {
                community = value;
            }
        }

        /// <summary>
        /// Encoded version field. Both encoders refill it from version before appending, and both
        /// decoders parse it, though only Decode copies it back into version.
        /// </summary>
        private TLV VersionTLV;         // SNMP Version - Encoded Format
        private int version;
        public int Version
        {
            get
            {
                return version;
            }
            set
            {
                version = value;
            }
        }

        /// <summary>
        /// Encode passes this to PDU.InitRequestId. EncodeV3 also uses it as the v3 msgID, so one
        /// number identifies both layers.
        /// </summary>
        private uint requestID;
        public uint RequestID
        {
            get
            {
                return requestID;
            }
            set
            {
                requestID = value;
            }
        }
        /// <summary>
        /// Zeroed by the constructor and copied by the copy constructor; nothing else here reads
        /// it.
        /// </summary>
        private uint transID;
        public uint TransID
        {
            get
            {
                return transID;
            }
            set
            {
                transID = value;
            }
        }
        /// <summary>
        /// Handled exactly like TransID in this class.
        /// </summary>
        private uint originalTransID;
        public uint OriginalTransID
        {
            get
            {
                return originalTransID;
            }
            set
            {
                originalTransID = value;
            }
        }
        #endregion

        #region Walk and cancel Fields
        // Clone for an Iteration
        private SNMPQueryType appReqType;
        /// <summary>
        /// The caller-level operation. SetRequestByte maps it onto a wire PDU type, and it keeps
        /// its own value even when several query types map to the same PDU type.
        /// </summary>
        public SNMPQueryType AppReqType
        {
            get
            {
                return appReqType;
            }
            set
            {
                appReqType = value;
            }
        }

        private string walkOID;
        /// <summary>
        /// Set by SetRequestByte to the OID of the first varbind when a Walk starts, so the root of
        /// the walk is known after later GetNext steps change the varbinds.
        /// </summary>
        public string WalkOID
        {
            get
            {
                return walkOID;
            }
            set
            {
                walkOID = value;
            }
        }

        private bool walkComplete;
        /// <summary>
        /// Only held and copied here; the walk loop that sets it is elsewhere.
        /// </summary>
        public bool WalkComplete
        {
            get
            {
                return walkComplete;
            }
            set
            {
                walkComplete = value;
            }
        }

        private bool walkCancel;
        /// <summary>
        /// Held and copied with the other walk fields.
        /// </summary>
        public bool WalkCancel
        {
            get
            {
                return walkCancel;
            }
            set
            {
                walkCancel = value;
            }
        }
        #endregion

        #region Encoded Packet Buffers
        private ByteBuffer buffer;        // Encoded Packet
        /// <summary>
        /// The encoded message. BuildPacket stores Encode's output here, and Decode and DecodeV3
        /// parse whatever bytes are placed here. DecodeV3 also decrypts in place inside this
        /// buffer.
        /// </summary>
        public ByteBuffer Buffer
        {
            get
            {
                return buffer;
            }
            set
            {
                buffer = value;
            }
        }
        #endregion

        #region Fields for SET requests
        // Pending Varbinds and the request to be sent
        // This allows us to send a request, get no timestamp info, then send the set request
        // which was held
        private List<VarBind> pendingVarBinds;
        /// <summary>
        /// The copy constructor gives a clone a new list that holds the same VarBind instances, so
        /// editing the list does not affect the source but editing a VarBind object does.
        /// </summary>
        public List<VarBind> PendingVarBinds
        {
            get
            {
                return pendingVarBinds;
            }
            set
            {
                pendingVarBinds = value;
            }
        }

        /// <summary>
        /// Kept next to PendingVarBinds so the held request can be sent later with its original
        /// type.
        /// </summary>
        private SNMPQueryType pendingRequestType;
        public SNMPQueryType PendingRequestType
        {
            get
            {
                return pendingRequestType;
            }
            set
            {
                pendingRequestType = value;
            }
        }
        #endregion

        #region Timing Fields
        /// <summary>
        /// Plain timing values copied by the copy constructor; nothing in this class reads them.
        /// </summary>
        public bool MeasureDuration { get; set; }
        public DateTime SendTime { get; set; }

        private DateTime timeStamp;
        /// <summary>
        /// Copied by the copy constructor and not otherwise used here.
        /// </summary>
        public DateTime TimeStamp
        {
            get
            {
                return timeStamp;
            }
            set
            {
                timeStamp = value;
            }
        }
        #endregion

        #region CommonFields
        /// <summary>
        /// Backing fields for the lazily created properties at the top of the class. Methods that
        /// use these fields directly bypass the lazy creation.
        /// </summary>
        private PDU pdu;                // Query Data, 
        private CVersion3Fields v3Fields;
        private CSession session;
        #endregion
        /// <summary>
        /// Copied by reference in the copy constructor, so a clone and its source share one timeout
        /// object.
        /// </summary>
        public RequestTimeoutData TimeoutData { get; set; }
        #region Constructors

        /// <summary>
        /// Initializes a new Request object to its default state
        /// </summary>
        public Request()
        {
            // Every setting starts at its RequestNotSets sentinel so that FillDefaultFields and
            // FillNonDefaultFields can tell unset values from values the caller set. Strings start
            // empty so the Length checks in FillNonDefaultFields never meet null.
            CommunityTLV       = new TLV();
            community          = "";
            VersionTLV         = new TLV();
            version            = RequestNotSets.Version;
            port               = RequestNotSets.Port;
            trapTargetPort     = RequestNotSets.TrapTargetPort;
            sendingPort        = RequestNotSets.SendingPort;
            timeout            = RequestNotSets.Timeout;
            retries            = RequestNotSets.Retries;
            appReqType         = RequestNotSets.QueryType;
            version            = RequestNotSets.Version;
            maxReps            = RequestNotSets.MaxReps;
            nonRepeaters       = RequestNotSets.NonRepeaters;
            walkOID            = "";
            extraError         = "";
            nodeId             = "";
            transID            = 0;
            originalTransID    = 0;
        }

        /// <summary>
        /// Takes a Request object as a parameter and creates a new Request Object
        /// as an explicit deep copy.
        /// </summary>
        public Request( Request reqIn )
        {
            // Value fields and shared references (IP, events, callbacks, user object) are copied
            // as they are. The TLVs, buffer, PDU, v3 fields and session get new instances through
            // their copy constructors, so encoding or decrypting the clone does not rewrite the
            // source's buffer object.
            userObject      = reqIn.userObject;
            replyInterface  = reqIn.replyInterface;
            replyDelegate   = reqIn.replyDelegate;
            error           = reqIn.error;
            extraError      = reqIn.extraError;
            ip              = reqIn.ip;
            port            = reqIn.port;
            sendingPort     = reqIn.sendingPort;
            trapTargetPort  = reqIn.trapTargetPort;
            retries         = reqIn.retries;
            timeout         = reqIn.timeout;
            completeEvent   = reqIn.completeEvent;
            cancelEvent     = reqIn.cancelEvent;
            async           = reqIn.async;
            nodeId          = reqIn.nodeId;
            nonRepeaters    = reqIn.nonRepeaters;
            maxReps         = reqIn.maxReps;
            
            CommunityTLV    = new TLV( reqIn.CommunityTLV );
            community       = reqIn.community;
            VersionTLV      = new TLV( reqIn.VersionTLV );
            version         = reqIn.version;
            requestID       = reqIn.requestID;
            transID         = reqIn.transID;
            originalTransID = reqIn.originalTransID;

            appReqType      = reqIn.appReqType;
            walkOID         = reqIn.walkOID;
            walkComplete    = reqIn.walkComplete;
            walkCancel      = reqIn.walkCancel;

            // A missing buffer stays null, so a clone of an unencoded request must still be built
            // with BuildPacket.
            if( reqIn.buffer != null )
                buffer = new ByteBuffer(reqIn.buffer);

            // Tests the field so that no empty PDU is created on the source; the PDU getter used
            // next is only reached when the field is already set.
            if( reqIn.pdu != null )
                pdu = new PDU( reqIn.PDU );

            if (reqIn.pendingVarBinds != null)
            {
                pendingVarBinds = new List<VarBind>();
                foreach (VarBind vb in reqIn.pendingVarBinds)
                    pendingVarBinds.Add(vb);
            }
            pendingRequestType = reqIn.pendingRequestType; 

            // Null members stay null here, so the clone's lazy getters later create fresh defaults
            // instead of sharing state.
            if (reqIn.v3Fields != null)
                v3Fields        = new CVersion3Fields(reqIn.v3Fields);
            if (reqIn.session != null)
                session         = new CSession(reqIn.session);

            timeStamp = reqIn.timeStamp;
            MeasureDuration = reqIn.MeasureDuration;
            SendTime = reqIn.SendTime;
            TimeoutData = reqIn.TimeoutData;
        }
        #endregion

        /// <summary>
        /// When a synchronous call times out, it is signaled via this method.
        /// </summary>
        internal void ReleaseSyncCall()
        {
            // Called when a synchronous call times out. Setting the event wakes the thread waiting
            // on it; asynchronous requests and requests without an event are left alone.
            if (!async && completeEvent != null)
            {
                completeEvent.Set();
            }
        }

        /// <summary>
        /// Looks up the description under the decimal text of Error, for example error 31020 is
        /// looked up as the key "31020". A failed lookup is logged and leaves an empty string, so
        /// the result is then just a space followed by ExtraError.
        /// </summary>
        internal string ErrorDescription
        {
            get
            {
                string sRetVal = "";

                // Get the general error description from the resource file
                try
                {
                    sRetVal = SNMPStrings.ResourceManager.GetString(Error.ToString(), SNMPStrings.Culture);
                }
                catch(Exception e)
                {
                    if(SNMPLog.IsLogEnabled("Error"))
                        SNMPLog.LogMessage("Error", 
                            String.Format("Error Looking up an error description, {0}", e.Message ));
                }

                // Add whatever extra description we might have 
                sRetVal = sRetVal + " " + extraError;
                return sRetVal;
            }
        }

        /// <summary>
        /// Stores the encoded bytes in Buffer and reports false when Encode returns null, which
        /// happens on v3 failures that set Error. A missing IP address throws from Encode and does
        /// not return false.
        /// </summary>
        internal bool BuildPacket()
        {
            buffer = Encode();
            if( buffer == null )
                return false;
            return true;
        }
		
        /// <summary>
        /// Encodes the currently held state of the request object
        /// </summary>
        /// <returns>ByteBuffer object containing encoded packet</returns>
        internal ByteBuffer Encode()
        {
            // Stays null on every v3 failure path, and that null is what BuildPacket turns into
            // false.
            ByteBuffer bufRetVal = null;
            // 
            // Validate all parameters
            // 
            if (ip == null || ip.ToString() == "0.0.0.0")
                throw  new InvalidOperationException("IP Address has not been set!");

            // This read of the PDU property creates the PDU if it does not exist yet, which makes
            // the later direct uses of the pdu field safe.
            if (PDU.Type != SNMPPDUType.Trap)
            {
                //
                // Set default parameters if none are set
                // 
                if( port == 0 )
                    port = 161; 
            }
            else
            {
                // Traps default to port 162 and all other PDUs to 161, and only when Port is still
                // 0.
                if( port == 0 )
                    port = 162;
            }
            
            // GetBulk and traps cannot go out with version field 0 (SNMPv1), so they are raised to
            // 1, the wire value for SNMPv2c. A version already set to 3 is left unchanged.
            if( pdu.Type == SNMPPDUType.GetBulk || pdu.Type == SNMPPDUType.Trap )
            {
                if( version == 0 )
                    version = 1;

                if( pdu.Type == SNMPPDUType.GetBulk )
                {
                    // Example: with MaxReps 10 and NonRepeaters 0, the GetBulk PDU goes out with
                    // error-index 10 and error-status 0, which the agent reads as max-repetitions
                    // and non-repeaters.
                    pdu.ErrorIndex.NumberValue  = maxReps;
                    pdu.ErrorStatus.NumberValue = nonRepeaters;
                }
            }

            // Must come before either encoding branch, because both EncodePDU and EncodeV3 encode
            // the PDU with this ID already set.
            pdu.InitRequestId( requestID );
            
            // 
            // Encode Version 3 request, no matter what.
            // Then check that the flags for auth/priv are set and 
            //  if so, update the packet
            
            // At this point the packet is encoded and mostly all completed.
            // If we need Auth and Encryption Params are in the request, then we 
            // have to do that now.
            
            // 
            if( version == 3 )
            {
                //
                // First thing to do is see if we have a session
                //
                if (session == null)
                {
                    // Checks the field and not the lazy property, so a v3 request whose Session
                    // was never accessed fails here instead of running with a blank session.
                    error = 31208;
                    return bufRetVal; 
                }

                //
                // Encode all of the packet
                // 
                bufRetVal = EncodeV3();
                // EncodeV3 returns null only when SessionToV3Fields failed, and that method has
                // already set Error.
                if (bufRetVal == null)
                    return bufRetVal;

                //
                // Compute Authentication
                // 
                if (((byte)session.Flags & AUTH_BIT) != 0  &&
                    session.State != SNMPv3SessionState.Init)
                {

                    //
                    // Do Encryption if needed
                    //
                    if( ((byte)session.Flags & PRIV_BIT) != 0 && 
                        session.State == SNMPv3SessionState.DiscoveryComplete)
                    {
                        // Encryption has to come before the digest because the HMAC covers the
                        // final bytes on the wire, including the ciphertext. These two conditions
                        // match the ones SessionToV3Fields used to set the auth and priv flag
                        // bits, so the flags in the header agree with what is done here.
                        if (!EncryptPDU( ref bufRetVal))
                        {
                            bufRetVal = null;
                            return bufRetVal;
                        }
                    }

                    // The digest is taken over the whole message while authParams still holds the
                    // twelve zero bytes that SessionToV3Fields put there, which is also the state
                    // VerifyAuthParams rebuilds on the receiving side.
                    ByteBuffer bufAuthDigest = CreateAuthDigest(bufRetVal, session.AuthKey, session.AuthType);
                    if( bufAuthDigest == null)
                    {
                        Error = 31224;
                        return null;
                    }

                    // Only the first 12 bytes of the HMAC are written into the packet, so a
                    // shorter result is treated as a failure. WriteAuthDigestToPacket's boolean
                    // result is not checked here.
                    if (bufAuthDigest.DataSize > 11)
                    {
                        // Update the message in the packet
                        WriteAuthDigestToPacket(ref bufRetVal, bufAuthDigest);
                    }
                    else
                    {
                        // something went wrong, set appropriate error and return.
                        Error = 31224;
                        return null;
                    }
                }
            }

            ////////////////////////////////////////////////////////////////////////////
            //
            // Encode a Version 1 or Version 2 packet
            //
            ////////////////////////////////////////////////////////////////////////////
            else
            {
                // Encode SNMP PDU
                int i = pdu.EncodePDU();

                // Encode Version
                VersionTLV.SetValueAndType(version.ToString(), SNMPValueType.INTEGER);

                // Encode Community
                CommunityTLV.SetValueAndType(community, SNMPValueType.STRING);

                // Total length of encoded community and version 
                int j = VersionTLV.EncodeTLV() + CommunityTLV.EncodeTLV();

                // Total length of entire encoded packet
                int k = i+j;

                // Packet buffer size 
                int l = k+32;

                // The buffer is sized to the content length plus 32 bytes of room for the outer
                // SEQ tag and its length bytes. For example, a 40-byte PDU plus 12 bytes of
                // version and community gives k = 52 and a 84-byte buffer, of which the header
                // uses 2 bytes.
                bufRetVal = new ByteBuffer(l);
                if (bufRetVal == null)
                    throw new OutOfMemoryException();

                // Append SEQ tag
                bufRetVal.AppendToBuffer(SNMPLib.SEQ);

                // Append length of entire packet
                SNMPUtility.AppendEncodedLen(ref bufRetVal, k);

                // Append encoded version
                VersionTLV.AppendEncodedData(ref bufRetVal);

                // Append encoded community
                CommunityTLV.AppendEncodedData(ref bufRetVal);

                // Append encoded PDU
                pdu.AppendEncodedData(ref bufRetVal);
            }

            // For v1/v2c this is the finished message. For v3 it is the possibly encrypted message
            // with the digest patched in.
            return bufRetVal;
        }

        /// <summary>
        /// Writes a 12 byte hex string into an snmpv3 packet at the location of 
        /// authentication parameters.
        /// </summary>
        /// <param name="bufPkt"></param>
        /// <param name="bufDigest"></param>
        /// <returns>true - digest was written into packet
        /// 			false - failure</returns>
        internal static bool WriteAuthDigestToPacket( 
            ref ByteBuffer bufPkt, 
            ByteBuffer bufDigest)
        {
            // Overwrites the authParams value in place: it finds that field's offset, requires an
            // OCTET STRING tag (4) with short-form length 12, and copies the first 12 digest bytes
            // after those two header bytes.
            if (bufPkt == null)
                throw new ArgumentNullException("bufPkt");
            if (bufDigest == null)
                throw new ArgumentNullException("bufDigest");
            if (bufDigest.DataSize < 12)
                throw new ArgumentException("Digest must be 12 bytes long!");
            if (bufPkt.DataSize == 0)
                throw new ArgumentException("Incoming packet is empty!");

            try
            {
                // An offset of 0 means the field was not found, since offset 0 always holds the
                // outer SEQ tag.
                int i = FindV3PacketField(bufPkt, V3FieldEnum.feAuthParams);
                if (i != 0 && (i + 12) < bufPkt.BufferSize)
                {
                    if (bufPkt.Buffer[i++] == 4)
                    {
                        if (bufPkt.Buffer[i++] == 12)
                        {
                            // Exceptions from the lookup or the copy are swallowed and end in the
                            // false return below.
                            System.Buffer.BlockCopy(bufDigest.Buffer, 0, bufPkt.Buffer, i, 12);
                            return true;
                        }
                    }
                }
            }
            catch (Exception) { }

            return false;
        }

        /// <summary>
        /// Bit masks for the SNMPv3 msgFlags octet: authentication 0x01, privacy 0x02, reportable
        /// 0x04. The session's security option enum is cast to a byte and tested with these same
        /// masks.
        /// </summary>
        internal static byte AUTH_BIT = 1;
        internal static byte PRIV_BIT = 2;
        internal static byte REPORTABLE_BIT = 4;
        /// <summary>
        /// Decodes a received SNMP V3 message
        /// </summary>
        /// <returns>true - packet decoded successfully
        ///				false - error decoding packet</returns>
        internal bool DecodeV3()
        {
            // Any exception thrown while parsing a malformed packet is logged together with a dump
            // of the packet bytes and turned into false, so callers only ever see true or false.
            try
            {
                return DecodeV3_Internal();
            }
            catch (Exception e)
            {
                if(SNMPLog.IsLogEnabled("Error"))
                    SNMPLog.LogMessage("Error", 
                        String.Format("Request::DecodeV3 got a bad packet (Exception) {0} - Packet bytes follow:", e.Message ));
                if(SNMPLog.IsLogEnabled("Error"))
                    SNMPLog.LogMessage("Error", SNMPUtility.OutputBuffer(buffer));
            }
            return false;
        }

        private bool DecodeV3_Internal()
        {
            // Decodes in place on the shared buffer object, so CurrentPos and, when privacy is on,
            // the bytes themselves change during the parse.
            if (buffer == null)
                throw new InvalidOperationException("Internal buffer cannot be null");

            ByteBuffer b = buffer;

            b.CurrentPos = 0;
            int iBufferSize = b.DataSize;

            if (b[b.CurrentPos++] != SNMPLib.SEQ)
            {
                if(SNMPLog.IsLogEnabled("Error"))
                    SNMPLog.LogMessage("Error", "DecodeV3() invalid packet format!");
                return false;
            }

            // LenFromBytes moves CurrentPos past the length bytes. A declared length larger than
            // what follows means a truncated packet, so parsing stops before any field is read.
            int iLen = SNMPUtility.LenFromBytes(ref b);
            if (iLen > (iBufferSize - b.CurrentPos))
            {
                if(SNMPLog.IsLogEnabled("Error"))
                    SNMPLog.LogMessage("Error", 
                        "DecodeV3 Error: Encoded len is greater than actual data size");
                error = 31020;
                return false;
            }
			
            VersionTLV.SetContentsFromBuffer(ref b);
            // The next reads take msgID and the other header fields directly, so this call steps
            // over the header of the msgGlobalData sequence.
            SNMPUtility.SkipSequence(ref b);

            v3Fields.MsgID.SetContentsFromBuffer( ref b );
            v3Fields.MaxSize.SetContentsFromBuffer( ref b );
            v3Fields.Flags.SetContentsFromBuffer( ref b );
            v3Fields.SecurityModel.SetContentsFromBuffer( ref b );

            // Two header steps follow: one for the OCTET STRING that wraps the security parameters
            // and one for the USM sequence inside it, so the reads below land on the engine ID.
            SNMPUtility.SkipSequence( ref b );
            SNMPUtility.SkipSequence( ref b );

            ///
            /// Decode secparms data
            ///
            v3Fields.SecParms.AuthEngineID.SetContentsFromBuffer( ref b );
            v3Fields.SecParms.AuthEngineBoots.SetContentsFromBuffer( ref b );
            v3Fields.SecParms.AuthEngineTime.SetContentsFromBuffer( ref b );
            v3Fields.SecParms.UserName.SetContentsFromBuffer( ref b );
            v3Fields.SecParms.AuthParams.SetContentsFromBuffer( ref b );


            // An empty flags field counts as 0, which means no authentication and no privacy
            // checks are applied.
            byte flags = 0;
            if (v3Fields.Flags.DataBuffer.DataSize > 0)
                flags = v3Fields.Flags.DataBuffer.Buffer[0];

            if ((flags & AUTH_BIT) != 0)
            {
                // The check runs before PrivacyParams is read. VerifyAuthParams works on a copy of
                // the buffer, so it does not move CurrentPos in b.
                if (!VerifyAuthParams(b))
                {
                    if(SNMPLog.IsLogEnabled("Error"))
                        SNMPLog.LogMessage("Error", 
                            "DecodeV3 Error, AuthParams are not correct");
                    return false;
                }
            }

            v3Fields.SecParms.PrivacyParams.SetContentsFromBuffer( ref b );

            // DecryptPDU moves CurrentPos and writes the plaintext at the start of the encrypted
            // field. Restoring this saved position lets the scopedPDU parse continue on the
            // decrypted bytes, and on the original bytes when privacy is off.
            int iPrivPos = b.CurrentPos;

            if ((flags & PRIV_BIT) != 0)
            {
                if (!DecryptPDU(b))
                {
                    error = 31219;
                    return false;
                }
            }
            b.CurrentPos = iPrivPos;
			
            // Steps inside the scopedPDU sequence so that the context engine ID, context name and
            // PDU can be read in order.
            SNMPUtility.SkipSequence( ref b );

            v3Fields.ContextEngineID.SetContentsFromBuffer( ref b );
            v3Fields.ContextName.SetContentsFromBuffer( ref b );

            PDU.SetContentsFromBuffer( ref b );

            // Only a report may come below the session's security level (RFC 3412): an
            // unauthenticated response on an authenticated session is refused.
            if ((flags & AUTH_BIT) == 0 && ((byte)session.Flags & AUTH_BIT) != 0 &&
                session.State != SNMPv3SessionState.Init && PDU.Type == SNMPPDUType.Response)
            {
                if(SNMPLog.IsLogEnabled("Error"))
                    SNMPLog.LogMessage("Error", 
                        "DecodeV3 Error, AuthParams are not correct");
                error = 31211;
                return false;
            }

            // A field that is missing or empty leaves its value at 0. The discovery logic below
            // treats boots 0 together with time 0 as "no time information sent".
            uint engineTime =0;
            uint engineBoots = 0;
            if (v3Fields.SecParms.AuthEngineTime.StringValue.Length > 0)
                engineTime = (uint)v3Fields.SecParms.AuthEngineTime.NumberValue;
            if (v3Fields.SecParms.AuthEngineBoots.StringValue.Length > 0)
                engineBoots = (uint)v3Fields.SecParms.AuthEngineBoots.NumberValue;
			
            //
            // Handle discovery
            // 
            if (session.State == SNMPv3SessionState.Init)
            {
                //
                // We should have gotten the snmpEngineID
                //
                if (v3Fields.SecParms.AuthEngineID.HexValue.Length <= 0)
                {
                    if(SNMPLog.IsLogEnabled("Error"))
                        SNMPLog.LogMessage("Error", 
                            "DecodeV3 Error: Packet did not contain EngineID");
                    session.State = SNMPv3SessionState.DiscoveryFailed;
                    CheckForSNMPv3Error();
                    return false;
                }
                // Keeps the agent's engine IDs in the session. SessionToV3Fields copies them into
                // later requests and uses the engine ID when it localizes keys from passwords.
                session.SNMPEngineID = v3Fields.SecParms.AuthEngineID.HexValue; 
                session.ContextEngineID = v3Fields.ContextEngineID.HexValue;

                if (((byte)session.Flags & AUTH_BIT) != 0)
                {
                    // Stores the received boots and time both in the session and in this request's
                    // fields, so anything built from this request right away already has them.
                    v3Fields.SecParms.AuthEngineBoots.NumberValue = session.EngineBoots = engineBoots;
                    v3Fields.SecParms.AuthEngineTime.NumberValue = session.EngineTime = engineTime;

                    // The agent has sent us no time info, it is non-time-sync capable and we need to 
                    // send one more query to get the time from it. 
                    if (engineBoots == 0 && engineTime == 0)
                    {
                        // An agent that reports no boots and no time needs one more round trip.
                        // The Init2 branch below completes discovery on that next reply.
                        session.State = SNMPv3SessionState.Init2;
                    }
                    else
                    {
                        session.State = SNMPv3SessionState.DiscoveryComplete;
                        // Discovery varbinds that come back with the reply are cleared so the
                        // caller does not see them as results.
                        PDU.ClearVarBinds();        // If the discovery varbinds are sent along, clear them on the client side
                        // Records the local clock in seconds when the engine time was received.
                        // SessionToV3Fields later adds the difference to EngineTime.
                        session.LocalTime = (uint)TimeSpan.FromTicks(DateTime.Now.Ticks).TotalSeconds;
                    }
                }
                else
                {
                    // Without authentication no time window is needed, so the first reply is
                    // enough to finish discovery.
                    session.State = SNMPv3SessionState.DiscoveryComplete;
                    PDU.ClearVarBinds();
                }
                // The discovery reply returns success here; the error-OID scan runs only on the
                // failure path above.
                return true;
            }
            // This is the second discovery reply. A varbind carrying one of the error OIDs means
            // the agent answered with an error report and not with timing data.
            if (session.State == SNMPv3SessionState.Init2)
            {
                // If we have not updated all of the data, then this is an indication 
                // that the target has received the discovery response and is responding 
                // with a template error message
                if (CheckForSNMPv3Error())
                {
                    // Host return an error message while we were attempt to obtain time 
                    // notification information
                    session.State = SNMPv3SessionState.DiscoveryFailed;
                    return false;
                }
                session.State = SNMPv3SessionState.DiscoveryComplete;
                PDU.ClearVarBinds();

                // From this point the session holds the agent's boots and time together with the
                // local reference time, which the next SessionToV3Fields call uses to compute the
                // current engine time.
                if (((byte)session.Flags & AUTH_BIT) != 0)
                {
                    session.LocalTime = (uint)TimeSpan.FromTicks(DateTime.Now.Ticks).TotalSeconds;
                    session.EngineBoots = engineBoots;
                    session.EngineTime = engineTime;
                }
            }
            else if (session.State == SNMPv3SessionState.DiscoveryComplete)
            {
                // engine boots == 0 && engine time == 0, this means the agent sent us 
                // no discovery information we require to continue.
                if (engineTime == 0 && engineBoots == 0)
                {
                    // In the completed state, a reply with neither boots nor time cannot keep the
                    // session in sync, so the session is marked failed and Error is filled from
                    // any error OID in the reply.
                    if(SNMPLog.IsLogEnabled("Error"))
                        SNMPLog.LogMessage("Error", 
                            "DecodeV3 Error: State Init2 and did not get time sync info!");
                    session.State = SNMPv3SessionState.DiscoveryFailed;
                    CheckForSNMPv3Error();
                    return false;
                }

                // An error report here is also treated as a discovery failure, so later requests
                // see the DiscoveryFailed state.
                if (CheckForSNMPv3Error())
                {
                    session.State = SNMPv3SessionState.DiscoveryFailed;
                    return false;
                }
                // A normal authenticated reply resynchronises the stored engine clock each time,
                // which keeps outgoing engine times close to the agent's.
                if (((byte)session.Flags & AUTH_BIT) != 0)
                {
                    session.LocalTime = (uint)TimeSpan.FromTicks(DateTime.Now.Ticks).TotalSeconds;
                    session.EngineBoots = engineBoots;
                    session.EngineTime = engineTime;
                }
            }
            return true;
        }
		
        /// <summary>
        /// Scans the PDU varbinds for the listed OIDs. The first match sets the error code paired
        /// with it and stops the scan; the second OID only counts once the session is
        /// DiscoveryComplete. The result is true whenever Error is nonzero, including when it was
        /// set before this call.
        /// </summary>
        private bool CheckForSNMPv3Error()
        {
            string sErrors = "1.3.6.1.6.3.15.1.1.1.0|1.3.6.1.6.3.15.1.1.2.0|1.3.6.1.6.3.15.1.1.3.0|" +
                "1.3.6.1.6.3.15.1.1.4.0|1.3.6.1.6.3.15.1.1.5.0|1.3.6.1.6.3.15.1.1.6.0|1.3.6.1.2.1.11.6.0";

            for (int i = 0; i < pdu.VarBinds.Count; i++)
            {
                VarBind vb = pdu.VarBinds[i];
                // A containment test against the joined list comes first; the exact comparisons
                // below then pick the code for that OID.
                if (sErrors.Contains(vb.Object.StringValue))
                {
                    if (vb.Object.StringValue.CompareTo("1.3.6.1.6.3.15.1.1.1.0") == 0)
                    {
                        error = 31214;
                        break;
                    }
                    else if ((vb.Object.StringValue.CompareTo("1.3.6.1.6.3.15.1.1.2.0") == 0)&&
                                (session.State == SNMPv3SessionState.DiscoveryComplete))
                    {
                        error = 31215;
                        break;
                    }
                    else if (vb.Object.StringValue.CompareTo("1.3.6.1.6.3.15.1.1.3.0") == 0)
                    {
                        error = 31216;
                        break;
                    }
                    else if (vb.Object.StringValue.CompareTo("1.3.6.1.6.3.15.1.1.4.0") == 0)
                    {
                        error = 31217;
                        break;
                    }
                    else if (vb.Object.StringValue.CompareTo("1.3.6.1.6.3.15.1.1.5.0") == 0)
                    {
                        error = 31218;
                        break;
                    }
                    else if (vb.Object.StringValue.CompareTo("1.3.6.1.6.3.15.1.1.6.0") == 0)
                    {
                        error = 31219;
                        break;
                    }
                    else if (vb.Object.StringValue.CompareTo("1.3.6.1.2.1.11.6.0") == 0)
                    {
                        error = 31033;
                        break;
                    }
                }
            }
            return error != 0 ? true : false;
        }

        /// <summary>
        /// used for debugging encode and decode
        /// </summary>
        internal bool TestV3Decode(byte[] buffer, SNMPAuth authType, string authPwd, 
                                    SNMPEncryption encType, string EncPwd)
        {
            return true;
        }

        /// <summary>
        /// Verifies the authentication digest of a received SNMP V3 message
        /// </summary>
        /// <param name="bufIn">the received packet</param>
        /// <returns>true - digest matches
        ///				false - digest missing or not correct</returns>
        internal bool VerifyAuthParams(ByteBuffer bufIn)
        {
            // Works on a copy so the received packet keeps its digest and position. It finds
            // authParams, reads the received digest, zeros those bytes in the copy, recomputes the
            // HMAC over the whole message and compares the leading bytes. For example, a 12-byte
            // received digest is compared against the first 12 bytes of a 16-byte HMAC.
            if (bufIn == null)
                throw new ArgumentNullException();

            ByteBuffer bufCopy = new ByteBuffer(bufIn);
            int iPos = FindV3PacketField(bufCopy, V3FieldEnum.feAuthParams);
            if (iPos == 0)
            {
                error = 31020;
                return false;
            }

            // Skip the tag and read the length of the digest
            iPos++;
            int iLenBytes = 0;
            // LenFromBytes reads the length at iPos and moves iPos to the first digest byte, which
            // is where the copy and the blanking below start.
            int iDigestLen = SNMPUtility.LenFromBytes(ref bufCopy, ref iPos, ref iLenBytes);
            ByteBuffer bufReceived = new ByteBuffer(iDigestLen);
            bufReceived.CopyIntoBuffer(bufCopy.Buffer, iPos, iDigestLen);

            // Blank out the digest in the copy so that it can be computed again
            byte[] bZeros = new byte[iDigestLen];
            System.Buffer.BlockCopy(bZeros, 0, bufCopy.Buffer, iPos, iDigestLen);

            // Uses the session's localized auth key, so this needs a completed key setup; an empty
            // or missing result counts as a digest failure.
            ByteBuffer bufComputed = CreateAuthDigest(bufCopy, session.AuthKey, session.AuthType);
            if (bufComputed == null || bufComputed.DataSize == 0)
            {
                error = 31211;
                return false;
            }

            // Digests shorter than 12 bytes, or longer than the computed HMAC, are rejected before
            // any comparison.
            if (iDigestLen < 12 || iDigestLen > bufComputed.DataSize ||
                SNMPUtility.CompareBuffers(bufComputed.Buffer, bufReceived.Buffer, iDigestLen) != 0)
            {
                error = 31211;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the offset of a v3 header field by walking the numbered fields from the start of
        /// the message. Positions 2, 7 and 8 are constructed values that are entered with
        /// SkipSequence, and the others are skipped whole. Offset 0 signals failure, and the
        /// caller's CurrentPos is restored on success.
        /// </summary>
        private static int FindV3PacketField(ByteBuffer buf, V3FieldEnum pktField)
        {
            int iRetVal = 0;
            int iSavePos = buf.CurrentPos;
            
            buf.CurrentPos = 0;
            try
            {
                int iEnd = 0;

                // This is the beginning SEQ field
                if (buf[buf.CurrentPos++] != SNMPLib.SEQ)
                    return iRetVal;

                // Turns the content length into the end offset of the message by adding the header
                // size already read. A message that claims more bytes than the buffer holds fails.
                iEnd = SNMPUtility.LenFromBytes(ref buf); 
                iEnd += buf.CurrentPos;

                if (iEnd > buf.GetDataSize())
                    return iRetVal;

                // Move along to the field we care about
                for (int i = 1; i < (int)pktField; i++)
                {
                    // Stops early when the walk has passed the end of the message; the position
                    // reached so far is then returned.
                    if (buf.CurrentPos > iEnd)
                        break;

                    if (i == 2 || i == 7 || i == 8)
                        SNMPUtility.SkipSequence(ref buf);
                    else
                        SNMPUtility.SkipTLV(ref buf);
                }
            }
            catch (Exception) { 
                return 0; 
            }

            iRetVal = buf.CurrentPos;
            buf.CurrentPos = iSavePos;
            return iRetVal;
        }

        /// <summary>
        /// Decryts a packet 
        /// </summary>
        /// <returns>True if success, false if decryption failed</returns>
        private bool DecryptPDU( ByteBuffer b)
        {
            //
            // Extract protected data field
            //
            if (b == null)
                throw new ArgumentNullException("Internal buffer is null");
            // Decrypts the encryptedPDU OCTET STRING in place. The ciphertext is read from its
            // TLV, decrypted with the session's privacy key and an IV built from this message's
            // fields, and written back over the same region starting at its tag.
            if (session == null)
                throw new InvalidOperationException("session is NULL!");

            
            // An offset of 0 means the packet layout could not be walked as far as the encrypted
            // field.
            int iLoc = FindV3PacketField(b, V3FieldEnum.feScopedPDUSeq);
            if (iLoc == 0)
            {
                if(SNMPLog.IsLogEnabled("Error"))
                    SNMPLog.LogMessage("Error", 
                        "Unable to find the Encrypted PDU section in packet!");
                return false;
            }
        

            // Obtain key to decrypt with
            ByteBuffer bufPrivKey = SNMPUtility.HexStringToByteBuffer(session.EncKey);
            // The salt from privacyParameters must be at least DES_KEYLEN bytes, because both IV
            // builders read that many bytes from it.
            if (v3Fields.SecParms.PrivacyParams.DataBuffer.DataSize < SNMPEncryption.DES_KEYLEN)
            {
                error = 31212;
                return false;
            }

            // Extract the encrypt portion of the packet to operate on
            TLV tlv = new TLV();
            // Reads the whole OCTET STRING at iLoc; its data buffer is the ciphertext that gets
            // decrypted.
            b.CurrentPos = iLoc;
            tlv.SetContentsFromBuffer( ref b );

            // Decrypt the actual encryted blob
            ByteBuffer bufDecryptedBlob = null;
            int iSize = tlv.DataBuffer.DataSize;
            
            if (session.PrivType == SNMPPriv.DES )
            {
                // If the encrypted key isn't a multiple of 8, then there's a problem...
                if (tlv.DataBuffer.DataSize % 8 != 0)
                {
                    error = 31213;
                    return false;
                }
                // The DES IV mixes the salt with part of the privacy key, so the same key buffer
                // has to be passed to both calls.
                ByteBuffer bufIV = BuildIV(SNMPPriv.DES, bufPrivKey);
                if (!SNMPEncryption.DES56(out bufDecryptedBlob, tlv.DataBuffer, bufIV, bufPrivKey, false))
                {
                    if(SNMPLog.IsLogEnabled("Error"))
                        SNMPLog.LogMessage("Error", 
                            "Error decrypting DES blob.");
                    error = 31213;
                    return false;
                }
            }
            else if (session.PrivType == SNMPPriv.AES || session.PrivType == SNMPPriv.AES192 || 
                     session.PrivType == SNMPPriv.AES256)
            {
                // The AES IV comes from the engine boots, engine time and salt fields that were
                // already decoded from this packet, so they must be read before this call.
                ByteBuffer bufIV = BuildIV(SNMPPriv.AES, null);
                if (!SNMPEncryption.AES(out bufDecryptedBlob, tlv.DataBuffer, bufIV, bufPrivKey, false, session.PrivType))
                {
                    if(SNMPLog.IsLogEnabled("Error"))
                        SNMPLog.LogMessage("Error", 
                            "Error decrypting AES blob.");
                    error = 31213;
                    return false;
                }
            }

            // We now have a decrypted blob, lets append it to our packet 
            // so we have an encoded packet.
            System.Buffer.BlockCopy(bufDecryptedBlob.Buffer, 0, b.Buffer, iLoc, iSize);
            // The plaintext now starts at iLoc, where the OCTET STRING tag was, so
            // DecodeV3_Internal resumes at that same position and finds the scopedPDU sequence.
            return true;
        }

        /// <summary>
        /// Encrypts a packet
        /// </summary>
        /// <param name="bufIn"></param>
        /// <returns></returns>
        /// <remarks>DES - for des, bufPrivKey must be SNMPEncryption.DES_KEYLEN bytes long.</remarks>
        private bool EncryptPDU(ref ByteBuffer bufIn)
        {
            // Replaces everything from the scopedPDU to the end of the message with an OCTET
            // STRING holding its ciphertext, then rewrites the outer SEQ length to match. When the
            // scopedPDU offset cannot be found, the buffer is left unchanged and true is still
            // returned.
            bool bRetVal = false;

            //
            // First lets find the offset of the data we need to encrypt for the packet
            //
            int iLoc = FindV3PacketField(bufIn, V3FieldEnum.feScopedPDUSeq);
            ByteBuffer bufPrivKey = null, bufEncryptedBlob = null;

            if (iLoc > 0)
            {
                //
                // Okay, iLoc indicates the position of the data we need to encrypt, lets 
                // save it off in a buffer.
                // 
                bufIn.CurrentPos = iLoc;
                // Copies from the scopedPDU offset to the end of the data, which is the plaintext
                // that gets encrypted.
                ByteBuffer bufToEncrypt = new ByteBuffer(bufIn.RemainingDataSize);
                bufToEncrypt.CopyIntoBuffer(bufIn.Buffer, bufIn.CurrentPos, bufIn.RemainingDataSize);
 
                //
                // Lets encrypt 
                //
                if (session.EncKey.Length > 0)
                    bufPrivKey = SNMPUtility.HexStringToByteBuffer(session.EncKey);

                // DES needs a key buffer both for the cipher and for its IV; without a key this
                // branch is skipped.
                if (session.PrivType == SNMPPriv.DES && bufPrivKey != null)
                {
                    ByteBuffer bufIV = BuildIV(SNMPPriv.DES, bufPrivKey);
                    if (!SNMPEncryption.DES56(out bufEncryptedBlob, bufToEncrypt, bufIV, bufPrivKey, true))
                    {

                        if(SNMPLog.IsLogEnabled("Error"))
                            SNMPLog.LogMessage("Error", 
                                "Unable to encrypt PDU with DES");

                        Error = 31224;
                        return false;
                    }
                }
                else if (session.PrivType == SNMPPriv.AES || session.PrivType == SNMPPriv.AES192 || 
                         session.PrivType == SNMPPriv.AES256)
                {
                    ByteBuffer bufIV = BuildIV(SNMPPriv.AES, null);
                    if (!SNMPEncryption.AES(out bufEncryptedBlob, bufToEncrypt, bufIV, bufPrivKey, true, session.PrivType))
                    {
                        if(SNMPLog.IsLogEnabled("Error"))
                            SNMPLog.LogMessage("Error", 
                                "Unable to encrypt PDU with AES");
                        Error = 31224;
                        return false;
                    }
                }

                // 
                // Now we have an encrypted packet, lets remove the existing encrypted object
                // and replace it with our newly encrypted object.
                //
                TLV tlv = new TLV();
                // The ciphertext is wrapped as an OCTET STRING, the form used for the encrypted
                // scopedPDU.
                tlv.SetDataBufferAndEncode(bufEncryptedBlob, SNMPValueTypeASN.ASN_OCTETSTRING);

                //
                // Append Encoded length of current crap in buffer
                // 
                bufIn.DataSize = iLoc;
                // Cutting DataSize back to iLoc drops the plaintext before the wrapped ciphertext
                // is appended, so the data now ends with the encrypted field.
                tlv.AppendEncodedData(ref bufIn);
                
                // Reads the existing outer length field just after the SEQ tag at offset 0;
                // iCurLen receives that field's size in bytes.
                bufIn.CurrentPos = 1;
                int iCurLen = 0;
                SNMPUtility.LenFromBytes(ref bufIn, ref bufIn.CurrentPos, ref iCurLen);
                int iBytesNeeded = SNMPUtility.BytesToEncodeLen(bufIn.DataSize-1+iCurLen);
                // Ciphertext is usually longer than the plaintext. If the new length needs more
                // bytes than the old field, for example when the content grows past 127 bytes and
                // needs BER long form, the tag and length are removed and a new header is put in
                // front. Otherwise the new length overwrites the old one in place.
                if (iBytesNeeded > iCurLen)
                {
                    bufIn.TrimData(1+iCurLen, false);
                    byte[] bResult = SNMPUtility.EncodeLen(bufIn.DataSize);
                    if (bResult != null)
                    {
                        bufIn.PrefixToBuffer(bResult, bResult.Length);
                        bufIn.PrefixToBuffer(SNMPLib.SEQ);
                    }                    
                }
                else
                {
                    ByteBuffer bufLen = new ByteBuffer(
                        SNMPUtility.EncodeLen(bufIn.DataSize-(1+iCurLen)));
                    System.Buffer.BlockCopy(bufLen.Buffer, 0, bufIn.Buffer, 1, bufLen.DataSize);
                }
            }
            // Reached both after a successful encryption and when the scopedPDU offset was not
            // found.
            bRetVal = true;
            return bRetVal;
        }

        /// <summary>
        /// Creates an IV based on current engine time and boots and the given privacy key
        /// </summary>
        /// <param name="bufPrivKey">The key to use the IV for.</param>
        /// <returns>The iv or empty buffer if failure.</returns>
        internal ByteBuffer BuildIV(SNMPPriv privType, ByteBuffer bufPrivKey)
        {
            // Returns an empty buffer for types it does not handle and for DES without a key. Both
            // branches read the salt from PrivacyParams, so SessionToV3Fields or DecodeV3 must
            // fill it first.
            ByteBuffer bufRetVal = new ByteBuffer();

            if (privType == SNMPPriv.AES || privType == SNMPPriv.AES192 || privType == SNMPPriv.AES256)
            {
                bufRetVal = new ByteBuffer(SNMPEncryption.AES_BLOCKLEN);

                ByteBuffer b = v3Fields.SecParms.AuthEngineBoots.DataBuffer;
                int iSize = b.DataSize;
                // Boots are right-aligned big-endian in bytes 0–3 of the IV. For example, boots
                // encoded as the single byte 0x05 give iPos 3, so the IV starts 00 00 00 05.
                int iPos = 4 - Math.Min(iSize, 4);
                System.Buffer.BlockCopy(b.Buffer, 0, bufRetVal.Buffer, iPos, iSize);

                b = v3Fields.SecParms.AuthEngineTime.DataBuffer;
                iSize = b.DataSize;
                // Engine time is right-aligned in the same way into bytes 4–7.
                iPos = 8 - Math.Min(iSize, 4);
                System.Buffer.BlockCopy(b.Buffer, 0, bufRetVal.Buffer, iPos, iSize);

                // The 8-byte salt fills IV bytes 8–15, which completes the 16-byte AES block.
                System.Buffer.BlockCopy(
                    v3Fields.SecParms.PrivacyParams.DataBuffer.Buffer, 
                    0, bufRetVal.Buffer, 8, 8);

                // Set the buffer to the correct length
                bufRetVal.DataSize = SNMPEncryption.AES_BLOCKLEN;
            }
            else if (privType == SNMPPriv.DES && bufPrivKey != null)
            {
                ByteBuffer bufPrivParms = v3Fields.SecParms.PrivacyParams.DataBuffer;

                bufRetVal = new ByteBuffer(SNMPEncryption.DES_KEYLEN);
                // The DES IV is each salt byte XORed with bytes 8–15 of the privacy key, so the
                // key buffer must be at least 16 bytes long.
                for (int i = 0; i < SNMPEncryption.DES_KEYLEN; i++)
                    bufRetVal.Buffer[i] = (byte)(bufPrivParms.Buffer[i] ^ bufPrivKey.Buffer[i+8]);
                bufRetVal.DataSize = SNMPEncryption.DES_KEYLEN;
            }
            return bufRetVal;
        }

        /// <summary>
        /// Builds the auth digest based on the auth string and data given
        /// </summary>
        /// <param name="buffer">data to authenticate</param>
        /// <param name="hexString">hex representation of the auth string</param>
        /// <returns>the digest.</returns>

        internal static ByteBuffer CreateAuthDigest(ByteBuffer buffer, string hexString, SNMPAuth authType)
        {

            // Converts the hex key to bytes and runs the HMAC only when the key has at least 16
            // bytes. A shorter key yields an empty buffer, which Encode (DataSize > 11) and
            // VerifyAuthParams (DataSize == 0) both treat as failure.
            if (buffer == null)
                throw new ArgumentNullException("buffer");
            if (hexString == null)
                throw new ArgumentNullException("hexString");
            if (buffer.DataSize == 0)
                throw new ArgumentException("buffer.DataSize == 0");
            if (hexString.Length == 0)
                throw new ArgumentException("hexString.Length == 0");

            ByteBuffer bufAuthKey = SNMPUtility.HexStringToByteBuffer(hexString);
            ByteBuffer bufDigest = new ByteBuffer();

            if (bufAuthKey.DataSize > 15)
            {
                SNMPEncryption.HMAC(out bufDigest, buffer, bufAuthKey, authType);
            }
            return bufDigest;
        }
		
        /// <summary>
        /// Encodes a Version 3 Packet
        /// </summary>
        /// <returns></returns>
        ByteBuffer EncodeV3()
        {
            // Builds the v3 message in two passes. First it adds up the encoded sizes from the
            // innermost part outward, so each SEQ length is known; then it appends the fields from
            // the outside in, writing those saved lengths.
            int iSize = 0;
            int iPacketLength = 0;
            ByteBuffer bufPacket = null;
            int iMsgLenOffset = 0, iSecParmLenOffset = 0, iFullPduLenOffset =0;

            if (v3Fields == null)
            {
                v3Fields = new CVersion3Fields();
            }

            //
            // First update the V3 fields from the information in the V3Session object;
            //
            if (!SessionToV3Fields())
                return null;

            // First we will encode the MsgID.  Since their seems to be no way around 
            // having SEQ tags, yet we need to know the full length of the packet 
            // without the TLVEncoded version, we encode these first.  From that 
            // information, we can encode a packet which we won't return until it's 
            // finished, and we can add in the pkt size and msgsize lengths in there.	
            v3Fields.MsgID.NumberValue = requestID;
            // Starts the tally with the scopedPDU content: the PDU, the context name and the
            // context engine ID.
            iPacketLength = pdu.EncodePDU();
            iPacketLength += v3Fields.ContextName.EncodeTLV();
            iPacketLength += v3Fields.ContextEngineID.EncodeTLV();

            // Saves the scopedPDU content length, which is written later as that SEQ's length.
            iFullPduLenOffset = iPacketLength;
            // Adds one tag byte and the BER length bytes. For example, 100 content bytes take a
            // one-byte length, giving 102 in total.
            iPacketLength += 1 + SNMPUtility.BytesToEncodeLen(iPacketLength);

            //
            // Encode Secparms
            //
            iPacketLength += v3Fields.SecParms.Encode();


            // Save offset for writing missing characters later and encode the 
            // other fields
            iSecParmLenOffset = iPacketLength;
            iPacketLength += v3Fields.SecurityModel.EncodeTLV();
            iPacketLength += v3Fields.Flags.EncodeTLV();
            iPacketLength += v3Fields.MaxSize.EncodeTLV();
            iPacketLength += v3Fields.MsgID.EncodeTLV();
			
            iSize = iPacketLength - iSecParmLenOffset;
            iPacketLength += 1 + SNMPUtility.BytesToEncodeLen(iSize);

            
            //
            // At this point, everything else is encoded, start assembling the final ByteBuffer.
            //
            VersionTLV.SetValueAndType(version.ToString(), SNMPValueType.INTEGER);
            // Refreshes VersionTLV from version, so a changed version is what gets encoded.
            iPacketLength += VersionTLV.EncodeTLV();

            // Save offset to write missing chars later
            iMsgLenOffset = iPacketLength;
            iPacketLength += 1 + SNMPUtility.BytesToEncodeLen(iPacketLength);
			
            //
            // Create the packet buffer, we should know the exact lengths now
            //
            bufPacket = new ByteBuffer(iPacketLength);

            // Add SEQ for the entire packet and append the version to the packet
            bufPacket.AppendToBuffer(SNMPLib.SEQ);
            // Writes the saved outer content length after the first SEQ tag, before any content is
            // appended.
            SNMPUtility.AppendEncodedLen(ref bufPacket, iMsgLenOffset);
            VersionTLV.AppendEncodedData(ref bufPacket);

            // Add the SEQ for the message info and append the encoded fields
            bufPacket.AppendToBuffer(SNMPLib.SEQ);
            SNMPUtility.AppendEncodedLen(ref bufPacket, iSize);
            // The fields are appended in header order (msgID, maxSize, flags, securityModel). They
            // were tallied in the reverse order, which gives the same total.
            v3Fields.MsgID.AppendEncodedData(ref bufPacket);
            v3Fields.MaxSize.AppendEncodedData(ref bufPacket);
            v3Fields.Flags.AppendEncodedData(ref bufPacket);
            v3Fields.SecurityModel.AppendEncodedData(ref bufPacket);
            
            v3Fields.SecParms.AppendEncodedData(ref bufPacket);

            // Opens the scopedPDU sequence. EncryptPDU later looks for this position when it
            // replaces the tail with ciphertext.
            bufPacket.AppendToBuffer(SNMPLib.SEQ);
            SNMPUtility.AppendEncodedLen(ref bufPacket, iFullPduLenOffset);

            v3Fields.ContextEngineID.AppendEncodedData(ref bufPacket);
            v3Fields.ContextName.AppendEncodedData(ref bufPacket);

            this.pdu.AppendEncodedData(ref bufPacket);
            return bufPacket;
        }

        /// <summary>
        /// Decodes a received Version1 or Version 2 packet
        /// </summary>
        /// <returns>true - success, 
        ///				false - failure</returns>
        internal bool Decode()
        {
            // Parses a v1/v2c message from Buffer, starting at offset 0: the outer SEQ, then
            // version, community and PDU. Both the version and the community string are copied
            // into the request.
            try
            {
                if (buffer == null)
                {
                    if(SNMPLog.IsLogEnabled("Error"))
                        SNMPLog.LogMessage("Error", "Request::Decode() buffer is null!");
                    return false;
                }

                buffer.CurrentPos = 0;

                if (buffer[buffer.CurrentPos++] != SNMPLib.SEQ)
                {
                    if(SNMPLog.IsLogEnabled("Error"))
                    {
                        SNMPLog.LogMessage("Error", 
                            "Request::Decode got a bad packet (no SEQ) - Packet bytes follow:");
                        SNMPLog.LogMessage("Error", SNMPUtility.OutputBuffer(buffer));
                    }
                    return false;
                }

                // This is the declared content length, not an end position. The parse goes on only
                // when at least that many bytes remain after the header.
                int iEndPos = SNMPUtility.LenFromBytes(ref buffer);
                if (buffer.RemainingDataSize >= iEndPos)
                {
                    VersionTLV.SetContentsFromBuffer(ref buffer);
                    // Decoded replies overwrite the request's version and community with what the
                    // peer sent.
                    version = (int)VersionTLV.NumberValue;

                    CommunityTLV.SetContentsFromBuffer(ref buffer);
                    community = CommunityTLV.StringValue;

                    PDU.SetContentsFromBuffer(ref buffer);
                }
                else
                {
                    error = 31020;
                    return false;
                }
            }
            catch (Exception e)
            {
                if(SNMPLog.IsLogEnabled("Error"))
                    SNMPLog.LogMessage("Error", 
                        String.Format("Request::Decode got a bad packet (Exception) {0} - Packet bytes follow:", e.Message ));
                if(SNMPLog.IsLogEnabled("Error"))
                    SNMPLog.LogMessage("Error", SNMPUtility.OutputBuffer(buffer));
                return false;
            }
            return true;
        }
		
        /// <summary>
        /// Sets the inputted request to be defaults if it is not set by the user
        /// </summary>
        internal static void FillDefaultFields( Request r )
        {
            // Fill in all the defaults
            if( r.version == RequestNotSets.Version )
                r.version = RequestDefaults.Version;

            // Replaces each setting still at its RequestNotSets sentinel with the matching
            // RequestDefaults value. Settings the caller changed are kept, so calling this more
            // than once changes nothing further.
            if( r.port == RequestNotSets.Port )
                r.port = RequestDefaults.Port;
			
            if( r.trapTargetPort == RequestNotSets.TrapTargetPort )
                r.trapTargetPort = RequestDefaults.TrapTargetPort;

            if( r.sendingPort == RequestNotSets.SendingPort )
                r.sendingPort = RequestDefaults.SendingPort;

            if( r.timeout == RequestNotSets.Timeout )
                r.timeout = RequestDefaults.Timeout;

            if( r.retries == RequestNotSets.Retries )
                r.retries = RequestDefaults.Retries;

            if( r.appReqType == RequestNotSets.QueryType )
                r.appReqType = RequestDefaults.QueryType;
			
            if( r.version == RequestNotSets.Version )
                r.version = RequestDefaults.Version;

            if( r.maxReps == RequestNotSets.MaxReps )
                r.maxReps = RequestDefaults.MaxReps;

            if( r.nonRepeaters == RequestNotSets.NonRepeaters )
                r.nonRepeaters =  RequestDefaults.NonRepeaters;
        }
		
        /// <summary>
        /// fills in fields that are not set
        /// </summary>
        /// <param name="req"></param>
        internal void FillNonDefaultFields( Request req )
        {
            // Copies onto this request only the settings that were set on req: sentinels, empty
            // strings, a null IP, zero error and empty varbind lists are skipped. An exception
            // part way through is logged and swallowed, so the merge can stop partly applied.
            if( req == null)
                throw new ArgumentNullException();

            try
            {
                if( req.retries != RequestNotSets.Retries )
                    retries = req.retries;
				
                if( req.nonRepeaters != RequestNotSets.NonRepeaters )
                    nonRepeaters = req.nonRepeaters;

                if( req.maxReps != RequestNotSets.MaxReps )
                    maxReps = req.maxReps;

                if( req.error != 0 )
                    error = req.error;

                if( req.ip != null )
                    ip = req.ip;

                if( req.port != RequestNotSets.Port )
                    port = req.port;

                if( req.timeout != RequestNotSets.Timeout )
                    timeout = req.timeout;

                if( req.sendingPort != RequestNotSets.SendingPort )
                    sendingPort = req.sendingPort;
				
                if( req.walkOID.Length > 0 )
                    walkOID = req.walkOID;

                if( req.appReqType != RequestNotSets.QueryType )
                    appReqType = req.appReqType;

                if( req.nodeId.Length > 0 )        
                    nodeId = req.nodeId;

                if( req.community.Length > 0 )
                    community = req.community;

                if( req.version != RequestNotSets.Version )
                    version = req.version;
				
                // Reading req.PDU creates an empty PDU on req if it has none. A PDU with varbinds
                // replaces this one as a new copy.
                if( req.PDU.VarBinds.Count > 0 )
                    pdu = new PDU(req.PDU);

                if( req.userObject != null )
                    userObject = req.userObject;

                if( req.replyDelegate != null )
                    replyDelegate = req.replyDelegate;

                if( req.replyInterface != null )
                    replyInterface = req.replyInterface;

                // The session is adopted by reference and only when this request has none, so both
                // requests then drive the same discovery state.
                if( session == null && req.session != null )
                    session = req.session;
            }
            catch (Exception e)
            {
                if(SNMPLog.IsLogEnabled("Error"))
                    SNMPLog.LogMessage("Error", 
                        String.Format("Error setting default fields, {0}", e.Message));
            }
        }
        /// <summary>
        /// Takes the data in the V3session object and puts it into the Version
        /// 3 packet.
        /// </summary>
        public bool SessionToV3Fields()
        {
            // Fills the v3 header and security fields from the session before each encode. It
            // creates the session and v3 fields if they are missing, derives the flags, fills
            // engine IDs and keys, and writes a fresh salt and zero placeholder digest. It returns
            // false with Error set when a needed password or key is missing.
            if ( session == null )
                session = new CSession();
            if ( v3Fields == null )
                v3Fields = new CVersion3Fields();

            ///
            /// Set the flags
            /// 
            session.Flags = SNMPv3SecurityOption.noAuthNoPriv;
            // Privacy without authentication is not supported: with AuthType None the option stays
            // noAuthNoPriv whatever PrivType is.
            if ((session.AuthType != SNMPAuth.None))
            {
                if (session.PrivType != SNMPPriv.None)
                {
                    session.Flags = SNMPv3SecurityOption.authPriv;
                }
                else
                {
                    session.Flags = SNMPv3SecurityOption.authNoPriv;
                }
            }

            //
            // Setup engine ID - if there is one
            //
            if ( session.SNMPEngineID.Length > 0 )
            {
                v3Fields.SecParms.AuthEngineID.HexValue = session.SNMPEngineID;
                v3Fields.SecParms.AuthEngineID.StringValue = "";
            }

            // 
            // Update the contextEngineID
            //
            if ( session.ContextEngineID.Length > 0 )
            {
                // When no context engine ID is known, the authoritative engine ID is used in its
                // place.
                v3Fields.ContextEngineID.HexValue = session.ContextEngineID;
                v3Fields.ContextEngineID.StringValue = "";
            }
            else if ( session.SNMPEngineID.Length > 0 )
            {
                v3Fields.ContextEngineID.HexValue = session.SNMPEngineID;
                v3Fields.ContextEngineID.StringValue = "";
            }
            v3Fields.ContextName.StringValue = session.ContextName;
           
            //
            // Clear out previous values
            //
            v3Fields.Flags.StringValue = "";
            // Clearing these first keeps values from a previous encode of this request out of the
            // new packet.
            v3Fields.SecParms.AuthParams.StringValue = "";

            // The reportable bit is always set, so the agent can answer problems with a report
            // PDU. Discovery depends on those reports.
            byte bFlags = REPORTABLE_BIT;
            if (((byte)session.Flags & AUTH_BIT) != 0)
            {
                //
                // If we are in the first discovery step, we don't use authentication
                // 
                if (session.State != SNMPv3SessionState.Init)
                {
                    // During the first discovery step (Init) the packet goes out with only the
                    // reportable bit and no auth key is localized, because the engine ID needed
                    // for localization is not known yet.
                    bFlags = (byte)(REPORTABLE_BIT | AUTH_BIT);

                    // 
                    // Update localized password if readyToSend and anything was setup
                    //
                    if ( session.AuthKey.Length < 16 )
                    {
                        // A key shorter than 16 hex characters is treated as missing, and it is
                        // derived from the password together with the discovered engine ID.
                        if ( session.AuthPwd.Length > 0 )
                        {
                            session.AuthKey = SNMPUtility.PasswordToLocalizedKey(
                                session.AuthPwd, 
                                session.AuthType , 
                                session.SNMPEngineID,
                                false);
                            if ( session.AuthKey.Length == 0 )
                            {
                                error = 31224;
                                return false;
                            }
                        }
                        else
                        {
                            error = 31209;
                            return false;
                        }
                    }
                    
                    // Privacy is switched on only after discovery is complete, because the IV
                    // needs the agent's boots and time.
                    if( ((byte)session.Flags & PRIV_BIT) != 0 &&
                        session.State == SNMPv3SessionState.DiscoveryComplete)
                    {
                        bFlags = (byte)(REPORTABLE_BIT | AUTH_BIT | PRIV_BIT);

                        // 
                        // Update localized password if readyToSend and anything was setup
                        //
                        if (session.EncKey.Length < 16)
                        {
                            if (session.EncPwd.Length > 0)
                            {
                                session.EncKey = SNMPUtility.PasswordToLocalizedKey(
                                    session.EncPwd, session.AuthType, session.PrivType, session.SNMPEngineID);
                                if ( session.EncKey.Length == 0)
                                {
                                    error = 31224;
                                    return false;
                                }
                            }
                            else
                            {
                                error = 31210;
                                return false;
                            }
                        }

                        //
                        // Create a new salt value for the packet privacy parameters
                        //
                        ByteBuffer b;
                        // Each packet gets new random salt bytes; BuildIV takes them from
                        // PrivacyParams to form the IV.
                        SNMPEncryption.RNG(out b, SNMPEncryption.DES_KEYLEN);
                        v3Fields.SecParms.PrivacyParams.StringValue = "";
                        v3Fields.SecParms.PrivacyParams.HexValue = 
                            SNMPUtility.ByteBufferToHexString(b);
                    }

                    //
                    // Create the "blank" authentication value of 12 HEX 0's 
                    // This needs to be in the packet when sent so that the auth
                    // digest can be calculated for update later.
                    // 
                    v3Fields.SecParms.AuthParams.HexValue = "000000000000000000000000";
                }
                //
                // Update session time counter
                //
                session.EngineTime += (uint)TimeSpan.FromTicks(DateTime.Now.Ticks).TotalSeconds - session.LocalTime;
                // The engine time sent is the stored time plus the local seconds counted from
                // session.LocalTime to now, and it is written as decimal text into the boots and
                // time fields.
                v3Fields.SecParms.AuthEngineBoots.StringValue = session.EngineBoots.ToString();
                v3Fields.SecParms.AuthEngineTime.StringValue = session.EngineTime.ToString();
            }
            // Written as two hex digits. For example, an authPriv session after discovery gives
            // 4|1|2 = "07", while the same session in Init gives "04".
            v3Fields.Flags.HexValue = bFlags.ToString("x2");
            v3Fields.SecParms.UserName.StringValue = session.UserName;

            return true;
        }

        #region Snmp Types
        /// <summary>
        /// Sets the request type appropriately
        /// </summary>
        /// <returns>true on success, false on error</returns>
        internal bool SetRequestByte()
        {
            // Maps AppReqType to the wire PDU type and applies the side effects of each type. It
            // returns false with Error set when the request cannot be built as asked; types with
            // no case leave the PDU type unchanged.
            bool bRetVal = true;
            switch (appReqType)
            {
                case SNMPQueryType.Get:
                    PDU.Type = SNMPPDUType.Get;
                    break;
                case SNMPQueryType.GetNext:
                    PDU.Type = SNMPPDUType.GetNext;
                    break;
                case SNMPQueryType.Walk:
                    // A walk starts from exactly one OID, which is then stepped through with
                    // GetNext requests.
                    if (PDU.VarBinds.Count > 1)
                    {
                        // This shouldn't happen as the walk API only takes 1 obj id
                        error = 31207;
                        bRetVal = false;
                    }
                    // Keeps the root OID of the walk before later GetNext steps replace the
                    // varbind.
                    walkOID = PDU.VarBinds[0].Object.StringValue;
                    PDU.Type = SNMPPDUType.GetNext;
                    break;
                case SNMPQueryType.Set:
                    PDU.Type = SNMPPDUType.Set;
                    break;
                case SNMPQueryType.GetBulk:
                    PDU.Type = SNMPPDUType.GetBulk;
                    break;
                case SNMPQueryType.Trap:
                    PDU.Type = SNMPPDUType.Trap;
                    // Traps go to TrapTargetPort, so any Port value set earlier is replaced.
                    port = trapTargetPort;             // For send trap, we need the dest port to be taken from 
                    break;

                case SNMPQueryType.Discovery:
                    // Discovery always uses version 3 and a plain Get, and it resets the session
                    // to Init so that DecodeV3 takes its discovery path on the reply.
                    version = 3;
                    PDU.Type = SNMPPDUType.Get;
                    
                    if (Session == null)
                    {
                        error = 31208;      // Sessions need to be set up BEFORE calling the API
                        bRetVal = false;
                    }
                    Session.State = SNMPv3SessionState.Init;
                    break;
            }
            return bRetVal;
        }

        #endregion
	}
}
