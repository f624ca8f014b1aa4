/*
 * Gets the serial number for a test product and version from the license store and turns it into a
 * printable machine ID kept in UniqueIdString. The store comes from
 * LicenseStoreHelper.GetStoreDebug. Each stage logs its result or exception instead of throwing,
 * so Run completes and UniqueIdString is just null on failure.
 */
using System;
using ValteMex.Licensing.Framework;
using ValteMex.Licensing.Framework.Store;


namespace ValteMex.Licensing.Analysis.Tasks
{
    /// <summary>
    /// Gets Machine ID of current machine.
    /// </summary>
    internal class SerialNumberTask : TaskBase
    {
        private string productName;
        private string productVersion;

        private string uniqueIdString;

        public override string TaskName
        {
            get { return "Serial Number Task"; }
        }

        public string UniqueIdString
        {
            get { return uniqueIdString; }
        }

        /// <summary>
        /// Nulls are rejected here; empty strings are accepted.
        /// </summary>
        public SerialNumberTask(string testProductName, string testProductVersion)
        {
            if (testProductName == null)
            {
                throw new ArgumentNullException("testProductName");
            }
            if (testProductVersion == null)
            {
                throw new ArgumentNullException("testProductVersion");
            }
            productName = testProductName;
            productVersion = testProductVersion;
        }

        internal override void Run()
        {
            // Cleared first so a failed run never leaves an ID from an earlier run.
            uniqueIdString = null;
            
            LicenseStore store = LicenseStoreHelper.GetStoreDebug();
            #region Get or Create Serial Number

            byte[] serial;
            try
            {

                Print("Retrieving serial number...");
                // The product version is converted to a license version first; a null store from
                // GetStoreDebug makes this call throw, and the catch below logs it.
                serial = store.GetOrCreateSerialNumber(productName, LicenseHelper.GetLicenseVersionFromProductVersion(productVersion));
                Print("Value of serial number array", LicenseStoreHelper.GetByteArrayString(serial));
            }
            catch (Exception ex)
            {
                Log.Error("Retrieving serial from store", ex);
                serial = null;
            }

            #endregion

            #region Create Unique ID

            if (serial != null)
            {
                try
                {
                    Print("Formatting unique machine ID");
                    // Base64 of the serial inside square brackets: bytes {1, 2, 3} give "[AQID]".
                    uniqueIdString = "[" + Convert.ToBase64String(serial) + "]";
                    Print("Serial string is", uniqueIdString);
                }
                catch (Exception ex)
                {
                    Log.Error("Formatting unique machine ID", ex);
                    uniqueIdString = null;
                }
            }

            #endregion
        }
    }
}
