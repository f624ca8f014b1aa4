using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.SharedCredentials
{
    /// <summary>
    /// A credential stored once and shared by its owner's users. ID stays null until the credential
    /// is stored; the properties marked with CredentialProperty are what gets stored.
    /// </summary>
    [DataContract(Name = "Credential", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    [Serializable]
    public abstract class Credential
    {
        [DataMember]
        public int? ID { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Set when a stored property of this credential could not be read back.
        /// </summary>
        [DataMember]
        public bool IsBroken { get; set; }

        protected Credential()
        {
        }

        protected void CopyFrom(Credential src)
        {
            this.ID = src.ID;
            this.Name = src.Name;
            this.Description = src.Description;
            this.IsBroken = src.IsBroken;
        }

        public override string ToString()
        {
            return string.Format("{0} (ID: {1}, Name: {2})", GetType().Name, ID, Name);
        }
    }
}
