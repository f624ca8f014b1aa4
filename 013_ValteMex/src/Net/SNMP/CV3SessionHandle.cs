namespace ValteMex.Net.SNMP
{
	/// <summary>
	/// SNMPv3 user settings of a request: user, keys or passwords and the protocols.
	/// </summary>
	public class CV3SessionHandle
	{
		private CSession session;

		public CV3SessionHandle()
		{
			session = new CSession();
		}

		internal CSession GetInternalSession()
		{
			return session;
		}

		internal void SetInternalSession(CSession session)
		{
			this.session = session;
		}

		public string Username
		{
			get { return session.UserName; }
			set { session.UserName = value; }
		}

		public string AuthPassword
		{
			get { return session.AuthPwd; }
			set { session.AuthPwd = value; }
		}

		/// <summary>
		/// Localised key as hex; when set, AuthPassword is not used.
		/// </summary>
		public string AuthKey
		{
			get { return session.AuthKey; }
			set { session.AuthKey = value; }
		}

		public string EncryptionPassword
		{
			get { return session.EncPwd; }
			set { session.EncPwd = value; }
		}

		public string EncryptionKey
		{
			get { return session.EncKey; }
			set { session.EncKey = value; }
		}

		public SNMPAuth AuthType
		{
			get { return session.AuthType; }
			set { session.AuthType = value; }
		}

		public SNMPPriv EncryptionType
		{
			get { return session.PrivType; }
			set { session.PrivType = value; }
		}

		public string ContextName
		{
			get { return session.ContextName; }
			set { session.ContextName = value; }
		}
	}
}
