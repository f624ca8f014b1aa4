/*
 * Declares a factory for SNMP sockets and the disposable socket contract: init with a receive
 * callback, port selection, sending, and optional IPv6.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Net.Sockets;
using ValteMex.Logging;

namespace ValteMex.Net.SNMP
{
	interface ISNMPSocketFactory
	{
		ISNMPSocket CreateSocket();
	}

	interface ISNMPSocket : IDisposable
	{
		bool Init(SNMPSocket.RecvDataDelegate callBack);
		bool IsReady();
		bool SetPort(System.UInt16 port);
		bool SendData(ByteBuffer buffer, IPAddress ip, int port);		
		int GetActualPort();
		bool SupportsV6 { get; }
		bool InitV6();
	}

}
