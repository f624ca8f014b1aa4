// Stand-in for the licensing framework's store data access. The store's location, hashing, algorithms and
// access rights work as plain .NET; the store's key is not here, so no encrypted store content is read and no
// licence is listed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Threading;
using System.Xml;

namespace ValteMex.Licensing.Framework.Store
{
    public class LicenseStoreDAL
    {
        public static string StoreRootPath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "ValteMex"); }
        }

        public static string ChooseDefaultSymmetricAlgorithm()
        {
            return "AES";
        }

        public static SymmetricAlgorithm GetAlgorithmByName(string name)
        {
            return SymmetricAlgorithm.Create(name);
        }

        public static byte[] CalculateHash(byte[] data)
        {
            using (SHA256 sha = SHA256.Create())
            {
                return sha.ComputeHash(data);
            }
        }

        public static bool CompareStoreHashes(byte[] registryHash, byte[] fileHash)
        {
            if (registryHash == null || fileHash == null || registryHash.Length != fileHash.Length)
            {
                return false;
            }
            for (int i = 0; i < registryHash.Length; i++)
            {
                if (registryHash[i] != fileHash[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The store's key is not here: a store that holds encrypted content cannot be read.
        /// </summary>
        public static void Decrypt(XmlDocument storeDocument, SymmetricAlgorithm algorithm)
        {
            if (storeDocument.GetElementsByTagName("EncryptedData", "http://www.w3.org/2001/04/xmlenc#").Count > 0)
            {
                throw new CryptographicException("The license store key is not available");
            }
        }

        public static XmlElement GetStorageElement(XmlDocument storeDocument)
        {
            return storeDocument.DocumentElement;
        }

        public static List<SortedList<DateTime, byte[]>> RetrieveLicensesInternal(XmlElement storageElement)
        {
            return new List<SortedList<DateTime, byte[]>>();
        }

        public static void SetMutexRights(Mutex mutex)
        {
            MutexSecurity security = new MutexSecurity();
            security.AddAccessRule(new MutexAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null),
                MutexRights.Synchronize | MutexRights.Modify, AccessControlType.Allow));
            mutex.SetAccessControl(security);
        }

        public static void SetStoreFilePrivileges(string fileName)
        {
            FileSecurity security = File.GetAccessControl(fileName);
            security.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null),
                FileSystemRights.Modify, AccessControlType.Allow));
            File.SetAccessControl(fileName, security);
        }
    }
}
