namespace ValteMex.JobEngine
{
    /// <summary>
    /// Singleton helper which uses only one constructor to create the instance
    /// </summary>
    /// <typeparam name="T">class with the default constructor</typeparam>
    static class Singleton<T> where T : new()
    {
        /// <summary>
        /// The runtime runs this initializer once per closed type T, so every caller shares one
        /// instance.
        /// </summary>
        private static T instance = new T(); //creates the instance

        /// <summary>
        /// Singleton instance for <typeparamref name="T"/>
        /// </summary>
        public static T Instance
        {
            get
            {
                return instance;
            }
        }
    }
}
