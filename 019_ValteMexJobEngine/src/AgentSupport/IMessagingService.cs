/*
 * Disposable messaging contract with Start and Stop, plus async sends addressed by endpoint and
 * message type. The sends either reply with nothing, with a raw Message, with a typed response or
 * with a confirmation. A factory creates a service bound to a job router engine.
 */
using System;
using System.Threading.Tasks;
using ValteMex.AgentManagement.Messaging.Contract;
using ValteMex.JobEngine.Routing;

namespace ValteMex.JobEngine.AgentSupport
{
	public interface IMessagingService : IDisposable
	{
		void Start();
		void Stop();

		/// <summary>
		/// The only send that takes a flag for ignoring failures and timeouts; its task yields no
		/// response.
		/// </summary>
		Task SendMessageAsync<TData>(string endpointAddress, string messageType, TData messageData, bool ignoreFailuresAndTimeouts);
		Task<Message> SendMessageAndGetResponseMessageAsync<TData>(string endpointAddress, string messageType, TData messageData);
		Task<TResponse> SendMessageAndGetResponseAsync<TResponse>(string endpointAddress, string messageType);
		Task<TResponse> SendMessageAndGetResponseAsync<TData, TResponse>(string endpointAddress, string messageType, TData messageData);
		Task SendMessageAndWaitForConfirmationAsync<TData>(string endpointAddress, string messageType, TData messageData);
	}

	public interface IMessagingServiceFactory
	{       
        IMessagingService Create(IJobRouterEngine router);
    }
}
