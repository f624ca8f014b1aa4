/*
 * Maps a device type and object type pair to the view id used for it.
 */
namespace ValteMex.ConfigurationWizard.Common
{
    public class ViewsByDeviceType
    {
        public string DeviceType { get; set; }
        public string ObjectType { get; set; }
        public int ViewId { get; set; }
    }
}
