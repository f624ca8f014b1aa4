// Stand-in for the part of the Information Service that runs an entity's verb (e.g. Orion.NPM.Interfaces.Unmanage) for a
// signed-in caller: the verb reads the caller from ServiceSecurityContext.Current. Mono's WCF keeps that context in one
// static field that it never sets, so the stand-in sets it to the caller's account for the length of the call (one
// call at a time).
using System;
using System.Collections.ObjectModel;
using System.IdentityModel.Policy;
using System.Reflection;
using System.Security.Principal;
using System.ServiceModel;

namespace InformationServiceHost
{
    public static class VerbHost
    {
        private static readonly object CallLock = new object();

        public static void Invoke(string account, Action verb)
        {
            lock (CallLock)
            {
                FieldInfo current = typeof(ServiceSecurityContext).GetField("current", BindingFlags.NonPublic | BindingFlags.Static);
                var context = new ServiceSecurityContext(new ReadOnlyCollection<IAuthorizationPolicy>(new IAuthorizationPolicy[0]));
                typeof(ServiceSecurityContext).GetField("primary_identity", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(context, new GenericIdentity(account));
                current.SetValue(null, context);
                try
                {
                    verb();
                }
                finally
                {
                    current.SetValue(null, null);
                }
            }
        }
    }
}
