using System.Configuration;

namespace ValteMex.JobEngine.Throttling
{
    /// <summary>
    /// Takes the unit weight from the throttling settings, reading them again on each refresh.
    /// </summary>
    internal class UnitWeightProvider : IUnitWeightProvider
    {
        private double unitWeight;

        public UnitWeightProvider()
        {
            Refresh();
        }

        public double UnitWeight
        {
            get { return unitWeight; }
        }

        public void Refresh()
        {
            ConfigurationManager.RefreshSection("throttling");
            unitWeight = ThrottleSettings.GetSection().UnitWeight;
        }
    }
}
