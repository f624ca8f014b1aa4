/*
 * Builds a description of one polled VMware class: its name plus the property and performance
 * counter names to fetch. It is built either by reflecting over a type's ClassName and
 * PropertyName attributes for one API version, or from lists supplied directly.
 */
using ValteMex.VIM.Common.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValteMex.VIM.Contract
{
    /// <summary>
    /// Designed for information passing accross AppDomains
    /// </summary>
    [Serializable]
    public class VMwareClassDescription
    {
        /// <summary>
        /// A type without ClassName throws. Properties without PropertyName, or needing a newer API
        /// than apiVersion according to IsSupported, are left out.
        /// </summary>
        public VMwareClassDescription(Type type, VmwareApiVersion apiVersion)
        {
            object[] attribs = type.GetCustomAttributes(typeof(ClassName), true);
            if (attribs == null || attribs.Length == 0)
                throw new Exception();

            string name = ((ClassName)attribs[0]).Name;
            var props = new List<string>();
            var perfCounters = new List<string>();

            foreach (var prop in type.GetProperties())
            {
                var attr = (PropertyName)prop.GetCustomAttributes(typeof(PropertyName), true).FirstOrDefault();
                if (attr == null)
                {
                    continue;
                }

                if (!VmwareApiVersionHelper.IsSupported(apiVersion, attr.ApiVersion))
                {
                    continue;
                }

                if (!attr.PerformanceCounter)
                {
                    props.Add(attr.PropName);
                }
                else
                {
                    // retrieve system wide counters and user defined (based on level)
                    string perfCounter;
                    // Properties whose type can hold a VMwarePerformanceCounterValueCollection get
                    // ".all" and others get ".one"; e.g. a collection property tagged "cpu.usage"
                    // becomes "cpu.usage.all".
                    if (prop.PropertyType.IsAssignableFrom(typeof(ValteMex.VIM.Common.VMWareAPI.VMwarePerformanceCounterValueCollection)))
                        perfCounter = String.Format("{0}.all", attr.PropName);
                    else
                        perfCounter = String.Format("{0}.one", attr.PropName);

                    perfCounters.Add(perfCounter);
                }
            }

            ClassName = name;
            Properties = props;
            PerformanceCounters = perfCounters;
        }


        public VMwareClassDescription(string className, IEnumerable<string> properties, IEnumerable<string> perfCounters)
        {
            ClassName = className;
            // Copies the inputs into new lists, so later changes to them are not seen; a null
            // argument makes ToList throw.
            Properties = properties.ToList();
            PerformanceCounters = perfCounters.ToList();
        }
        
        public String ClassName { get; set; }
        public List<String> Properties { get; set; }
        public List<String> PerformanceCounters { get; set; }
    }
}
