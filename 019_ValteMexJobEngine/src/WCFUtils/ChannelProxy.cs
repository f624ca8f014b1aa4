/*
 * Wraps a WCF channel factory for one endpoint and runs calls on a cached channel, with retry.
 * Create builds the factory from the URI scheme and the credential type. Channel hands out the
 * cached channel and replaces it once it is closing, closed or faulted. The Invoke overloads call
 * through that channel and retry on CommunicationException after a delay, which an optional
 * StopHandle can cut short. Close closes the cached channel, so the next call creates a new one.
 */
using System;
using System.ServiceModel;
using System.Threading;
using System.IdentityModel.Selectors;
using System.ServiceModel.Channels;
using System.ServiceModel.Security;
using ValteMex.Logging;
using log4net;
using ValteMex.JobEngine.Security;

namespace ValteMex.JobEngine.WCFUtils
{
	public class ChannelProxy<T> : IChannelProxy<T> where T:class
	{
		static readonly Log log = new Log();

		ChannelFactory<T> _factory;
		T _cachedChannel;
        /// <summary>
        /// Number of retries after the first attempt, so the default allows four attempts.
        /// </summary>
        int _retryCount = 3;
		/// <summary>
		/// Pause between retries. It is also the polling interval while waiting for the factory to
		/// open.
		/// </summary>
		int _retryDelayInMs = 1000;

		public ChannelProxy() {}
		public ChannelProxy(ChannelFactory<T> factory)
		{
			if (factory == null)
				throw new ArgumentNullException("factory");

			this._factory = factory;
		}

		public static ChannelProxy<T> Create(MessageCredentialType credentialType, Uri uriString)
		{
			return new ChannelProxy<T>(MakeChannelFactory(credentialType, uriString));
		}

		/// <summary>
		/// When this handle is set and signalled, waits end early and no further retries are made.
		/// </summary>
		public WaitHandle StopHandle { get; set; }
        
        
        public int RetryCount 
        {
            get { return _retryCount;}
            set
            {
                if(value < 0)
                    throw new ArgumentOutOfRangeException("RetryCount", value, "Invalid retryCount");
                _retryCount = value;
            }
        }
		
        public int RetryDelayMilliseconds 
        {
            get { return _retryDelayInMs;}
            set
            {
                if(value < 0)
                    throw new ArgumentOutOfRangeException("RetryDelay", value, "Invalid retryDelay");
                _retryDelayInMs = value;
			}
		}

		ChannelFactory<T> Factory
		{
			get { return _factory; }
		}

		/// <summary>
		/// Returns true only when StopHandle is set and signalled within the delay. Without a
		/// handle it sleeps the full delay and returns false.
		/// </summary>
		public bool WaitAndExit()
		{
			if(StopHandle == null)
			{
				Thread.Sleep(RetryDelayMilliseconds);
				return false;
			}
			else
			{
				return StopHandle.WaitOne(RetryDelayMilliseconds, false);
			}
		}

		/// <summary>
		/// Polls the factory state once per delay. Without a StopHandle it keeps polling until the
		/// factory opens.
		/// </summary>
		public bool WaitForOpennedChannel()
		{
			while (FactoryState != CommunicationState.Opened)
			{
				if (this.WaitAndExit())
				{
					// exit signal sent
					return false;
				}
			}
			return true;
		}

		public void Invoke(Action<T> action)
		{
			Invoke(action, ChannelProxyBehavior.RetryOnFailure);
		}

		public void Invoke(Action<T> action, ChannelProxyBehavior behavior)
		{
			// The flags are tested bitwise, so one behavior value can ask both to wait for an open
			// connection and to retry.
			if ((behavior & ChannelProxyBehavior.WaitForOpenConnection) != 0)
			{
				if(!WaitForOpennedChannel())
					throw new TimeoutException("Communication not openned");
			}

			for(int i = 0; ;i++)
			{
				try
				{
					action(Channel());
					break;
				}
				catch (CommunicationException e)
				{
                    _log.ErrorFormat("Method {0} failed in {1} - try={2} ", action.Method.Name, e.Message, i);
					// Attempts are numbered from 0, so with RetryCount 3 the attempt with i equal
					// to 3 rethrows. Without RetryOnFailure the first failure rethrows, and a stop
					// signal during the delay also rethrows the current error. Exceptions other
					// than CommunicationException are not caught and end the call at once.
					if (i == RetryCount || (behavior & ChannelProxyBehavior.RetryOnFailure) == 0)
					{
						throw;
					}
					else if (WaitAndExit())
					{
						throw;
					}
				}
			}
		}

		public TResult Invoke<TResult>(Func<T, TResult> fnc)
		{
			return this.Invoke<TResult>(fnc,ChannelProxyBehavior.RetryOnFailure);
		}

		public TResult Invoke<TResult>(Func<T, TResult> fnc, ChannelProxyBehavior behavior)
		{
			if ((behavior & ChannelProxyBehavior.WaitForOpenConnection) != 0)
			{
				if (!WaitForOpennedChannel())
					throw new TimeoutException("Communication not openned");
			}

			for (int i = 0; ; i++)
			{
				try
				{
					// Returns the result of the first attempt that succeeds. The retry rules match
					// the void overload.
					return fnc(Channel());
				}
				catch (CommunicationException e)
				{
                    _log.ErrorFormat("Method {0} failed in {1} - try={2} ", fnc.Method.Name, e.Message,i);
                    if (i == RetryCount || (behavior & ChannelProxyBehavior.RetryOnFailure) == 0)
					{
						throw;
					}
					else if (WaitAndExit())
					{
						throw;
					}
				}
			}
		}

