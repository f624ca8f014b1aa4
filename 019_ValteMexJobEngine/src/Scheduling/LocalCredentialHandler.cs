/*
 * Supplies the RSA keys for credential decryption from a named machine-level key container, which
 * the constructor opens or creates once by building a throwaway provider. Each key property then
 * builds a fresh provider over the same container, so the public and private keys always come from
 * one persisted pair.
 */
using System;
using System.Security.Cryptography;
using ValteMex.JobEngine.Engine;

namespace ValteMex.JobEngine.Scheduling
{
    internal class LocalCredentialHandler : CredentialHandlerBase
    {
        private CspParameters cspParams;

        public LocalCredentialHandler()
        {
            GenerateKey();
        }

        private void GenerateKey()
        {
            cspParams = new CspParameters();
            cspParams.KeyContainerName = "OrionJobScheduler";
            cspParams.Flags |= CspProviderFlags.UseMachineKeyStore;
            //use the cspParams to make a value store representing the key
            new RSACryptoServiceProvider(cspParams);
        }

        protected override RSACryptoServiceProvider PrivateKey
        {
            get
            {
                return new RSACryptoServiceProvider(cspParams);
            }
        }

        protected override string PublicKey
        {
            get
            {
                var provider = new RSACryptoServiceProvider(cspParams);
                return provider.ToXmlString(false);
            }
        }
    }
}
