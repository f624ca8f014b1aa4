/*
 * Builds and reads messages for two message contracts, the agent-management Message and the plugin
 * Message, giving outgoing ones the "JobEngine" literal in two constructor slots plus the caller's
 * endpoint, type and timeout. Payloads are written as JSON through SerializationHelper and read as
 * JSON first, falling back to XML when the JSON reader rejects the text. Exceptions are written as
 * JSON with embedded type names and read back the same way, or through NetDataContractSerializer
 * limited by a type binder when JSON fails. Response helpers wrap GetResponseMessage with Success
 * or Failed status.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using ValteMex.AgentManagement.Messaging.Contract;
using ValteMex.Agent.Plugin.Contract;
using ValteMex.JobEngine.Serialization;
using ValteMex.Logging;
using Newtonsoft.Json;
using ValteMex.Serialization.Json;

namespace ValteMex.JobEngine.AgentSupport
{
    internal static class MessageHelper
    {
        /// <summary>
        /// Written to only by the exception-deserialization path.
        /// </summary>
        private static readonly Log log = new Log();


        /// <summary>
        /// The payload is serialized before the callee's null checks run, so serialization happens
        /// even when the address or type is null and the call then throws.
        /// </summary>
        public static ValteMex.AgentManagement.Messaging.Contract.Message CreateMessage<T>(string endpointAddress, string messageType, T messageData, TimeSpan timeout)
        {
            return CreateMessageWithCustomSerializedData(endpointAddress, messageType, ToMessageData(messageData), timeout);
        }

        public static ValteMex.AgentManagement.Messaging.Contract.Message CreateMessageWithCustomSerializedData(string endpointAddress, string messageType, string serializedMessageData, TimeSpan timeout)
        {
            if (endpointAddress == null) throw new ArgumentNullException("endpointAddress");
            if (messageType == null) throw new ArgumentNullException("messageType");
            return new ValteMex.AgentManagement.Messaging.Contract.Message("JobEngine", endpointAddress, "JobEngine", messageType, serializedMessageData)
            {
                Timeout = timeout
            };
        }

        /// <summary>
        /// Unlike CreateMessage, the null checks run before the payload is serialized.
        /// </summary>
        public static ValteMex.Agent.Plugin.Contract.Message CreatePluginMessage<T>(string endpointAddress, string messageType, T messageData, TimeSpan timeout)
        {
            if (endpointAddress == null) throw new ArgumentNullException("endpointAddress");
            if (messageType == null) throw new ArgumentNullException("messageType");
            return new ValteMex.Agent.Plugin.Contract.Message("JobEngine", endpointAddress, "JobEngine", messageType, ToMessageData(messageData))
            {
                Timeout = timeout
            };
        }

        /// <summary>
        /// A null message throws, but null or empty data returns default(T).
        /// </summary>
        public static T GetMessageData<T>(this ValteMex.AgentManagement.Messaging.Contract.Message message)
        {
            if (message == null) throw new ArgumentNullException("message");
            return GetMessageData<T>(message.MessageData);
        }

        public static T GetMessageData<T>(ValteMex.Agent.Plugin.Contract.Message message)
        {
            if (message == null) throw new ArgumentNullException("message");
            return GetMessageData<T>(message.MessageData);
        }

        public static T GetMessageData<T>(string data)
        {
            // Null or empty data returns default(T), for example null for a class or 0 for int, so
            // callers cannot tell missing data from a serialized default value.
            if (string.IsNullOrEmpty(data))
                return default(T);

            return FromJsonOrXml<T>(data);
        }

        public static string ToMessageData<T>(this T data)
        {
            // A null value becomes a null string rather than the JSON text "null", and
            // GetMessageData turns it back into default(T).
            return data != null ? SerializationHelper.ToJson(data) : null;
        }

        /// <summary>
        /// XML output can still be read by GetMessageData, because FromJsonOrXml falls back to XML.
        /// </summary>
        public static string ToMessageDataLegacy<T>(T data)
        {
            return data != null ? SerializationHelper<T>.ToXmlString(data) : null;
        }

        private static T FromJsonOrXml<T>(string jsonOrXml)
        {
            try
            {
                return SerializationHelper.FromJson<T>(jsonOrXml);
            }
            catch (JsonReaderException)
            {
                // Only a JsonReaderException leads here, such as text starting with '<'; other
                // JSON errors, such as a type mismatch, propagate to the caller.
                return SerializationHelper<T>.FromXml(jsonOrXml);
            }
        }

        public static string ExceptionToMessageData(Exception exception)
        {
            if (exception == null) throw new ArgumentNullException("exception");
            
            var defaultSettings = SerializationHelper.GetDefaultSettings();
            // Writing a $type for each object and array lets GetExceptionFromMessageData call
            // FromJson<object> and still get the concrete exception type back.
            defaultSettings.TypeNameHandling = TypeNameHandling.Objects | TypeNameHandling.Arrays;
            
            return SerializationHelper.ToJson(exception, defaultSettings);
        }

        public static Exception GetExceptionFromMessageData(this ValteMex.AgentManagement.Messaging.Contract.Message message)
        {
            // There is no null check here, so a null message throws NullReferenceException instead
            // of ArgumentNullException.
            return GetExceptionFromMessageData(message.MessageData);
        }

        public static Exception GetExceptionFromMessageData(ValteMex.Agent.Plugin.Contract.Message message)
        {
            return GetExceptionFromMessageData(message.MessageData);
        }

        public static Exception GetExceptionFromMessageData(string data)
        {
            // Empty data is logged and returned as null instead of throwing.
            if (string.IsNullOrEmpty(data))
            {
                log.Debug("Unable to deserialize exception from empty data.");
                return null;
            }

            // The outer catch turns any failure, including one from the XML fallback or the
            // binder, into a logged null result.
            try
            {
                try
                {
                    // JSON
                    return SerializationHelper.FromJson<object>(data) as Exception;
                }
                catch (JsonReaderException)
                {
                    // BackCompat: Previous exception serialization to Xml. Migration path is to deserialize this xml and reserialize as JSON
                    log.WarnFormat("Cannot deserialize exception as Json, trying Xml...");

                    // The binder decides which types the serializer may create, and rejects
                    // anything outside its list.
                    var serializer = new NetDataContractSerializer { Binder = new ExceptionTypeBinder() };
                    using (var ms = new MemoryStream(Encoding.Default.GetBytes(data)))
                    {
                        // If the root object is not an Exception, the cast yields null.
                        return serializer.Deserialize(ms) as Exception;
                    }
                }
            }
            catch (Exception deserializationException)
            {
                log.Debug($"Failed to deserialize exception from data: {data}", deserializationException);
                return null;
            }
        }

        private sealed class ExceptionTypeBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // The serializer names mscorlib "0".
                var type = Type.GetType(typeName + ", " + (assemblyName == "0" ? typeof(object).Assembly.FullName : assemblyName), false);
                // Arrays are judged by their element type, so string[] passes because string
                // passes.
                var element = type != null && type.IsArray ? type.GetElementType() : type;
                // Allowed: Exception and its subclasses, primitives, string, and the mscorlib
                // ListDictionaryInternal used by Exception.Data.
                if (element != null && (typeof(Exception).IsAssignableFrom(element) || element.IsPrimitive || element == typeof(string)
                    || (element.Assembly == typeof(object).Assembly && element.FullName == "System.Collections.ListDictionaryInternal")))
                    return type;
                // Stops the deserialization, and the outer catch in GetExceptionFromMessageData
                // then returns null.
                throw new SerializationException($"Type '{typeName}' is not allowed in exception data.");
            }
        }

        public static ValteMex.Agent.Plugin.Contract.Message CreateValidResponse<T>(ValteMex.Agent.Plugin.Contract.Message message, T responseData, IEnumerable<string> files = null)
        {
            if (message == null) throw new ArgumentNullException("message");

            ValteMex.Agent.Plugin.Contract.Message response = message.GetResponseMessage(ValteMex.Agent.Plugin.Contract.MessageResponseStatus.Success, ToMessageData(responseData));
            // Even an empty non-null sequence sets OwnsFiles to true.
            if (files != null)
            {
                response.Files.AddRange(files);
                response.OwnsFiles = true;
            }
            return response;
        }

        public static ValteMex.AgentManagement.Messaging.Contract.Message CreateValidResponse<T>(ValteMex.AgentManagement.Messaging.Contract.Message message, T responseData)
        {
            if (message == null) throw new ArgumentNullException("message");

            return message.GetResponseMessage(ValteMex.AgentManagement.Messaging.Contract.MessageResponseStatus.Success, ToMessageData(responseData));
        }

        public static ValteMex.Agent.Plugin.Contract.Message CreateFailedResponse(ValteMex.Agent.Plugin.Contract.Message message, string error)
        {
            if (message == null) throw new ArgumentNullException("message");
            // The error text is passed as the message data as is, without JSON serialization, so
            // reading it with GetMessageData would try JSON and then XML.
            return message.GetResponseMessage(ValteMex.Agent.Plugin.Contract.MessageResponseStatus.Failed, error);
        }

        public static ValteMex.AgentManagement.Messaging.Contract.Message CreateFailedResponse(ValteMex.AgentManagement.Messaging.Contract.Message message, string error)
        {
            if (message == null) throw new ArgumentNullException("message");
            return message.GetResponseMessage(ValteMex.AgentManagement.Messaging.Contract.MessageResponseStatus.Failed, error);
        }
    }
}
