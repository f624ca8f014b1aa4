/*
 * Wraps a PropertyBag of named values and offers a copy constructor plus two static Json.NET
 * helpers that turn a context into a string and back. Both helpers map null, and on the read side
 * also "", to null, so a missing context round-trips as null.
 */
namespace ValteMex.Orion.Core.Models.Alerting
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    using Newtonsoft.Json;

    using ValteMex.InformationService.Contract2;

    [DataContract(Namespace = "http://schemas.valtemex.com/2007/08/informationservice/propertybag", Name = "AlertEvaluationContext")]
    [Serializable]
    public class AlertEvaluationContext
    {
        /// <summary>
        /// TypeNameHandling.Objects writes a $type entry for each object, which lets values in the
        /// bag come back as their own types instead of generic JSON objects. Serialize and
        /// Deserialize share this one instance so both sides agree.
        /// </summary>
        private static readonly JsonSerializerSettings SerializerSettings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Objects };
        private static readonly Type[] NoTypes = new Type[0];
        
        [DataMember]
        public PropertyBag PropertiesValues { get; set; }

        public AlertEvaluationContext()
        {
            this.PropertiesValues = new PropertyBag();
        }

        public AlertEvaluationContext(AlertEvaluationContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            // Builds a new PropertyBag from the source bag viewed as IDictionary<string, object>,
            // so the copy does not share the source's bag object. A null source bag stays null.
            this.PropertiesValues = context.PropertiesValues == null
                                        ? null
                                        : new PropertyBag((IDictionary<string, object>)context.PropertiesValues);
        }

        public override string ToString()
        {
            return String.Format("PropertiesValues: {0}", PropertiesValues);
        }

        public static string Serialize(AlertEvaluationContext context)
        {
            if (context == null)
            {
                return null;
            }

            return JsonConvert.SerializeObject(context, SerializerSettings);
        }

        public static AlertEvaluationContext Deserialize(string serializedContext)
        {
            if (string.IsNullOrEmpty(serializedContext))
            {
                return null;
            }

            return JsonConvert.DeserializeObject<AlertEvaluationContext>(serializedContext, SerializerSettings);
        }
    }
}
