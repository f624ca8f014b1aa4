/*
 * Finds every type in the loaded assemblies that implements IConfigPatch and has a public
 * parameterless constructor, creates one instance of each, and runs each against the given host
 * inside a log block named after the patch. Patches run in assembly and type enumeration order,
 * with no sorting or dependency ordering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ValteMex.Logging;

namespace ValteMex.ConfigurationWizard.Common
{
    public class ConfigPatchExecutor
    {
        private static readonly Log _log = new Log();

        /// <summary>
        /// A null host is rejected before any assembly is scanned. An exception thrown by a patch
        /// stops the loop, so later patches do not run.
        /// </summary>
        public void ExecutePatches(IOrionConfigHost host)
        {
            if (host == null)
            {
                throw new ArgumentNullException("host");
            }

            var patches = GetInstancesOf<IConfigPatch>();
            foreach (IConfigPatch patch in patches)
            {
                string entryText = string.Format("Executing config patch '{0}'.", patch.DisplayName);
                using (_log.Block(entryText))
                {
                    patch.Execute(host);
                }
            }
        }

        static T[] GetInstancesOf<T>() where T : class
        {
            var patchImplementationTypes = new List<Type>();
            FindImplementationsOf<T>(patchImplementationTypes);
            return patchImplementationTypes.Select(type => Activator.CreateInstance(type) as T)
                .ToArray();
        }

        static void FindImplementationsOf<T>(List<Type> patchImplementationTypes)
        {
            Type patchInterface = typeof(T);
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                IEnumerable<Type> types = TryGetTypes(assembly).Where(type =>
                    patchInterface.IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null);
                patchImplementationTypes.AddRange(types);
            }
        }

        private static IEnumerable<Type> TryGetTypes(Assembly a)
        {
            try
            {
                return a.GetTypes();
            }
            catch (ReflectionTypeLoadException)
            {
                // An assembly whose types fail to load contributes no patches at all, not even the
                // types that did load.
                return new Type[0];
            }
        }
    }
}
