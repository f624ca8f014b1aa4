using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Net.NetworkInformation;
using ValteMex.Logging;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Core.Common.InformationService;
using ValteMex.Orion.Core.Common.Swis;

namespace ValteMex.VIM.Common.Helpers
{
	public class VimSwisHelper : IVimSwisHelper
	{
		private static IInformationServiceProxyCreator proxyCreator;        
		private SwisEntityHelper swisHelper;
		private static IInformationServiceProxyCreator CreateProxy()
		{
			return SwisConnectionProxyPool.GetCreator();
		}

		private static IInformationServiceProxyCreator ProxyCreator
		{
			get
			{
				return proxyCreator ?? (proxyCreator = CreateProxy());
			}
		}

        private SwisEntityHelper SwisHelper
            => swisHelper ?? (swisHelper = new SwisEntityHelper(ProxyCreator));

        public DataTable GetProperties(string entity, int id, params string[] properties)
        {
            return GetProperties(entity, new List<int> { id }, properties);
        }

        public DataTable GetProperties(string entity, IEnumerable<int> ids, params string[] properties)
        {
            return SwisHelper.GetProperties(entity, ids, properties);
        }

        public string GetProperty(string entity, int id, string property)
        {
             var foundEntity = SwisHelper.GetProperties(entity, new List<int> { id }, property);

            // No matching row yields null, whereas a DBNull value in a found row yields an empty
            // string from ToString.
            if (foundEntity.Rows.Count == 0)
                return null;

            return foundEntity.Rows[0][property].ToString();
        }

        public static string GenerateSwisUri(string entityType, string idName, int entityId) =>
            $"swis://{SwisHostname}/Orion/{entityType}/{idName}={entityId}";

        internal static string SwisHostname
        {
            get
            {
                try
                {
                    // Append domain name to hostname
                    var ipProperties = IPGlobalProperties.GetIPGlobalProperties();
                    // When the machine has no domain, the result ends with a dot, as in "server.".
                    return $"{ipProperties.HostName}.{ipProperties.DomainName}";
                }
                catch (Exception)
                {
                    // Couldn't get domain name, return raw machine name
                    return Environment.MachineName;
                }
            }
        }
	}
}
