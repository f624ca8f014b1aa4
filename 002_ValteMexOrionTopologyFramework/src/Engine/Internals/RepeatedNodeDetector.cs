/*
 * Watches a sequence of nodes and reports when too many in a row look alike, judged by feature
 * count and the sum of IGetHash hashes. CheckNewNode returns false once the run of repeats reaches
 * AllowedRepeats. Reset starts a fresh sequence.
 */
using System.Linq;

namespace ValteMex.Orion.Topology.Framework.Engine.Internals
{
	class RepeatedNodeDetector
	{
		public RepeatedNodeDetector(int allowedRepeats)
		{
			AllowedRepeats = allowedRepeats;
			Reset();

		}

		public int AllowedRepeats { get; private set; }
		int LastFeaturesCount { get; set; }
		int LastHashSum { get; set; }
		int Repeated { get; set; }


		public void Reset()
		{
			// A count of -1 never matches a real count, so the first node after Reset is never a
			// repeat.
			LastFeaturesCount = -1;
			LastHashSum = 0;
			Repeated = 0;
		}


		public bool CheckNewNode(INode node)
		{
			// A limit of zero or below turns detection off.
			if(AllowedRepeats <= 0)
			{
				return true;
			}

			int featuresCount = node.GetFeatures().Count();

			int hashSum = 0;
			foreach(var item in node.GetFeatures().OfType<IGetHash>())
			{
				hashSum += item.GetHash();
			}

			if(featuresCount == LastFeaturesCount &&
				hashSum == LastHashSum)
			{
				++Repeated;

				// With AllowedRepeats 2, the third identical node in a row returns false.
				if(Repeated >= AllowedRepeats)
				{
					return false;
				}

				return true;
			}

			LastFeaturesCount = featuresCount;
			LastHashSum = hashSum;
			Repeated = 0;

			return true;
		}
	}
}
