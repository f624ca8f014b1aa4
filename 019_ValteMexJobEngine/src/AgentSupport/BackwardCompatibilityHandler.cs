/*
 * Bridges message exchanges with job engines that use legacy XML serialization. The send helper
 * watches a send task. If the task faults with a serialization error, the payload is re-serialized
 * in the legacy format and resent, and the final task is handed to the caller's delegate. The
 * response helper matches the response's serialization to the format of the incoming message.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using ValteMex.AgentManagement.Messaging.Contract;
using ValteMex.Logging;

namespace ValteMex.JobEngine.AgentSupport
{
    internal static class BackwardCompatibilityHandler
    {
        public static Task<Message> HandleMessageResponseFromJobEngine_2_9_OrOlder<TData>(
            Task<Message> task, Log log, string endpointAddress, string messageType, TData messageData,
            Action<Task<Message>, TaskCompletionSource<Message>, string, string> processFinishedTaskDelegate,
            Func<string, string, string, Task<Message>> sendMessageDelegate)
        {
            // The caller receives this source's task instead of the original, so it stays pending
            // across a possible retry; processFinishedTaskDelegate is what completes it.
            var taskCompletionSource = new TaskCompletionSource<Message>();

            task.ContinueWith(finishedTask =>
            {
                // Only the first inner exception is tested; other faults, successes and
                // cancellations all go straight to the delegate.
                if (finishedTask.IsFaulted)
                {
                    // Remote engine 2.9 or older could not deserialize incoming XML so we need to resend it with legacy XML serialization
                    if (task.Exception?.InnerExceptions.FirstOrDefault() is SerializationException)
                    {
                        log.DebugFormat("Send message failed with serialization exception. Remote engine probably uses legacy XML serialization. Resending using legacy serialization method.");
                        // A single retry is made: its outcome, including another serialization
                        // failure, goes to the delegate without further checks.
                        var retryTask = sendMessageDelegate(endpointAddress, messageType, MessageHelper.ToMessageDataLegacy(messageData));
                        retryTask.ContinueWith(finishedRetryTask => processFinishedTaskDelegate(finishedRetryTask, taskCompletionSource, endpointAddress, messageType));

                        return;
                    }
                }

                processFinishedTaskDelegate(finishedTask, taskCompletionSource, endpointAddress, messageType);
            });

            return taskCompletionSource.Task;
        }

        public static Message GetMessageResponseUsingProperSerialization<TResult>(Message message, TResult result, MessageResponseStatus status)
        {   
            // Backward compatibility serialization of older version of JobEngines (2.9 or older) that use XML serialization.
            bool usesLegacySerialization = message.MessageData.StartsWith("<");
            // A payload starting with '<' counts as legacy, so a request whose data begins
            // "<Data>" gets a legacy-serialized response and any other gets the current format;
            // MessageData must be non-null for the check.
            var responseMessage = message.GetResponseMessage(status, usesLegacySerialization ? MessageHelper.ToMessageDataLegacy(result) : MessageHelper.ToMessageData(result));
            return responseMessage;
        }
    }
}
