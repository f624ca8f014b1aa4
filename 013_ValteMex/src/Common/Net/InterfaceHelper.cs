/*
 * Collapses an interface's administrative and operational status into a single display status, and
 * turns a status into display text.
 */
using ValteMex.Logging;

namespace ValteMex.Common.Net
{
	public static class InterfaceHelper
	{
		public static ObjectStatus InterfaceStatus(ObjectStatus adminStatus, ObjectStatus operStatus)
		{
			switch (operStatus)
			{
				case ObjectStatus.LowerLayerDown:
				case ObjectStatus.Down:
					// A down link counts as Shutdown only when the admin side is Shutdown, e.g.
					// admin Up with oper Down gives Down.
					if (adminStatus == ObjectStatus.Shutdown)
						return ObjectStatus.Shutdown;
					else
						return ObjectStatus.Down;
				case ObjectStatus.Unknown:
				case ObjectStatus.Up:
				case ObjectStatus.Unmanaged:
					return operStatus;
				case ObjectStatus.Dormant:
					return ObjectStatus.Up;
				// Any other operational value, including Warning and Shutdown, is reported as
				// Warning.
				default:
					return ObjectStatus.Warning;
			}
		}

		public static string LookupObjectStatus(ObjectStatus status)
		{
			switch (status)
			{
				case ObjectStatus.Unknown:
				case ObjectStatus.Up:
				case ObjectStatus.Down:
				case ObjectStatus.Warning:
				case ObjectStatus.Dormant:
				case ObjectStatus.Unmanaged:
				case ObjectStatus.Shutdown:
					return status.ToString();
				// Only LowerLayerDown gets a spaced label; the statuses above use their enum
				// names.
				case ObjectStatus.LowerLayerDown:
					return "Lower Layer Down";
				// Any other status displays as "Unknown".
				default:
					return "Unknown";
			}
		}
	}
}
