/*
 * Exception raised for entity mapping errors, with one constructor for a message alone and one
 * that wraps the underlying exception.
 */
using System;

namespace ValteMex.VIM.Common.CloudMonitoring
{
    [Serializable]
    public class EntityMappingException : Exception
    {
        public EntityMappingException(string message)
            : base(message)
        {
        }

        public EntityMappingException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
