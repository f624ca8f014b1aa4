using System;
using ValteMex.Internationalization.Extensions;

namespace ValteMex.Common.Snmp
{
    public static class VolumeTypeHelper
    {
        /// <summary>
        /// Get localized volume type label
        /// </summary>
        /// <param name="volumeType">Volume label</param>
        /// <returns>Localized volume type</returns>
        public static string GetLocalizedVolumeType(VolumeType volumeType)
        {
            // LocalizedLabel may return null when no localized text exists, so the member name is
            // used as a fallback label instead.
            return volumeType.LocalizedLabel() ?? volumeType.ToString("G");
        }

        /// <summary>
        /// Convert string name to VolumeType enum
        /// </summary>
        /// <param name="volumetype">VolumeType as string</param>
        public static VolumeType GetVolumeTypeFromName(string volumetype)
        {
            return EnumHelper.GetMemberFromName<VolumeType>(volumetype);
        }

		/// <summary>
		/// Determine if volume type uses removable storage
		/// </summary>
		public static bool IsItRemovableType(VolumeType volumeType)
        {
            bool retVal = false;
            // Result is true exactly when the type appears in GetRemovableTypes, so adding a
            // member there is enough to make it removable here.
            foreach (var type in GetRemovableTypes())
            {
                retVal |= volumeType == type;
            }
            return retVal;
        }


        /// <summary>
        /// Returns all removable type
        /// </summary>
        /// <returns>Removable volume type</returns>
        public static VolumeType[] GetRemovableTypes()
        {
            // A new array is returned on each call, so callers may modify it without affecting
            // later calls.
            return new[]{VolumeType.CompactDisk,VolumeType.FloppyDisk, VolumeType.RemovableDisk};
        }
    }
}
