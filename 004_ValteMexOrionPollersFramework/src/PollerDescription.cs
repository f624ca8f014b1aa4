/*
 * Plain holder of the type names a poller reports about itself.
 */
namespace ValteMex.Orion.Pollers.Framework
{
	public class PollerDescription
	{
		public string PollerType { get; set; }

		public string ResultType { get; set; }

		public string ProgressType { get; set; }
	}
}
