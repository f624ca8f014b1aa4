namespace ValteMex.JobEngine.ServiceProcess
{
    public enum ServiceOperationMode
    {
        /// <summary>
        /// Regular full operation mode.
        /// </summary>
        Full = 0,
        /// <summary>
        /// Operation mode used when the engine runs as an agent plugin.
        /// </summary>
        AgentPlugin = 1,
    }
}
