/*
 * Wraps another job factory so that a job is created only after the assembly named in its type
 * name passes a license check. The check loads the assembly from the application base directory,
 * reads its LicenseValidatorType attribute, creates the named validator and calls VerifyLicense.
 * Outcomes are cached per assembly full name in two dictionaries. A licensed assembly is never
 * checked again, and one that failed with a non-fatal error is rejected on every later call
 * without a retry. Checks run one at a time under a single lock, with lock-free lookups on the
 * fast path.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ValteMex.JobEngine.Diagnostics;
using System.IO;

namespace ValteMex.JobEngine.WorkerProcess
{
    class LicensedJobFactory : JobFactoryDecoratorBase
    {
        private static readonly Logging.Log log = new Logging.Log();

        private readonly object syncLock = new object();
        /// <summary>
        /// Both dictionaries serve as sets with null values. They are read outside the lock on the
        /// fast path and written only inside it.
        /// </summary>
        private readonly Dictionary<string, object> licensedAssemblies = new Dictionary<string, object>();
        private readonly Dictionary<string, object> unlicensedAssemblies = new Dictionary<string, object>();

        public LicensedJobFactory(IPluginJobFactory decoratedFactory)
            : base(decoratedFactory)
        {
        }

        #region JobFactoryDecoratorBase
        public override object CreateJob(JobDescription configuration)
        {
            if (configuration == null)
            {
                throw new ArgumentNullException("configuration");
            }

            // Throws before the decorated factory is reached, so an unlicensed job is never
            // constructed.
            VerifyJobAssemblyLicensed(configuration);

            return DecoratedJobFactory.CreateJob(configuration);
        }
        #endregion

        #region Implementation
        private void VerifyJobAssemblyLicensed(JobDescription configuration)
        {
            string assemblyFullName = TypeNameUtil.GetAssemblyFullName(configuration.TypeName);

            // Fast path without the lock: an assembly already licensed passes at once, and one
            // already rejected throws at once.
            if (!licensedAssemblies.ContainsKey(assemblyFullName))
            {
                if (unlicensedAssemblies.ContainsKey(assemblyFullName))
                {
                    throw new JobEngineException(
                        String.Format("Assembly {0} not licensed", assemblyFullName));
                }

                lock (syncLock)
                {
                    // Checked again under the lock because another thread may have finished
                    // verifying the same assembly while this one waited.
                    if (!licensedAssemblies.ContainsKey(assemblyFullName))
                    {
                        if (unlicensedAssemblies.ContainsKey(assemblyFullName))
                        {
                            throw new JobEngineException(
                                String.Format("Assembly {0} not licensed", assemblyFullName));
                        }

                        try
                        {
                            // The path is the base directory joined with GetAssemblyName's result
                            // plus .dll; for a result of Jobs.Sample that is Jobs.Sample.dll in
                            // the base directory.
                            string jobAssemblyFullPath =
                                Path.Combine( AppDomain.CurrentDomain.BaseDirectory,
                                    TypeNameUtil.GetAssemblyName(configuration.TypeName) + ".dll");

                            Assembly jobAssembly = Assembly.LoadFrom((jobAssemblyFullPath));

                            VerifyLicense(jobAssembly, assemblyFullName);

                            // Recorded only after VerifyLicense returns without throwing.
                            licensedAssemblies.Add(assemblyFullName, null);
                        }
                        catch (Exception e)
                        {
                            log.Warn("License verification error", e);
                            // Exceptions that ExceptionUtils.IsFatal flags are not cached, so a
                            // later call retries the check; every failure is still rethrown to the
                            // caller.
                            if (!ExceptionUtils.IsFatal(e))
                            {
                                unlicensedAssemblies.Add(assemblyFullName, null);
                            }
                            throw;
                        }

                    }// if (!licensedAssemblies.ContainsKey(assemblyFullName))

                }// lock (syncLock)

            }// if (!licensedAssemblies.ContainsKey(assemblyFullName))
        }

        private void VerifyLicense(Assembly assembly, string assemblyName)
        {
            object[] attrsLicValidator =
                assembly.GetCustomAttributes(typeof(LicenseValidatorTypeAttribute), false);

            if (attrsLicValidator.Length == 0)
            {
                throw new JobEngineException(
                    "Assembly not licensed: no LicenseValidatorType attribute found");
            }

            // Only the first LicenseValidatorType attribute is used; an assembly with none fails
            // above.
            LicenseValidatorTypeAttribute licenseValidatorAttr =
                (LicenseValidatorTypeAttribute)attrsLicValidator[0];

            // Type.GetType returns null instead of throwing when the name can't be resolved, and
            // that case becomes a licensing error here.
            Type validatorType = Type.GetType(licenseValidatorAttr.TypeName);
            if (validatorType == null)
            {
                throw new JobEngineException(
                    String.Format("Assembly not licensed: type {0} not found",
                        licenseValidatorAttr.TypeName));
            }

            // The validator type needs a parameterless constructor. The cast throws if the type
            // doesn't implement ILicenseValidator, and the caller caches that like any other
            // non-fatal failure.
            ILicenseValidator licenseValidator =
                (ILicenseValidator)Activator.CreateInstance(validatorType);
            if (licenseValidator == null)
            {
                throw new JobEngineException(
                    String.Format("Assembly not licensed: error creating instance of type {0}",
                        licenseValidatorAttr.TypeName));
            }

            // The validator reports a failed license by throwing; returning normally counts as
            // licensed.
            licenseValidator.VerifyLicense();
        }
        #endregion //implementation
    } // class LicensedJobFactory
}
