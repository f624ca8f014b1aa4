namespace ValteMex.Net.SNMP
{
	class SNMPSocketFactory : ISNMPSocketFactory
	{
		public ISNMPSocket CreateSocket()
		{
			return new SNMPSocket();
		}
	}
}
