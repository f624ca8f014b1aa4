/*
 * Serializable data-contract record that names one object on a node for background inventory, by
 * numeric id and type string. The constructor fills all three members, and public setters keep
 * them writable for serializers.
 */
using System;
using System.Runtime.Serialization;

using ValteMex.Orion.Core.Common.Models;

namespace ValteMex.Orion.Pollers.Framework
{
    /// <summary>
    /// Represents an object that should be processed by background inventory
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class BackgroundInventoryObject
    {
        /// <summary>
        /// No argument is checked; node and objectType are stored as given, including null.
        /// </summary>
        public BackgroundInventoryObject(Node node, int objectId, string objectType)
        {
            ObjectType = objectType;
            ObjectID = objectId;
            NodeObject = node;
        }

        [DataMember]
        public int ObjectID
        {
            get;
            set;
        }

        [DataMember]
        public string ObjectType
        {
            get;
            set;
        }

        [DataMember]
        public Node NodeObject 
        {
            get;
            set;
        }
    }
}
