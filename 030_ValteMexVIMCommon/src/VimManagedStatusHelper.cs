/*
 * Maps VMware status strings, VimManagedStatusFlagged values and raw database integers onto
 * VimManagedStatus, picks the most severe status from an array, and turns a status into an HTML
 * color string for web display. All logic is static; the single instance method forwards database
 * ids through the IVimManagedStatusHelper interface.
 */
using System;
using System.Linq;
using System.Drawing;

namespace ValteMex.VIM.Common
{
    /// <summary>
    /// Asistant for <see cref="VimManagedStatus"/>
    /// </summary>
    public class VimManagedStatusHelper : IVimManagedStatusHelper
    {
        private const string YELLOW_STATUS = "yellow";
        private const string GRAY_STATUS = "gray";
        private const string RED_STATUS = "red";
        private const string GREEN_STATUS = "green";

        /// <summary>
        /// Translates VMware managed property "status" to <see cref="VimManagedStatus"/> type
        /// used to describe managed object's overall status defined by Orion and VMware.
        /// </summary>
        /// <param name="vmwareStatus">Physical managed object's status.</param>
        /// <returns><see cref="VimManagedStatus"/> of a physical managed object accordingly.</returns>
        /// <remarks>
        /// https://pubs.vmware.com/vi3/contrib/webhelp/sdk25/vim.ManagedEntity.Status.en.html
        /// </remarks>
        public static VimManagedStatus GetVimManagedStatus(string vmwareStatus)
        {
            // Matching is case-insensitive through lowercasing, a null argument throws
            // NullReferenceException, and any unrecognized text maps to Unknown just like gray.
            switch (vmwareStatus.ToLower())
            {
                case YELLOW_STATUS:
                    return VimManagedStatus.Warning;

                case GRAY_STATUS:
                    return VimManagedStatus.Unknown;

                case RED_STATUS:
                    return VimManagedStatus.Critical;

                case GREEN_STATUS:
                    return VimManagedStatus.Up;

                default:
                    return VimManagedStatus.Unknown;
            }
        }
        
        
        public static VimManagedStatus GetVimManagedStatusFromFlags(VimManagedStatusFlagged fl)
        {
            // A one-to-one mapping; any value outside the seven listed cases throws
            // ArgumentException instead of falling back to Unknown.
            switch (fl)
            {
                case VimManagedStatusFlagged.Critical: 
                    return VimManagedStatus.Critical;
                case VimManagedStatusFlagged.Down:
                    return VimManagedStatus.Down;
                case VimManagedStatusFlagged.NotLicensed:
                    return VimManagedStatus.NotLicensed;
                case VimManagedStatusFlagged.Undefined:
                    return VimManagedStatus.Undefined;
                case VimManagedStatusFlagged.Unknown:
                    return VimManagedStatus.Unknown;
                case VimManagedStatusFlagged.Up:
                    return VimManagedStatus.Up;
                case VimManagedStatusFlagged.Warning:
                    return VimManagedStatus.Warning;

                default:
                    throw new ArgumentException();
            }
        } 
       


        public static VimManagedStatus ParseDatabaseValue(int dbValue)
        {
            // The cast never fails for any int, so IsDefined filters out numbers that are not enum
            // members and those become Unknown.
            VimManagedStatus value = (VimManagedStatus)dbValue;
            if (Enum.IsDefined(typeof(VimManagedStatus), value))
                return value;

            return VimManagedStatus.Unknown;
        }

        /// <summary>
        /// Returns set color for Orion WEB site values.
        /// </summary>
        public static string GetWebColorForStatus(VimManagedStatus status)
        {
            Color color;
            // Statuses without a case here, such as Critical and Undefined, fall through to White.
            switch (status)
            {
                case VimManagedStatus.Down:
                    color = Color.OrangeRed;
                    break;
                case VimManagedStatus.NotLicensed:
                    color = Color.Orange;
                    break;
                case VimManagedStatus.Unknown:
                    color = Color.LightGray;
                    break;
                case VimManagedStatus.Up:
                    color = Color.FromArgb(218, 247, 204);
                    break;
                case VimManagedStatus.Warning:
                    color = Color.LightYellow;
                    break;                
                default:
                    color = Color.White;
                    break;
            }
            // ColorTranslator returns a name for known colors such as "OrangeRed" and hex for
            // custom ones; the Up color 218, 247, 204 becomes "#DAF7CC".
            return ColorTranslator.ToHtml(color);
        }

        /// <summary>
        /// Returns the most severe status in the given list. 
        /// </summary>
        /// <param name="statuses">Cannot be null</param>
        /// <exception cref="ArgumentNullException">When the array is null. </exception>        
        public static VimManagedStatus GetHighestSeverityStatus(VimManagedStatus[] statuses)
        {
            if (statuses == null)
                throw new ArgumentNullException();
            // Severity order is Down, Critical, Warning, Unknown, then Up; NotLicensed and
            // Undefined are ignored, so an empty array or one holding only those gives Up, and
            // {Up, Unknown, Warning} gives Warning.
            if (statuses.Contains(VimManagedStatus.Down)) return VimManagedStatus.Down;
            if (statuses.Contains(VimManagedStatus.Critical)) return VimManagedStatus.Critical;
            if (statuses.Contains(VimManagedStatus.Warning)) return VimManagedStatus.Warning;
            if (statuses.Contains(VimManagedStatus.Unknown)) return VimManagedStatus.Unknown;
            return VimManagedStatus.Up;
        }

        #region IVimManagedStatusHelper Members
        public VimManagedStatus MapStatusId(int statusId)
        {
            return ParseDatabaseValue(statusId);
        }

        #endregion
    }
}
