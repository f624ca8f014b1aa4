/*
 * Marks a class with a service type that must be initialized before it.
 * ServiceContainer.Initialize reads every such attribute, inherited ones included, from the
 * service's concrete class; the constructor rejects null.
 */
using System;

namespace ValteMex.VIM.Common 
{
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = true)]
    public class ServiceDependencyAttribute : Attribute
    {
        private readonly Type dependsOn;

        public Type DependsOn
        {
            get { return dependsOn; }
        }

        public ServiceDependencyAttribute(Type dependsOn)
        {
            if (dependsOn == null) 
                throw new ArgumentNullException("dependsOn");
            
            this.dependsOn = dependsOn;
        }
    }
}
