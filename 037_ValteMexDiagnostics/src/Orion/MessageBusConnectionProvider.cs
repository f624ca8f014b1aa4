using System.Configuration;
using ValteMex.Orion.Core.SharedCredentials.Credentials;

namespace ValteMex.Orion.Swis.PubSub.MessageBus
{
    /// <summary>
    /// The message broker's account, from the MessageBusUserName and MessageBusPassword app settings.
    /// </summary>
    internal class MessageBusConnectionProvider
    {
        public UsernamePasswordCredential GetCredential()
        {
            return new UsernamePasswordCredential(ConfigurationManager.AppSettings["MessageBusUserName"], ConfigurationManager.AppSettings["MessageBusPassword"]);
        }
    }
}
