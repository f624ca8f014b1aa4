namespace ValteMex.NTM.BootstrapperBA
{
    /// <summary>
    /// HRESULT status codes that the engine hands to its callbacks.
    /// </summary>
    public static class Hresult
    {
        /// <summary>
        /// Success codes have the sign bit clear, so 0 and positive values succeed.
        /// </summary>
        public static bool Succeeded(int status)
        {
            return status >= 0;
        }
    }
}
