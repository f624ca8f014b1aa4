/*
 * Holds one SNMP variable: an OID, a value, an optional hex form of that value and a value type,
 * all settable through properties. HexValue starts null because no constructor sets it. ToString
 * formats all but HexValue for display.
 */
using System;
using ValteMex.Logging;

namespace ValteMex.Common.Snmp
{
    public class Instance
    {
        private static readonly Log log = new Log();
        private string m_OID;
        private object m_Value;
        private object m_HexValue;
        private ValueType m_ValueType;

        public Instance() : this( string.Empty )
        {}

        /// <summary>
        /// Chains to the full constructor, so Value starts as an empty string rather than null and
        /// the type is OID_TYPE_NULL.
        /// </summary>
        public Instance( string oid )
            : this( oid, string.Empty, ValteMex.Common.Snmp.ValueType.OID_TYPE_NULL )
        {
        }

        public Instance( string oid, string value, ValueType valueType )
        {
            m_OID = oid;
            m_Value = value;
            m_ValueType = valueType;
        }

        public string OID
        {
            get
            {
                return m_OID;
            }

            set
            {
                m_OID = value;
            }
        }

        public object Value
        {
            get
            {
                return m_Value;
            }

            set
            {
                m_Value = value;
            }
        }

        public object HexValue
        {
            get
            {
                return m_HexValue;
            }

            set
            {
                m_HexValue = value;
            }
        }

        public ValueType ValueType
        {
            get
            {
                return m_ValueType;
            }

            set
            {
                m_ValueType = value;
            }
        }

        public override string ToString()
        {
            // For new Instance("1.3") this gives "1.3 =  (OID_TYPE_NULL)", with two spaces where
            // the empty value sits.
            return string.Format( "{0} = {1} ({2})", OID, Value, this.ValueType );
        }
    }
}
