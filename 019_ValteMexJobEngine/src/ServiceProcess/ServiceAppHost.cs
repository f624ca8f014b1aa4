/*
 * Adapts a ServiceAppBase to ServiceBase: the service control manager's start and stop requests go
 * straight to the app's Start and Stop, and the start arguments are ignored.
 */
using System.ServiceProcess;

namespace ValteMex.JobEngine.ServiceProcess
{
    /// <summary>
    /// Runs the service application under the service control manager.
    /// </summary>
    internal class ServiceAppHost : ServiceBase
    {
        private readonly ServiceAppBase app;

        public ServiceAppHost(string serviceName, ServiceAppBase app)
        {
            ServiceName = serviceName;
            this.app = app;
        }

        protected override void OnStart(string[] args)
        {
            app.Start();
        }

        protected override void OnStop()
        {
            app.Stop();
        }
    }
}
