// Stands in for the .NET Framework's appSettings section (System.Configuration.AppSettingsSection),
// whose settings collection a program may change in memory, so that later readers in the process
// get the new value: the job scheduling service's start expands ConnectionString and MapfilesStorage
// that way. Mono's own section hands out a new, read-only collection on every read. A configuration
// file declares this type for appSettings.
using System.Collections.Specialized;

namespace System.Configuration
{
    public sealed class WritableAppSettingsSection : ConfigurationSection
    {
        private NameValueCollection settings;

        [ConfigurationProperty("", IsDefaultCollection = true)]
        public KeyValueConfigurationCollection Settings
        {
            get { return (KeyValueConfigurationCollection)base[""]; }
        }

        protected override object GetRuntimeObject()
        {
            if (settings == null)
            {
                settings = new NameValueCollection();
                foreach (string key in Settings.AllKeys)
                {
                    settings.Add(key, Settings[key].Value);
                }
            }
            return settings;
        }
    }
}
