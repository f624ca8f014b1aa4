using System;
namespace ValteMex.JobEngine.AgentSupport
{   
    /// <summary>
    /// Class that provides communication settings.
    /// </summary>
    [Serializable]
    public class CommunicationSettings
    {
        /// <summary>
        /// SWI Agent engine endpoint pipe name.
        /// </summary>
        public string Endpoint { get; set; }

        /// <summary>
        /// SWI Agent AMA assigned client ID.
        /// </summary>
        public string ClientId { get; set; }
    }
}
