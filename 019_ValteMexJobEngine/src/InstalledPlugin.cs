/*
 * Names one plug-in in the array GetInstalledPlugins returns; the name is set only by the
 * constructor.
 */
using System.Runtime.Serialization;

namespace ValteMex.JobEngine
{
    [DataContract(Name = "InstalledPlugin", Namespace = "http://schemas.valtemex.com/2007/10/jobengine")]
    public class InstalledPlugin
    {
        public InstalledPlugin(string name)
        {
            Name = name;
        }

        [DataMember]
        public string Name { get; private set; }
    }
}
