/*
 * Serializable engine exception for a job engine that could not be found, optionally carrying that
 * engine's Uri. The Uri crosses serialization as a string under the key "Uri": GetObjectData
 * writes it, or null when there is none, and the protected constructor reads it back and rebuilds
 * the Uri only when the string is not null.
 */
using System;
using System.Text;
using System.Runtime.Serialization;

namespace ValteMex.JobEngine
{
    [Serializable]
    public class JobEngineNotFoundException : JobEngineException, ISerializable
    {
        private Uri uri;

        public JobEngineNotFoundException()
            : base("A job engine was not found")
        {
        }

        /// <summary>
        /// The Uri is also formatted into the message, so it appears even to code that never reads
        /// EngineUri.
        /// </summary>
        public JobEngineNotFoundException(Uri uri)
            : base(String.Format("The job engine '{0}' was not found", uri))
        {
            this.uri = uri;
        }

        public JobEngineNotFoundException(string message)
            : base(message)
        {
        }

        public JobEngineNotFoundException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected JobEngineNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            string uriText = info.GetString("Uri");
            if (uriText != null)
            {
                uri = new Uri(uriText);
            }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException("info");

            base.GetObjectData(info, context);
            info.AddValue("Uri", this.uri != null ? this.uri.ToString() : null, typeof(string));
        }

        public Uri EngineUri
        {
            get { return uri; }
        }
    }
}
