/*
 * Converts MAC addresses between four forms. These are three dotted groups of four uppercase hex
 * digits, a 12-digit hex string, a dotted decimal OID of six byte values, and a six-character
 * string holding one character per byte. Separators ".", ":" and "-" are stripped first where a
 * method handles them. Several methods return a fixed fallback instead of throwing: DottedMAC
 * gives "0000.0000.0000", DecOIDToMAC gives "00.00.00.00.00.00", and MACtoDecOID gives an empty
 * string for input that is too short. MACString2Bin relies on CleanMAC always producing exactly
 * twelve digits.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;

namespace ValteMex.Orion.MacroProcessor
{
    internal static class MAC_Functions
    {
        private const string ZeroMACAddress = "0000.0000.0000";
        private static char[] mLowerCaseHex = new char[] { 'a', 'b', 'c', 'd', 'e', 'f' };

        /// <summary>
        /// Example: "00-1a-2b-3c-4d-5e" loses its dashes, is uppercased to "001A2B3C4D5E" and
        /// becomes "001A.2B3C.4D5E". Digits past the twelfth are dropped. Fewer than twelve make
        /// Substring throw, which ends in the zero address, and null or empty input also gives the
        /// zero address.
        /// </summary>
        internal static string DottedMAC(string Address)
        {
            if (!string.IsNullOrEmpty(Address))
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder(14);
                if (Address.Contains("."))
                {
                    Address = Address.Replace(".", string.Empty);
                }
                if (Address.Contains(":"))
                {
                    Address = Address.Replace(":", string.Empty);
                }
                if (Address.Contains("-"))
                {
                    Address = Address.Replace("-", string.Empty);
                }
                // Trim runs after the separators are removed, so only outer spaces go; inner
                // spaces stay and end up inside the groups.
                if (Address.EndsWith(" ") || Address.StartsWith(" "))
                {
                    Address = Address.Trim();
                }
                // Uppercasing happens only when a lowercase a to f is present; no other letters
                // are checked.
                if (Address.IndexOfAny(mLowerCaseHex) > -1)
                {
                    Address = Address.ToUpperInvariant();
                }
                try
                {
                    System.Text.StringBuilder builder = sb;
                    builder.Append(Address.Substring(0, 4));
                    builder.Append('.');
                    builder.Append(Address.Substring(4, 4));
                    builder.Append('.');
                    builder.Append(Address.Substring(8, 4));
                    return builder.ToString();
                }
                catch (Exception exception)
                {
                    // The exception is recorded in the VB error state and cleared at once, so it
                    // is swallowed and control falls through to the zero-address return.
                    ProjectData.SetProjectError(exception);
                    ProjectData.ClearProjectError();
                }
            }
            return ZeroMACAddress;
        }

        /// <summary>
        /// Reads the first six hex pairs once separators are removed and writes each one as a
        /// decimal byte, joined with dots: "00:1A:2B:3C:4D:5E" becomes "0.26.43.60.77.94".
        /// Characters beyond twelve are ignored. A pair that is not hex makes Conversions.ToInteger
        /// throw out of this method.
        /// </summary>
        internal static string MACtoDecOID(string Mac)
        {
            System.Text.StringBuilder sbMac = new System.Text.StringBuilder(Mac);
            sbMac.Replace(".", string.Empty);
            sbMac.Replace("-", string.Empty);
            sbMac.Replace(":", string.Empty);
            if (sbMac.Length < 12)
            {
                return string.Empty;
            }
            else
            {
                System.Text.StringBuilder oid = new System.Text.StringBuilder(50);
                string separator = string.Empty;
                string macStr = sbMac.ToString();
                int idx = 0;
                do
                {
                    oid.Append(separator);
                    oid.Append(Conversions.ToInteger("&H" + macStr.Substring(idx, 2)));
                    // The separator is empty before the first byte and "." before every later one.
                    if (separator.Length == 0)
                    {
                        separator = ".";
                    }
                    // idx takes the values 0, 2, 4, 6, 8 and 10, which is six pairs in all.
                    idx = checked(idx + 2);
                }
                while (idx <= 10);
                return oid.ToString();
            }
        }

        /// <summary>
        /// Keeps only the hex digits, lowercased, places them behind twelve leading zeros and
        /// returns the rightmost twelve. For example, "1A-2B" gives "000000001a2b", and input with
        /// fourteen digits loses its first two. The output always has exactly twelve characters.
        /// </summary>
        internal static string CleanMAC(string MACAddress)
        {
            System.Text.StringBuilder sbMAC = new System.Text.StringBuilder("000000000000", 24);
            MACAddress = MACAddress.ToLowerInvariant();
            int num = checked(MACAddress.Length - 1);
            for (int i = 0; i <= num; i = checked(i + 1))
            {
                string chr = MACAddress.Substring(i, 1);
                if ("0123456789abcdef".Contains(chr))
                {
                    sbMAC.Append(chr);
                }
            }
            return Strings.Right(sbMAC.ToString(), 12);
        }

        /// <summary>
        /// Turns each of the six CleanMAC pairs into one character whose code is that byte value,
        /// giving a six-character string.
        /// </summary>
        internal static string MACString2Bin(string MACAddress)
        {
            System.Text.StringBuilder sbBIN = new System.Text.StringBuilder(10);
            string sMACClean = CleanMAC(MACAddress);
            int idx = 0;
            do
            {
                sbBIN.Append(Strings.Chr(Conversions.ToInteger("&H" + sMACClean.Substring(idx, 2))));
                idx = checked(idx + 2);
            }
            while (idx <= 10);
            return sbBIN.ToString();
        }

        /// <summary>
        /// Writes each character's Asc code as two uppercase hex digits; Mid is 1-based, so i
        /// starts at 1. It then keeps the rightmost twelve behind twelve zeros. Short input is
        /// therefore left-padded with zeros, and more than six characters keep only the last six.
        /// </summary>
        internal static string MACBin2String(string MACAddress)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder("000000000000", 24);
            int num = MACAddress.Length;
            for (int i = 1; i <= num; i++)
            {
                sb.Append(Strings.Right("0" + Strings.Asc(Strings.Mid(MACAddress, i, 1)).ToString("X", System.Globalization.CultureInfo.InvariantCulture), 2));
            }
            string str = Strings.Right(sb.ToString(), 12);
            return str;
        }

        /// <summary>
        /// Uses the last six dot-separated parts, so an OID with a longer prefix still yields the
        /// MAC from its tail. Each decimal part becomes two hex digits: "1.2.0.26.43.60.77.94"
        /// gives "001A2B3C4D5E", or "001A.2B3C.4D5E" when bClean is false. Fewer than six parts, no
        /// dot, empty or null input, or a non-numeric part all lead to the fallback.
        /// </summary>
        internal static string DecOIDToMAC(string DecOID, bool bClean = true)
        {
            try
            {
                if (DecOID.Length > 0 && DecOID.Contains("."))
                {
                    string[] parts = DecOID.Split('.');
                    int ub = parts.GetUpperBound(0);
                    if (ub >= 5)
                    {
                        System.Text.StringBuilder sb = new System.Text.StringBuilder(20);
                        int AdjIdx = 0;
                        int NonSeparated = checked(ub - 5);
                        for (int i = NonSeparated; i <= ub; i = checked(i + 1))
                        {
                            // Empty parts, such as those from ".." in the input, add nothing and
                            // do not count toward AdjIdx.
                            if (parts[i].Length > 0)
                            {
                                sb.Append(Conversion.Hex(parts[i]).PadLeft(2, '0'));

                                if (!bClean)
                                {
                                    AdjIdx = checked(AdjIdx + 1);
                                    // A dot follows every second appended byte, except when the
                                    // current part is the last one.
                                    if (AdjIdx % 2 == 0 && i != ub)
                                    {
                                        sb.Append('.');
                                    }
                                }
                            }
                        }
                        return sb.ToString();
                    }
                }
            }
            catch (Exception exception)
            {
                ProjectData.SetProjectError(exception);
                ProjectData.ClearProjectError();
            }
            return "00.00.00.00.00.00";
        }
    }
}
