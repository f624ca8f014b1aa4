using System;
using System.ServiceModel;

namespace ValteMex.Orion.Core.Common
{
    public static class MessageUtilities
    {
        /// <summary>
        /// Closes the object, or aborts it when it is faulted or closing fails.
        /// </summary>
        public static void ShutdownCommunicationObject(ICommunicationObject communicationObject)
        {
            if (communicationObject == null)
                return;

            if (communicationObject.State == CommunicationState.Faulted)
            {
                communicationObject.Abort();
                return;
            }

            try
            {
                communicationObject.Close();
            }
            catch (Exception)
            {
                communicationObject.Abort();
            }
        }
    }
}
