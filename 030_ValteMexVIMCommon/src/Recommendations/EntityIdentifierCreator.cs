/*
 * Builds recommendation entity identifiers as a type prefix, a colon and a numeric id. The enum
 * overload maps each of the four entity kinds to a fixed prefix and delegates to the string
 * overload, which formats the identifier.
 */
using System.ComponentModel;
using ValteMex.Recommendations.Contract.Models;

namespace ValteMex.VIM.Common.Recommendations
{
    public static class EntityIdentifierCreator
    {
        public enum EntityType
        {
            Host = 0,
            ResourcePool = 1,
            VirtualMachine = 2,
            DataStore = 3
        }

        public static EntityIdentifier CreateId(int id, EntityType type)
        {
            switch (type)
            {
                case EntityType.Host:
                    return CreateId(id, "VH");
                case EntityType.ResourcePool:
                    return CreateId(id, "VRP");
                case EntityType.VirtualMachine:
                    return CreateId(id, "VVM");
                case EntityType.DataStore:
                    return CreateId(id, "VMS");
                default:
                    // An undefined value such as (EntityType)7 throws instead of producing an
                    // identifier.
                    throw new InvalidEnumArgumentException("type", (int)type, typeof(EntityType));
            }
        }

        public static EntityIdentifier CreateId(int id, string netObjectType)
        {
            // For example, id 15 with prefix VH gives "VH:15".
            return new EntityIdentifier($"{netObjectType}:{id}");
        }
    }
}
