/*
 * Returns the part of a URN's path before its first colon. For example, a path of "a:b" gives "a",
 * and a path with no colon throws ArgumentException.
 */
using System;

namespace ValteMex.JobEngine
{
    internal static class UrnHelper
    {

        public static string GetNamespace(Uri urn)
        {
            if(urn == null)
            {
                throw new ArgumentNullException("urn");
            }

            string[] urnParts = urn.AbsolutePath.Split(':');
            if(urnParts.Length <= 1)
            {
                throw new ArgumentException("Invalid urn", "urn");
            }

            return urnParts[0];
        }
    }
}
