using System;

namespace ValteMex.JobEngine.WorkerProcess
{
    internal abstract class JobFactoryDecoratorBase : IPluginJobFactory
    {
        protected JobFactoryDecoratorBase(IPluginJobFactory decoratedFactory)
        {
            if (decoratedFactory == null) throw new ArgumentNullException("decoratedFactory");
            // Never null: the constructor rejects null and the setter is private.
            DecoratedJobFactory = decoratedFactory;
        }

        protected IPluginJobFactory DecoratedJobFactory { get; private set; }

        public abstract object CreateJob(JobDescription configuration);
    }
}
