// Stand-in for the Windows Installer deployment tools' custom action data: the "KEY=VALUE;KEY=VALUE" string
// that the installer hands a deferred custom action.
using System.Collections.Generic;

namespace Microsoft.Deployment.WindowsInstaller
{
    public sealed class CustomActionData
    {
        private readonly Dictionary<string, string> data = new Dictionary<string, string>();

        public CustomActionData(string keyValueList)
        {
            if (string.IsNullOrEmpty(keyValueList))
            {
                return;
            }
            foreach (string pair in keyValueList.Split(';'))
            {
                int index = pair.IndexOf('=');
                if (index > 0)
                {
                    data[pair.Substring(0, index)] = pair.Substring(index + 1);
                }
            }
        }

        public string this[string key]
        {
            get { return data[key]; }
        }
    }
}
