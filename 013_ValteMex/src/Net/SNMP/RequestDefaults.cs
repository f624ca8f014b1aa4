namespace ValteMex.Net.SNMP
{
    /// <summary>
    /// Values used when a request leaves a setting unset; they are static fields, so changing one
    /// affects every later request in the process.
    /// </summary>
    internal struct RequestDefaults
    {
        /// <summary>
        /// How many times should we retry and request before we fail.
        /// </summary>
        public static int Retries = 2;
        /// <summary>
        /// How long, in milliseconds, before we timeout.
        /// </summary>
        public static int Timeout = 2000;
        /// <summary>
        /// What SNMP Version should we use.
        /// </summary>
        public static int Version = 0;
        /// <summary>
        /// What port should we send to.
        /// </summary>
        public static int Port = 161;
        /// <summary>
        /// What port should we send Trap's to.
        /// </summary>
        public static int TrapTargetPort = 162;
        /// <summary>
        /// What port should we send from.
        /// </summary>
        public static int SendingPort = 0;

        /// <summary>
        /// Get is the default when no query type is chosen.
        /// </summary>
        public static SNMPQueryType QueryType = SNMPQueryType.Get;

        public static int NonRepeaters = 0;
        public static int MaxReps = 0;
    }

    /// <summary>
    /// Markers meaning a setting was never given; -1 is outside every valid range used in
    /// RequestDefaults, so it cannot be mistaken for a real value.
    /// </summary>
    internal struct RequestNotSets
    {
        public static int Retries = -1;

        public static int Timeout = -1;

        public static int Version = -1;

        public static int Port = -1;

        public static int TrapTargetPort = -1;

        public static int SendingPort = -1;

        public static SNMPQueryType QueryType = SNMPQueryType.NotSet;

        public static int NonRepeaters = -1;
        public static int MaxReps = -1;


    }
}
