/*
 * Models the discovered vSphere service protocol context, keeping URI, login outcome and
 * credential values in the base class's InternalProperties map. The constructor registers each
 * typed entry under PREFIX plus the property name. Each accessor reads or writes that entry's
 * Value and casts it to the declared type.
 */
using System;
using ValteMex.Orion.Discovery.Contract;
using ValteMex.Orion.Discovery.Contract.Protocols;

namespace ValteMex.VIM.Contract.Model
{
    public class VMwareVSphereServiceModel : DiscoveredProtocolContextBase
    {
        public VMwareVSphereServiceModel() : base()
        {
            // Registration has to happen here, before any accessor runs, because every getter and
            // setter indexes InternalProperties by these keys; e.g. Uri uses the key
            // "VIM.VMwareVSphereService.Uri" while its DiscoveredPropertyOfT name ends in "uri".
            InternalProperties.Add(PREFIX + "Uri", new DiscoveredPropertyOfT<string>("VIM.VMwareVSphereService.uri"));
            InternalProperties.Add(PREFIX + "UriId", new DiscoveredPropertyOfT<long>("VIM.VMwareVSphereService.uriId"));
            InternalProperties.Add(PREFIX + "SuccessfullyLogged", new DiscoveredPropertyOfT<bool>("VIM.VMwareVSphereService.successfullyLogged"));
            InternalProperties.Add(PREFIX + "SuccessfullyConnected", new DiscoveredPropertyOfT<bool>("VIM.VMwareVSphereService.successfullyConnected"));
            InternalProperties.Add(PREFIX + "Username", new DiscoveredPropertyOfT<string>("VIM.VMwareVSphereService.username"));
            InternalProperties.Add(PREFIX + "Password", new DiscoveredPropertyOfT<string>("VIM.VMwareVSphereService.password"));
            InternalProperties.Add(PREFIX + "CredentialId", new DiscoveredPropertyOfT<long?>("VIM.VMwareVSphereService.credentialId"));
        }

        private const string PREFIX = "VIM.VMwareVSphereService.";

        public override string ElementName
        {
            get { return "VIM.VMwareVSphereService"; }
        }

        /// <summary>
        /// Nullable, so a null Value reads back as null; Username and Password sit beside it as
        /// separate string entries.
        /// </summary>
        public long? CredentialId
        {
            set { InternalProperties[PREFIX + "CredentialId"].Value = value; }
            get { return (long?)InternalProperties[PREFIX + "CredentialId"].Value; }
        }

        public string Username
        {
            set { InternalProperties[PREFIX + "Username"].Value = value; }
            get { return (string)InternalProperties[PREFIX + "Username"].Value; }
        }

        public string Password
        {
            set { InternalProperties[PREFIX + "Password"].Value = value; }
            get { return (string)InternalProperties[PREFIX + "Password"].Value; }
        }

        public bool SuccessfullyLogged
        {
            set { InternalProperties[PREFIX + "SuccessfullyLogged"].Value = value; }
            get { return (bool)InternalProperties[PREFIX + "SuccessfullyLogged"].Value; }
        }

        public bool SuccessfullyConnected
        {
            set { InternalProperties[PREFIX + "SuccessfullyConnected"].Value = value; }
            get { return (bool)InternalProperties[PREFIX + "SuccessfullyConnected"].Value; }
        }

        public string Uri
        {
            set { InternalProperties[PREFIX + "Uri"].Value = value; }
            get { return (string)InternalProperties[PREFIX + "Uri"].Value; }
        }

        /// <summary>
        /// The getter unboxes Value to long, so it relies on the entry holding a long.
        /// </summary>
        public long UriId
        {
            set { InternalProperties[PREFIX + "UriId"].Value = value; }
            get { return (long)InternalProperties[PREFIX + "UriId"].Value; }
        }

        /// <summary>
        /// Returns ElementName, so both identify this context as "VIM.VMwareVSphereService", which
        /// is also PREFIX without its trailing dot.
        /// </summary>
        public override string ProtocolType
        {
            get { return ElementName; }
        }
    }
}