		public CommunicationState FactoryState 
		{ 

			get
			{
				// Channel is called first so that the factory has produced a channel before its
				// state is read.
				Channel();
				return Factory.State;
			}
		}
		public virtual T Channel()
		{
			if (_cachedChannel != null)
			{
				ICommunicationObject commObject = (ICommunicationObject)_cachedChannel;
				// A channel in any of these states cannot be used again. It is aborted rather than
				// closed, and a new one is created below.
				if (commObject.State == CommunicationState.Closing
					|| commObject.State == CommunicationState.Closed
					|| commObject.State == CommunicationState.Faulted)
				{
					commObject.Abort();
					_cachedChannel = null;
				}
			}
			if (_cachedChannel == null)
			{
			    _cachedChannel = _factory.CreateChannel();
                _log.InfoFormat("Channel {0} to {1} openned", Factory.Endpoint.Contract.Name, Factory.Endpoint.ListenUri.ToString());
                
			}
			return _cachedChannel;
		}

		public void Close()
		{
			if (_cachedChannel != null)
			{
				ICommunicationObject commObject = (ICommunicationObject)_cachedChannel;
				// The field is cleared after closing, so the next Channel call creates a fresh
				// channel from the same factory.
				commObject.Close();
				_cachedChannel = null;
			}
		}

		private static ChannelFactory<T> MakeChannelFactory(MessageCredentialType credentialType, Uri endpointUri)
		{
			Binding binding = null;
			EndpointAddress address = null;

			// Only net.pipe and net.tcp are supported. Binding settings are read from the
			// configuration entries named here. Any other scheme or credential type throws
			// InvalidOperationException.
			switch (endpointUri.Scheme)
			{
				case "net.pipe":
					address = new EndpointAddress(endpointUri);
					binding = new NetNamedPipeBinding("NamedPipeClientBinding");
					break;
				case "net.tcp":
					switch (credentialType)
					{
						case MessageCredentialType.Windows:
							address = new EndpointAddress(endpointUri);
							binding = new NetTcpBinding("WindowsClientOverTcp");
							break;
						case MessageCredentialType.UserName:
							string netTCPWithSSLAddress = string.Format("{0}/ssl", endpointUri);
							address = new EndpointAddress(new Uri(netTCPWithSSLAddress));
							binding = new NetTcpBinding("SslClientBinding");
							// Use correct IdentityVerifier.
							BindingElementCollection elements = binding.CreateBindingElements();
							SslStreamSecurityBindingElement ssl = elements.Find<SslStreamSecurityBindingElement>();
							if (ssl == null)
							{
								throw new InvalidOperationException
									("The binding does not support the expected security element.");
							}
							ssl.RequireClientCertificate = false;
                            ssl.IdentityVerifier = new JobEngineIdentityVerifier();
							binding = new CustomBinding(elements);
							break;
						default:
							throw new InvalidOperationException(string.Format(System.Globalization.CultureInfo.InvariantCulture, "Unsupported credential type: {0}", credentialType));
					}
					break;
                default:
                    throw new InvalidOperationException(string.Format("Unsupported uri scheme: {0}", endpointUri.Scheme));
			}

			ChannelFactory<T> factory = new ChannelFactory<T>(binding, address);
			// Credentials are set on the factory before any channel is created from it.
			SetBindingCertificateValidationProperties(credentialType, endpointUri, factory);
			return factory;
		}

		/// <summary>
		/// Configure channel factory for cert validation in TCP/SSL+USERNAMEHASH. 
		/// </summary>
		private static void SetBindingCertificateValidationProperties(MessageCredentialType credentialType,
			Uri endpointUri, ChannelFactory<T> factory)
		{
			// Applies only to net.tcp with user-name credentials. Other combinations leave the
			// factory's credentials unchanged.
			if (endpointUri.Scheme.Equals("net.tcp", StringComparison.OrdinalIgnoreCase)
				&& credentialType.Equals(MessageCredentialType.UserName))
			{
				// Supply encrypted credentials.
				string username;
				string password;
				try
				{
					JobEngineCredentialHandler.GetHashedCredentials(out username, out password);
				}
				catch (ApplicationException ex)
				{
					// A failure to load credentials is logged and rethrown, so no factory is
					// returned.
					log.Error("Could not load load JobEngine credentials.", ex);
					throw;
				}
				factory.Credentials.UserName.UserName = username;
				factory.Credentials.UserName.Password = password;
				// Server certificates are checked by JobEngineCertVerifier instead of the default
				// validation.
				factory.Credentials.ServiceCertificate.Authentication.CertificateValidationMode =
					X509CertificateValidationMode.Custom;
				factory.Credentials.ServiceCertificate.Authentication.CustomCertificateValidator =
				     new JobEngineCertVerifier();
			}
		}
        
        private readonly static Log _log = new Log();

	}
}
