/*
 * Each method tests one bit, so a value with both bits set reports true from both.
 */
namespace ValteMex.Orion.Core.Pollers.Node.ResponseTime.Settings
{
    public static class PolledDataEnumExtenssion
    {
        public static bool IsStatusPolled(this PolledDataFlags me)
        {
            return (me & PolledDataFlags.Status) != 0;
        }

        public static bool IsResponseTimePolled(this PolledDataFlags me)
        {
            return (me & PolledDataFlags.ResponseTime) != 0;
        }
    }
}
