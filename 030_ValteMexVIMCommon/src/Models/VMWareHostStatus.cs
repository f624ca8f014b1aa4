/*
 * Wraps a HostStatus value given either as the enum itself or as an integer.
 */
namespace ValteMex.VIM.Common.Models
{
    /// This class encapsulates a VMWare host status enum.
    public class VMWareHostStatus
    {
        public HostStatus StatusType { get; private set; }

        private VMWareHostStatus(){}

        public VMWareHostStatus(int state)
        {
            // The integer is cast without a range check, so a number that matches no HostStatus
            // member is stored as is.
            StatusType = (HostStatus)state;
        }


        public VMWareHostStatus(HostStatus state)
        {
            StatusType = state;
        }
    }
}
