/*
 * Attribute that maps a property to a VMware property name, with an optional minimum API version
 * and a performance-counter flag; VMwareClassDescription reads it to build the lists it polls.
 */
using System;

namespace ValteMex.VIM.Contract
{
    public class PropertyName : Attribute
    {
        public string PropName { get; set; }
        /// <summary>
        /// Defaults to All, which IsSupported accepts for every API version.
        /// </summary>
        public VmwareApiVersion ApiVersion = VmwareApiVersion.All; // backward compatibility
        public bool PerformanceCounter = false; // backward compatibility

        public PropertyName(string propName)
        {
            this.PropName = propName;
        }


        public PropertyName(string propName, bool perfCnt)
        {
            this.PropName = propName;
            this.PerformanceCounter = perfCnt;
        }

        public PropertyName(string propName, bool perfCnt, VmwareApiVersion apiVersion)
        {
            this.PropName = propName;
            this.PerformanceCounter = perfCnt;
            this.ApiVersion = apiVersion;
        }

        public PropertyName(string propName, VmwareApiVersion apiVersion)
        {
            this.PropName = propName;
            this.ApiVersion = apiVersion;
        }
    }
}
