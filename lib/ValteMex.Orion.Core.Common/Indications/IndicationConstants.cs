/*
 * Key names under which IndicationHelper stores an indication's id, time, sequence number and
 * account in its property bag.
 */
namespace ValteMex.Orion.Core.Common.Indications
{
    public static class IndicationConstants
    {
        public const string IndicationId = "IndicationId";
        public const string IndicationTime = "IndicationTime";
        public const string SequenceNumber = "SequenceNumber";
        public const string AccountId = "AccountId";
    }
}
