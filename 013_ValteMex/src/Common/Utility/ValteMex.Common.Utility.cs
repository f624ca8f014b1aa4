namespace ValteMex.Common.Utility
{
    using System.Security.Cryptography;
    using ValteMex.Logging;
    
    public static class FIPSHelper
    {
        // For some reason, the encryption hangs if we try to create a MD5CryptoServiceProvider when FIPS
        // encryption is enabled. Apparently, it worked under .NET 1.1 though.
        // That is why we check whether FIPS is enabled by creating one.
        // This class needs to be here in Common.Utility namespace, because it uses settings from 
        // Common and Logger from Logger
        
        private static bool _checked = false;
        private static bool _result = false;

        private static Log _log = new Log();
        
        /// <summary>
        /// Checks if FIPS encryption is enabled. The check is made the first time this function is called.
        /// </summary>
        public static bool FIPSRestrictionEnabled
        {
            get
            {
                if (FIPSHelper._checked)
                    return FIPSHelper._result;

                try
                {
                    // Only whether construction succeeds matters here. The instance is not used.
                    MD5CryptoServiceProvider md5Hash = new MD5CryptoServiceProvider();
                    FIPSHelper._result = false;
                    FIPSHelper._checked = true;
                }
                catch(System.InvalidOperationException)
                {
                    // Under the FIPS policy, creating this provider throws
                    // InvalidOperationException. That outcome is cached like a success.
                    FIPSHelper._log.Info("FIPS is enabled, MD5CryptoServiceProvider wasn't created");
                    FIPSHelper._result = true;
                    FIPSHelper._checked = true;
                }
                catch (System.Exception e)
                {
                    FIPSHelper._log.Error("Creation of MD5CryptoServiceProvider failed", e);
                    // _checked is left false here, so the next call tries again instead of caching
                    // this failure.
                    FIPSHelper._result = false;
                }

                return FIPSHelper._result;
            }
        }
    }
}
