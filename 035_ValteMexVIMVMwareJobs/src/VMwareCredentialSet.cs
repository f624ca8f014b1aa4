/*
 * Groups a list of VMware credentials as one credential object with its own type URI. The probe
 * job reads this set from the job description and gives every node its Data list.
 */
using System;
using System.Collections.Generic;
using ValteMex.JobEngine.Security;
using ValteMex.JobEngine.Serialization;

namespace ValteMex.VIM.VMware.Jobs
{
    public class VMwareCredentialSet : CredentialBase
    {
        private const string CredentialsUri = "http://www.valtemex.com/orion/2010/02/credentials#vmwareset";

        public List<VMwareCredential> Data { get; set; }

        /// <summary>
        /// Any exception during serialization yields null rather than reaching the caller.
        /// </summary>
        public override string ToXmlString()
        {
            try
            {
                return SerializationHelper<VMwareCredentialSet>.ToXmlString(this);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public override string CredentialType { get { return CredentialsUri; } }
    }
}
