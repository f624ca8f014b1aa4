/*
 * Describes the host the job engine runs in: package type, operation mode, host name, and its
 * data, extensions and plugins directories. It is disposable.
 */
using ValteMex.JobEngine.ServiceProcess;
using System;

namespace ValteMex.JobEngine
{
    public interface IJobEngineEnvironment : IDisposable
    {
        PackageType GetPackageType();

        ServiceOperationMode OperationMode { get; }
        
        string Hostname { get; }
        
        string RootDataDirectory { get; }

        string DataDirectory { get; }

        string ExtensionsDirectory { get; }

        string PluginsDirectory { get; }
    }
}
