/*
 * Integer codes for statistics polling (1) and configuration polling (2).
 */
namespace ValteMex.VIM.Common.Constants
{
	public class PollingTaskTypes
	{
        public const int StatisticsPolling = 1;
		public const int ConfigurationPolling = 2;
	}
}
