using System;
using System.IO;

namespace ValteMex.JobEngineService.v2.Tests
{
    /// <summary>
    /// The built service with this test assembly installed as a job plug-in. The plug-in folder
    /// holds only the job assembly; the engine supplies its own assemblies to it.
    /// </summary>
    public sealed class JobEngineService : TestSupport.JobEngineService
    {
        public JobEngineService()
            : base(AppDomain.CurrentDomain.BaseDirectory, 17777)
        {
            string assembly = Path.GetFileName(typeof(TestJob).Assembly.Location);
            InstallPlugin(ServiceFolder, "TestPlugin", Path.GetFileNameWithoutExtension(assembly), AppDomain.CurrentDomain.BaseDirectory, file => file == assembly);
        }
    }
}
