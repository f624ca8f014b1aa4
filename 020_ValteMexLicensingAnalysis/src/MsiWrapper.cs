/*
 * Wraps the Windows Installer calls used to list installed products and read their properties.
 * Status codes become either exceptions or null results.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ValteMex.Licensing.Analysis
{
    internal static class MsiWrapper
    {
        /// <summary>
        /// Requests product codes by increasing index until ERROR_NO_MORE_ITEMS, so the list is in
        /// enumeration order; any status other than success or no more items aborts with an
        /// ApplicationException.
        /// </summary>
        public static List<string> EnumProducts()
        {
            int num = 0;
            List<string> products = new List<string>();
            bool done = false;
            while (!done)
            {
                // A fresh buffer is made for each index, with a capacity of 39 characters, holding
                // one product code.
                StringBuilder stringBuilder = new StringBuilder(39);
                int status = MsiNative.MsiEnumProducts(num, stringBuilder);            
                MsiError statusCode = (MsiError) status;
                if (statusCode == MsiError.ERROR_NO_MORE_ITEMS)
                {
                    done = true;
                }
                else if (statusCode == MsiError.ERROR_SUCCESS)
                {
                    products.Add(stringBuilder.ToString());
                }
                else
                {
                    throw new ApplicationException(string.Format("MsiEnumProducts returned {0}", statusCode.ToString()));    
                }
                num++;
            }

            return products;            
        }

        /// <summary>
        /// Gets a string property of an MSI product.
        /// </summary>
        /// <param name="productCode">Product Code</param>
        /// <param name="propertyName">String Property to get</param>
        /// <returns>Property value</returns>
        public static string MsiGetProductInfo(string productCode, string propertyName)
        {
            // Tries a 512-character buffer first and retries once with 4096 only on
            // ERROR_MORE_DATA; a second failure or any other status returns null instead of
            // throwing.
            int length = 512;
            StringBuilder buffer = new StringBuilder(512);
            int status = MsiNative.MsiGetProductInfo(productCode, propertyName, buffer, ref length);
            MsiError statusCode = (MsiError)status;
            if (statusCode == MsiError.ERROR_MORE_DATA)
            {
                length = 4096;
                buffer = new StringBuilder(length);
                status = MsiNative.MsiGetProductInfo(productCode, propertyName, buffer, ref length);
                statusCode = (MsiError)status;
            }

            if (statusCode != MsiError.ERROR_SUCCESS)
            {
                return null;
            }

            return buffer.ToString();
        }
    }
}
