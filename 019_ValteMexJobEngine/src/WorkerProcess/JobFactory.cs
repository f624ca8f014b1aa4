/*
 * Creates a plugin job instance from the type name in a JobDescription.
 */
using System;
using System.Reflection;

namespace ValteMex.JobEngine.WorkerProcess {
    /// <summary>
    /// Worker process factory object
    /// </summary>
    internal class JobFactory : IPluginJobFactory {

        private static Type JobType = typeof(Job);

        /// <summary>
        /// Creates a job from the configuration
        /// </summary>
        public object CreateJob(JobDescription configuration) {

            #region load type

            var jobType = Type.GetType(configuration.TypeName);

            #endregion

            #region actually create the job

            object task;
            // Types deriving from Job get the description passed to their constructor, and any
            // other type needs a public parameterless constructor; an unresolved name makes
            // GetType return null, and CreateInstance then throws ArgumentNullException.
            if (JobType.IsAssignableFrom(jobType))
                task = Activator.CreateInstance(jobType, new object[] { configuration });
            else
                task = Activator.CreateInstance(jobType);

            #endregion

            return task;
        }
    }
}
