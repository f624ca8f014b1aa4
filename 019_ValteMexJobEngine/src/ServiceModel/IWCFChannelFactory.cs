using System;
using System.ServiceModel;

namespace ValteMex.JobEngine.ServiceModel
{
    public interface IWCFChannelFactory<T> where T : class
    {
        /// <summary>
        /// An opened channel to the address, authenticated with the given credential type.
        /// </summary>
        T CreateOpenedChannel(Uri uri, MessageCredentialType credentialType);
    }
}
