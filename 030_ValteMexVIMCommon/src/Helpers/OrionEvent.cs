/*
 * Implements IOrionEvent by forwarding each WriteEvent overload unchanged to the static
 * BusinessLayerOrionEvent.WriteEvent overload with the same arguments. This lets code that holds
 * an IOrionEvent instance write events through the static writer.
 */
using ValteMex.Orion.Core.Common;

namespace ValteMex.VIM.Common.Helpers
{
    public class OrionEvent : IOrionEvent
    {
        public void WriteEvent(string eventMessage, int eventType)
        {
            BusinessLayerOrionEvent.WriteEvent(eventMessage, eventType);
        }

        public void WriteEvent(string eventMessage, int eventType, int nodeID, int netObjectId)
        {
            BusinessLayerOrionEvent.WriteEvent(eventMessage, eventType, nodeID, netObjectId);
        }

        public void WriteEvent(string eventMessage, int eventType, int nodeID, int netObjectId, string netObjectType)
        {
            BusinessLayerOrionEvent.WriteEvent(eventMessage, eventType, nodeID, netObjectId, netObjectType);
        }

        public void WriteEvent(string eventMessage, int eventType, int nodeID, string netObjectType, string netObjectValue)
        {
            BusinessLayerOrionEvent.WriteEvent(eventMessage, eventType, nodeID, netObjectType, netObjectValue);
        }
    }
}
