using System.Collections.Generic;
using ValteMex.Orion.Topology.Framework.Common;

namespace ValteMex.Orion.Topology.Framework.Engine
{
	/// <summary>
	/// A node of the calculated topology: its features keyed by feature ID and the links that start
	/// at it.
	/// </summary>
	public interface INode
	{
		NID Id { get; }

		bool HasFeature(int featureId);
		Maybe<T> GetFeature<T>(int featureId) where T : IFeature;
		void SetFeature<T>(T value) where T : IFeature;
		IEnumerable<IFeature> GetFeatures();

		void AddLinkTo(ILinkTo linkTo);
		IEnumerable<ILinkTo> GetLinks();
		IEnumerable<T> GetLinksOfType<T>() where T : class, ILinkTo;
	}
}
