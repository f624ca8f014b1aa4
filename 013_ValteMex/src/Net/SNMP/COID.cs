using System;

namespace ValteMex.Net.SNMP
{
	/// <summary>
	/// One OID of a request or response with its value, over the binding stored in the PDU.
	/// </summary>
	public class COID : IComparable
	{
		private VarBind varBind;

		public COID()
		{
			varBind = new VarBind();
		}

		internal VarBind VarBind
		{
			get { return varBind; }
		}

		internal void SetInnerVarBind(VarBind varBind)
		{
			this.varBind = varBind;
		}

		public string OID
		{
			get { return varBind.Object.StringValue; }
			set { varBind.Object.StringValue = value; }
		}

		/// <summary>
		/// Text of the value; numbers read back in decimal.
		/// </summary>
		public string Value
		{
			get { return varBind.Value.StringValue; }
			set { varBind.Value.StringValue = value; }
		}

		public SNMPValueType ValueType
		{
			get { return varBind.Value.Type; }
			set { varBind.Value.Type = value; }
		}

		public decimal NumberValue
		{
			get { return varBind.Value.NumberValue; }
		}

		public string HexValue
		{
			get { return varBind.Value.HexValue; }
		}

		/// <summary>
		/// Orders by OID, arc by arc.
		/// </summary>
		public int CompareTo(object obj)
		{
			COID other = obj as COID;
			return SNMPHelper.CompareOIDs(OID, other != null ? other.OID : null);
		}

		public override string ToString()
		{
			return String.Format("{0} = {1} ({2})", OID, Value, ValueType);
		}
	}
}
