/*
 * Hosts one-time jobs inside the job engine through a two-level description. CreateJobDescription
 * stores this executor's type as the engine job type. Inside the detail configuration it stores
 * the XML of a OneTimeJobDescription naming the real job type and its parameters. When the engine
 * runs the description, Execute reverses this: it deserializes both layers, creates the job by
 * type name, restores the credentials, runs the job and writes the result into the host's result
 * storage with a formatter.
 */
namespace ValteMex.VIM.VMware.Jobs.OneTimeJobs
{
    using System;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;

    using ValteMex.JobEngine;
    using ValteMex.JobEngine.Streaming;
    using ValteMex.Logging;
    using ValteMex.VIM.Common.Serializer;

    public class OneTimeJobExecutor<TResult, TParameters> : IJob2
        where TResult : OneTimeJobResultBase
        where TParameters : OneTimeJobParametersBase
    {
        private static readonly Log Logger = new Log();

        private readonly Func<IFormatter> formatterFactory;

        /// <summary>
        /// By default results are written with BinaryFormatter; the internal constructor accepts
        /// another formatter factory, which is called once per stored result.
        /// </summary>
        public OneTimeJobExecutor() : this(() => new BinaryFormatter())
        {
        }

        internal OneTimeJobExecutor(Func<IFormatter> formatterFactory)
        {
            this.formatterFactory = formatterFactory;
        }

        public void Execute(IJobExecutionHost host)
        {
            if (host == null)
            {
                throw new ArgumentNullException("host");
            }

            IJobDescriptionService jobDescriptionService = host.GetHostService<IJobDescriptionService>();
            if (jobDescriptionService == null)
            {
                throw new InvalidOperationException("Unable to retrieve Job Description Service");
            }

            JobDescription jobDescription = jobDescriptionService.JobDescription;

            Serializer serializer = new Serializer();
            // The detail configuration holds the OneTimeJobDescription XML, whose Parameters field
            // is itself the XML of TParameters, so two deserializations are needed.
            OneTimeJobDescription oneTimeJobDescription = serializer.FromXmlString<OneTimeJobDescription>(jobDescription.JobDetailConfiguration);

            TParameters jobParameters = serializer.FromXmlString<TParameters>(oneTimeJobDescription.Parameters);
            IOneTimeJob<TResult, TParameters> job = CreateJob(oneTimeJobDescription.TypeName);

            // An empty credential gives a new container whose Credentials is unset; otherwise the
            // credential data is read back as a CredentialsContainer.
            var credentialsContainer = (jobDescription.Credential != Credential.Empty)
                ? CredentialsContainer.FromXml(jobDescription.Credential.Data) : new CredentialsContainer();

            var result = job.Execute(credentialsContainer, jobParameters);

            this.StoreResults(host, result, oneTimeJobDescription.TypeName);
        }

        /// <summary>
        /// Only Execute(IJobExecutionHost) is supported; cancelling and the storage-based Execute
        /// both throw NotSupportedException.
        /// </summary>
        public void Cancel()
        {
            throw new NotSupportedException();
        }

        public void Execute(IJobResultStorage output)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Resolves the assembly-qualified name stored when the description was created; a name
        /// that cannot be resolved throws TypeLoadException.
        /// </summary>
        private IOneTimeJob<TResult, TParameters> CreateJob(string typeName)
        {
            Type jobType = Type.GetType(typeName);
            if (jobType == null)
            {
                throw new TypeLoadException("Unable to get type: " + typeName);
            }

            return Activator.CreateInstance(jobType) as IOneTimeJob<TResult, TParameters>;
        }

        private void StoreResults(IJobExecutionHost host, TResult result, string typeName)
        {
            // The result goes to a stream named "VIM.Job.resultInfo". If the stream is empty after
            // serialization, this is only reported as a warning, not treated as an error.
            using (Stream jobResultStream = host.GetHostService<IJobResultStorage>().CreateStream("VIM.Job.resultInfo"))
            {
                this.formatterFactory().Serialize(jobResultStream, result);

                if (Logger.IsWarnEnabled && jobResultStream.Length == 0)
                {
                    Logger.WarnFormat("Result stream is empty for job of type {0}.", typeName);
                }

                Logger.DebugFormat("Result serialized. Stream length {0}", jobResultStream.Length);
            }
        }

        public static JobDescription CreateJobDescription(Type jobType, Credential jobCredentials, TParameters jobParameters)
        {
            try
            {
                Logger.Debug("Creating one time job desciption");
                Serializer serializer = new Serializer();

                OneTimeJobDescription oneTimeJobDescription = new OneTimeJobDescription
                {
                    TypeName = jobType.AssemblyQualifiedName,
                    Parameters = serializer.ToXmlString(jobParameters)
                };

                // The engine runs this executor type, not the job type. The description always
                // targets the local host, in the "clm" namespace.
                JobDescription jobDescription = new JobDescription
                {
                    TypeName = typeof(OneTimeJobExecutor<TResult, TParameters>).AssemblyQualifiedName,
                    Credential = jobCredentials,
                    JobDetailConfiguration = serializer.ToXmlString(oneTimeJobDescription),
                    JobNamespace = "clm",
                    TargetNode = new HostAddress("127.0.0.1", AddressType.InternalHostId),
                    LegacyEngine = "localhost"
                };

                return jobDescription;
            }
            catch (Exception ex)
            {
                Logger.Error("Unexpected error occured during job description creating.", ex);
                throw;
            }
        }
    }
}
