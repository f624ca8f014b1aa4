/*
 * Single-method contract that passes an IIndication to its implementer for publishing.
 */
using ValteMex.Orion.Core.Common.Indications;

namespace ValteMex.VIM.Common.Notification
{
	public interface IIndicationPublisher
	{
		void ReportIndication(IIndication indication);
	}
}
