using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization;
using System.Text;
using ValteMex.JobEngine.Serialization;

namespace ValteMex.JobEngine
{
    /// <summary>
    /// What a job is: the plug-in type that runs it, its configuration and credentials, and how the
    /// engine runs it.
    /// </summary>
    [DataContract(Name = "JobDescription", Namespace = "http://schemas.valtemex.com/2007/10/jobengine")]
    public class JobDescription
    {
        [DataMember(Name = "JobDetailConfiguration")]
        private string jobDetailConfiguration;

        /// <summary>
        /// Set while JobDetailConfiguration holds the GZip compressed, base64 encoded text.
        /// </summary>
        [DataMember(Name = "JobDetailConfigurationCompressed")]
        private bool compressed;

        [DataMember(Name = "Credential")]
        private Credential credential = Credential.Empty;

        [DataMember(Name = "JobCredential")]
        private JobCredential jobCredential = JobCredential.Empty;

        public JobDescription()
        {
            ResultTTL = TimeSpan.FromMinutes(5);
            JobWeight = 1.0f;
            WorkerType = WorkerType.Native;
        }

        /// <summary>
        /// Assembly qualified name of the job type.
        /// </summary>
        [DataMember]
        public string TypeName { get; set; }

        public string JobDetailConfiguration
        {
            get { return compressed ? Decompress(jobDetailConfiguration) : jobDetailConfiguration; }
            set
            {
                jobDetailConfiguration = value;
                compressed = false;
            }
        }

        public Credential Credential
        {
            get { return credential ?? Credential.Empty; }
            set { credential = value ?? Credential.Empty; }
        }

        public JobCredential JobCredential
        {
            get { return jobCredential ?? JobCredential.Empty; }
            set { jobCredential = value ?? JobCredential.Empty; }
        }

        [DataMember]
        public string JobNamespace { get; set; }

        [DataMember]
        public HostAddress TargetNode { get; set; }

        /// <summary>
        /// Router host name the job has to run on; empty for the local engine.
        /// </summary>
        [DataMember]
        public string LegacyEngine { get; set; }

        /// <summary>
        /// Longest time one execution may run; zero for no limit.
        /// </summary>
        [DataMember]
        public TimeSpan Timeout { get; set; }

        /// <summary>
        /// How long a finished result waits for delivery before it is dropped.
        /// </summary>
        [DataMember]
        public TimeSpan ResultTTL { get; set; }

        [DataMember]
        public string ThrottleGroup { get; set; }

        [DataMember]
        public float JobWeight { get; set; }

        [DataMember]
        public JobPriority Priority { get; set; }

        [DataMember]
        public WorkerType WorkerType { get; set; }

        [DataMember]
        public bool Use64Bit { get; set; }

        [DataMember]
        public string CustomWorkerCommandLine { get; set; }

        [DataMember]
        public string CustomWorkerCommandArgs { get; set; }

        /// <summary>
        /// Keeps the configuration compressed for storage; reading JobDetailConfiguration still
        /// gives the plain text.
        /// </summary>
        public void Compress()
        {
            if (compressed || string.IsNullOrEmpty(jobDetailConfiguration))
                return;

            using (var output = new MemoryStream())
            {
                using (var gzip = new GZipStream(output, CompressionMode.Compress))
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(jobDetailConfiguration);
                    gzip.Write(bytes, 0, bytes.Length);
                }
                jobDetailConfiguration = Convert.ToBase64String(output.ToArray());
            }
            compressed = true;
        }

        private static string Decompress(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;

            using (var input = new GZipStream(new MemoryStream(Convert.FromBase64String(value)), CompressionMode.Decompress))
            using (var reader = new StreamReader(input, Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        public static string ToXml(JobDescription jobDescription)
        {
            return SerializationHelper<JobDescription>.ToXmlString(jobDescription);
        }

        /// <summary>
        /// The XML of a copy whose configuration is not compressed, as the job reads it.
        /// </summary>
        public static string ToUncompressedXml(JobDescription jobDescription)
        {
            JobDescription copy = FromXml(ToXml(jobDescription));
            copy.JobDetailConfiguration = copy.JobDetailConfiguration;
            return ToXml(copy);
        }

        public static JobDescription FromXml(string xml)
        {
            return SerializationHelper<JobDescription>.FromXml(xml);
        }
    }
}
