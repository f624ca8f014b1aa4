/*
 * Pairs a poll result with poller settings; the constructor stores either value as given, null
 * included.
 */
namespace ValteMex.Orion.Pollers.Framework
{
    public sealed class PollerResultAsync
    {
        public PollerResultAsync(PollerResultBase result, PollerSettingsBase configuration)
        {
            this.Result = result;
            this.PollerSettingsBase = configuration;
        }

        public PollerResultBase Result { get; set; }
        public PollerSettingsBase PollerSettingsBase { get; set; }
    }
}
