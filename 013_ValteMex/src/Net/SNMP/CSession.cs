/*
 * Holds one user's SNMPv3 security settings as plain get/set properties with no checks: user name,
 * authentication and privacy passwords and keys, engine and context identifiers, engine timing
 * counters, security level, session state and the chosen algorithms. A new instance starts with
 * empty strings, noAuthNoPriv, MD5 and DES. The copy constructor duplicates every field.
 */
using System;

namespace ValteMex.Net.SNMP
{
	internal class CSession
	{
		private string userName;
		private string authKey;
		private string authPwd;
		private string encKey;
		private string encPwd;
		private string snmpEngineID;
		private string contextEngineID;
		private string contextName;
		private uint engineTime;
		private uint localTime;
		private uint engineBoots;
		private SNMPv3SecurityOption flags;
		private SNMPv3SessionState state;
		private SNMPAuth authType;
		private SNMPPriv privType;

		public string UserName
		{
			get { return userName; }
			set { userName = value; }
		}

		public string AuthKey
		{
			get { return authKey; }
			set { authKey = value; }
		}

		public string AuthPwd
		{
			get { return authPwd; }
			set { authPwd = value; }
		}

		public string EncKey
		{
			get { return encKey; }
			set { encKey = value; }
		}

		public string EncPwd
		{
			get { return encPwd; }
			set { encPwd = value; }
		}

		public string SNMPEngineID
		{
			get { return snmpEngineID; }
			set { snmpEngineID = value; }
		}

		public string ContextEngineID
		{
			get { return contextEngineID; }
			set { contextEngineID = value; }
		}

		public string ContextName
		{
			get { return contextName; }
			set { contextName = value; }
		}

		public uint EngineTime
		{
			get { return engineTime; }
			set { engineTime = value; }
		}

		public uint LocalTime
		{
			get { return localTime; }
			set { localTime = value; }
		}

		public uint EngineBoots
		{
			get { return engineBoots; }
			set { engineBoots = value; }
		}

		public SNMPv3SecurityOption Flags
		{
			get { return flags; }
			set { flags = value; }
		}

		public SNMPv3SessionState State
		{
			get { return state; }
			set { state = value; }
		}

		public SNMPAuth AuthType
		{
			get { return authType; }
			set { authType = value; }
		}

		public SNMPPriv PrivType
		{
			get { return privType; }
			set { privType = value; }
		}

		/// <summary>
		/// EngineTime, LocalTime and EngineBoots are not set here, so they start at 0, and State
		/// starts at its enum default.
		/// </summary>
		public CSession()
		{
			userName = "";
			authKey = "";
			authPwd = "";
			encKey = "";
			encPwd = "";
			snmpEngineID = "";
			contextEngineID = "";
			contextName = "";
			flags = SNMPv3SecurityOption.noAuthNoPriv;
			authType = SNMPAuth.MD5;
			privType = SNMPPriv.DES;
		}

		/// <summary>
		/// Each field is a string, uint or enum, so changing the copy's properties later never
		/// changes ses. ses must not be null.
		/// </summary>
		public CSession(CSession ses)
		{
			userName = ses.userName;
			authKey = ses.authKey;
			authPwd = ses.authPwd;
			encKey = ses.encKey;
			encPwd = ses.encPwd;
			contextName = ses.contextName;
			snmpEngineID = ses.snmpEngineID;
			contextEngineID = ses.contextEngineID;
			engineTime = ses.engineTime;
			localTime = ses.localTime;
			engineBoots = ses.engineBoots;
			flags = ses.flags;
			state = ses.state;
			authType = ses.authType;
			privType = ses.privType;
		}

		/// <summary>
		/// Puts user, context, both algorithm names and the password and key strings on their own
		/// lines, each value in single quotes. Engine IDs, times and state are left out.
		/// </summary>
		public override string ToString()
		{
			return string.Format("\r\nUser: '{0}' Context: '{1}'\r\nAuthType: '{2}'\r\nAuthPwd: '{3}' AuthKey: '{4}'\r\nEncType: '{5}'\r\nEncPwd: '{6}' EncKey: '{7}'",
				userName, contextName, authType.ToString(), authPwd, authKey, privType.ToString(), encPwd, encKey);
		}
	}
}
