/*
 * Helpers for the license diagnostics: formatting byte arrays for logs, comparing byte arrays by
 * content, and building a LicenseStore step by step. Store construction creates the formatter,
 * data access layer and validator separately, logging success or the exception at each step, so
 * the log shows which component failed. A component that fails to construct is passed on as null.
 */
using System;
using System.Collections.Generic;
using System.Text;

using ValteMex.Licensing.Framework.Interfaces;
using ValteMex.Licensing.Framework.Store;
using ValteMex.Licensing.Framework;

using ValteMex.Logging;

namespace ValteMex.Licensing.Analysis
{
    internal static class LicenseStoreHelper
    {
        private static readonly Log log = new Log();

        /// <summary>
        /// Get a string representation of input byte array.
        /// </summary>
        /// <param name="bytes">Byte array to represent as a string</param>
        /// <returns>String representation</returns>
        public static string GetByteArrayString(byte[] bytes)
        {
            // Distinct markers for null and empty keep the two cases apart in a log.
            if (bytes == null)
            {
                return "<NULL>";
            }

            if (bytes.Length == 0)
            {
                return "<EMPTY>";
            }
            // Each byte is written in decimal followed by a space, and the trailing space is then
            // removed; {1, 255, 0} gives "1 255 0".
            StringBuilder builder = new StringBuilder();
            foreach (byte b in bytes)
            {
                builder.AppendFormat("{0} ", b);
            }
            return builder.Remove(builder.Length - 1, 1).ToString();
        }

        /// <summary>
        /// Builds a store only for the logging done along the way; the instance is discarded.
        /// </summary>
        internal static void InitStoreDebug()
        {
           GetStoreDebug();
        }

        /// <summary>
        /// Get at instance of a License store using debug methods in log in case of errors
        /// </summary>
        /// <returns></returns>
        internal static LicenseStore GetStoreDebug()
        {
            // Each component is built in its own try, so a failure is logged and construction
            // continues with null for that piece.
            LicenseBinaryFormatter formatter;
            #region Create store instance

            log.Info("Creating formatter");
            try
            {
                formatter = new LicenseBinaryFormatter();
                log.Info("License formatter instance was created successfully");
            }
            catch (Exception ex)
            {
                log.Error("Creating formatter", ex);
                formatter = null;
            }

            LicenseStoreDAL dataAccessLayer;
            log.Info("Creating data access layer");
            try
            {
                dataAccessLayer = new LicenseStoreDAL();
                log.Info("LicenseStoreDAL instance was created successfully");
            }
            catch (Exception ex)
            {
                log.Error("Creating data access layer", ex);
                dataAccessLayer = null;
            }

            LicenseValidator validator;
            log.Info("Creating validator");
            try
            {
                validator = new LicenseValidator();
                log.Info("LicenseValidator instance was created successfully");
            }
            catch (Exception ex)
            {
                log.Error("Creating validator", ex);
                validator = null;
            }

            LicenseStore store;
            log.Info("Creating store instance");
            try
            {
                // The store receives whatever components were built, nulls included; if its
                // constructor throws, the method returns null, so callers must handle a null
                // store.
                store = new LicenseStore(formatter, dataAccessLayer, validator);
                log.Info("License store instance was created successfully");
            }
            catch (Exception ex)
            {
                log.Error("Creating License Store", ex);
                store = null;
            }

            #endregion

            return store;
        }

        /// <summary>
        /// Compare arrays.
        /// </summary>
        /// <param name="array1">First array</param>
        /// <param name="array2">Second array</param>
        /// <returns>True if both arrays have equal length and all the members are also equal.</returns>
        public static bool CompareArrays(byte[] array1, byte[] array2)
        {
            // Same reference also covers both arrays being null, which counts as equal.
            if (array1 == array2)
            {
                return true;
            }
     
            // Exactly one array is null here, so they differ.
            if (array1 == null || array2 == null)
            {
                return false;
            }

            if (array1.Length != array2.Length)
            {
                return false;
            }

            // Stops at the first differing byte; {1, 2, 3} against {1, 2, 4} returns false at
            // index 2.
            for (int i = 0; i < array1.Length; i++)
            {
                if (array1[i] != array2[i])
                {
                    return false;
                }
            }

            return true;
        }
    }
}
