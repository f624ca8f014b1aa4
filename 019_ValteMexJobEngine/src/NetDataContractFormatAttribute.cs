/*
 * WCF operation attribute that replaces the default data contract serializer behavior of an
 * operation with one whose serializer is a NetDataContractSerializer, which writes CLR type
 * information into the message. The swap runs on both the proxy and the dispatch side; binding
 * parameters and validation are left as they are.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Xml;

namespace ValteMex.JobEngine
{
    /// <summary>
    /// Makes an operation send its parameters with the NetDataContractSerializer, which keeps the
    /// .NET types of the values.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class NetDataContractFormatAttribute : Attribute, IOperationBehavior
    {
        public void AddBindingParameters(OperationDescription description, BindingParameterCollection parameters)
        {
        }

        public void ApplyClientBehavior(OperationDescription description, ClientOperation proxy)
        {
            ReplaceSerializerOperationBehavior(description);
        }

        public void ApplyDispatchBehavior(OperationDescription description, DispatchOperation dispatch)
        {
            ReplaceSerializerOperationBehavior(description);
        }

        public void Validate(OperationDescription description)
        {
        }

        /// <summary>
        /// Acts only when a DataContractSerializerOperationBehavior is present, so an operation
        /// that uses another serializer, such as XmlSerializer, keeps it. Removing before adding
        /// leaves the operation with a single serializer behavior.
        /// </summary>
        private static void ReplaceSerializerOperationBehavior(OperationDescription description)
        {
            var behavior = description.Behaviors.Find<DataContractSerializerOperationBehavior>();
            if (behavior != null)
            {
                description.Behaviors.Remove(behavior);
                description.Behaviors.Add(new NetDataContractSerializerOperationBehavior(description));
            }
        }

        private class NetDataContractSerializerOperationBehavior : DataContractSerializerOperationBehavior
        {
            public NetDataContractSerializerOperationBehavior(OperationDescription description)
                : base(description)
            {
            }

            /// <summary>
            /// Both overloads ignore the type, name, namespace and known types, because
            /// NetDataContractSerializer resolves types from the type data written into the XML.
            /// </summary>
            public override XmlObjectSerializer CreateSerializer(Type type, string name, string ns, IList<Type> knownTypes)
            {
                return new NetDataContractSerializer();
            }

            public override XmlObjectSerializer CreateSerializer(Type type, XmlDictionaryString name, XmlDictionaryString ns, IList<Type> knownTypes)
            {
                return new NetDataContractSerializer();
            }
        }
    }
}
