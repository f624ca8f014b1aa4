/*
 * Translates raw Hyper-V WMI status numbers into the program's model types. Power state comes from
 * an enabled-state code, falling back to service state from the operational status array. Managed
 * status comes from a health state and operational status pair. The class also extracts the
 * virtual machine id part of a network adapter instance id. All methods are static and keep no
 * state.
 */
using System;
using ValteMex.VIM.Common;
using ValteMex.VIM.Common.Models;

namespace ValteMex.VIM.Pollers.HyperV.WMI
{
    public static class HyperVPollerHelper
    {
        /// <summary>
        /// The isVirtualizationV2 flag selects which code table applies. 2 and 3 map the same way
        /// in both tables, but codes from 32768 up appear only in the second. Any code that is not
        /// listed stays Unknown. For example, (false, 32769) gives Suspended, while (true, 32769)
        /// stays Unknown unless the fallback below applies.
        /// </summary>
        public static VirtualMachineStateType GetVmPowerState(bool isVirtualizationV2, ushort enabledState, ushort[] operationalStatusArray)
        {
            var powerState = VirtualMachineStateType.Unknown;
            if (isVirtualizationV2)
            {
                // http://msdn.microsoft.com/en-us/library/cc136645%28VS.85%29.aspx
                switch (enabledState)
                {
                    case 2:
                        powerState = VirtualMachineStateType.PoweredOn;
                        break;

                    case 3:
                        powerState = VirtualMachineStateType.PoweredOff;
                        break;

                    case 10:    // Starting
                        powerState = VirtualMachineStateType.PoweringOn;
                        break;

                    case 4:     // Shutting Down
                        powerState = VirtualMachineStateType.ShuttingDown;
                        break;
                    case 9:     // Paused
                        powerState = VirtualMachineStateType.Paused;
                        break;
                    case 6:     // Suspended - 'Saved' in GUI
                        powerState = VirtualMachineStateType.Suspended;
                        break;
                }
            }
            else
            {
                // http://msdn.microsoft.com/en-us/library/cc136812%28v=VS.85%29.aspx
                switch (enabledState)
                {
                    case 2:
                        powerState = VirtualMachineStateType.PoweredOn;
                        break;

                    case 3:
                        powerState = VirtualMachineStateType.PoweredOff;
                        break;

                    case 32768:
                        powerState = VirtualMachineStateType.Paused;
                        break;

                    case 32769:
                        powerState = VirtualMachineStateType.Suspended;
                        break;

                    case 32770:
                        powerState = VirtualMachineStateType.PoweringOn;
                        break;

                    case 32771:
                        powerState = VirtualMachineStateType.ServiceState;
                        break;

                    case 32773:
                        powerState = VirtualMachineStateType.Saving;
                        break;

                    case 32774:
                        powerState = VirtualMachineStateType.ShuttingDown;
                        break;

                    case 32776:
                        powerState = VirtualMachineStateType.Pausing;
                        break;

                    case 32777:
                        powerState = VirtualMachineStateType.Resuming;
                        break;
                }
            }

            // The fallback runs only when the switch left the state Unknown, and it checks only
            // the second element; a null array or one with fewer than two elements is ignored. For
            // example, an unlisted enabledState with operational status {2, 0x8003} gives
            // ServiceState, while {2, 0x8007} stays Unknown.
            if (powerState == VirtualMachineStateType.Unknown
                && operationalStatusArray != null
                && operationalStatusArray.Length > 1
                && operationalStatusArray[1] >= 0x8000 && operationalStatusArray[1] <= 0x8006)
            {
                // 'Service' state.
                powerState = VirtualMachineStateType.ServiceState;
            }

            return powerState;
        }

        /// <summary>
        /// Only health state 5 can produce Managed or Warning, and only with the listed operational
        /// codes. 20 and 25 give Unmanaged whatever the operational status. Everything else,
        /// including health 5 with an unlisted code such as 4, yields UnknownOrOffline.
        /// </summary>
        public static VimManagedStatus DetermineManagedStatus(ushort healthState, ushort operationalStatus)
        {
            var managed = VimManagedStatus.UnknownOrOffline;

            switch (healthState)
            {
                case 5:
                    switch (operationalStatus)
                    {
                        case 2:     // Ok/Good 
                        case 10:    // Stopping/Shutting Down
                        case 11:    // Enabled/Was Active(when Shutting Down)
                        case 15:    // Starting/Enabling
                            managed = VimManagedStatus.Managed;
                            break;

                        case 3:     // Degraded
                        case 5:     // Predictive Failure
                            managed = VimManagedStatus.Warning;
                            break;
                    }
                    break;

                case 20:    // Major Failure
                case 25:    // Critical Failure
                    managed = VimManagedStatus.Unmanaged;
                    break;
            }
            return managed;
        }

        /// <summary>
        /// Parse VM Guid from NIC's InstanceID
        /// </summary>
        /// <param name="instanceID">NIC's InstanceID</param>
        public static string ParseVmGuidFromNicInstanceID(string instanceID)
        {
            // Example: "X:ABC\DEF" splits into "X" and "ABC\DEF", and then "ABC" is returned. A
            // null instanceID throws here, because Split is called on it.
            var splited = instanceID.Split(':');

            // Input with no colon or with more than one colon returns null, for example "abc" or
            // "a:b:c".
            if (splited.Length != 2)
            {
                return null;
            }

            // Without a backslash the whole second part is returned, so "X:ABC" gives "ABC".
            splited = splited[1].Split('\\');

            if (splited.Length < 1)
            {
                return null;
            }

            return splited[0];

        }
    }
}
