using System;
using System.Linq;

namespace ValteMex.Orion.Common
{
    public static class TypeHelper
    {
        /// <summary>
        /// Resolves "Namespace.Type,Assembly" names; a name whose assembly cannot be loaded is
        /// looked up in the assemblies already loaded into the domain.
        /// </summary>
        public static Type GetType(string typeName, bool throwOnError, bool ignoreCase)
        {
            Type type = null;
            try
            {
                type = Type.GetType(typeName, false, ignoreCase);
            }
            catch (Exception)
            {
                if (throwOnError)
                    throw;
            }

            if (type == null)
            {
                string shortName = typeName.Split(',')[0].Trim();
                type = AppDomain.CurrentDomain.GetAssemblies()
                    .Select(assembly => assembly.GetType(shortName, false, ignoreCase))
                    .FirstOrDefault(t => t != null);
            }

            if (type == null && throwOnError)
                throw new TypeLoadException(string.Format("Cannot load type {0}", typeName));

            return type;
        }
    }
}
