/*
 * Groups the header values of an SNMP version 3 message as separately encodable TLVs, together
 * with a CSecurityParameters object, behind read-only properties. An instance is built either with
 * fixed defaults or as a copy of another instance. The properties return the live TLV objects, so
 * callers change a field through that TLV's own setters.
 */
using System;

namespace ValteMex.Net.SNMP
{
    internal class CVersion3Fields
    {
        private TLV msgID;
        public TLV MsgID { get { return this.msgID; } }

        private TLV maxSize;
        public TLV MaxSize { get { return this.maxSize; } }

        private TLV flags;
        public TLV Flags { get { return this.flags; } }

        private TLV securityModel;
        public TLV SecurityModel { get { return this.securityModel; } }

        private CSecurityParameters secParms;
        public CSecurityParameters SecParms { get { return this.secParms; } }

        private TLV contextEngineID;
        public TLV ContextEngineID { get { return this.contextEngineID; } }

        private TLV contextName;
        public TLV ContextName { get { return this.contextName; } }
        
        /// <summary>
        /// Message ID, maximum size and security model are number-typed TLVs, while flags and both
        /// context fields are string-typed. The empty context strings encode with no value bytes.
        /// </summary>
        public CVersion3Fields()
        {
            this.msgID = new TLV("0", SNMPValueType.OID_TYPE_INT);
            this.maxSize = new TLV("1500", SNMPValueType.OID_TYPE_INT);
            this.flags = new TLV("0", SNMPValueType.OID_TYPE_STRING);
            this.securityModel = new TLV("3", SNMPValueType.OID_TYPE_INT);
            this.contextEngineID = new TLV("", SNMPValueType.OID_TYPE_STRING);
            this.contextName = new TLV("", SNMPValueType.OID_TYPE_STRING);
            this.secParms = new CSecurityParameters();
        }
        /// <summary>
        /// Each field is rebuilt through the TLV and CSecurityParameters copy constructors, so
        /// changing a TLV held by the copy leaves the TLV objects of req untouched.
        /// </summary>
        public CVersion3Fields(CVersion3Fields req)
        {
            this.msgID = new TLV(req.msgID);
            this.maxSize = new TLV(req.maxSize);
            this.flags = new TLV(req.flags);
            this.securityModel = new TLV(req.securityModel);
            this.contextEngineID = new TLV(req.contextEngineID);
            this.contextName = new TLV(req.contextName);
            this.secParms = new CSecurityParameters(req.secParms);
        }
    }
}
