using System;
using System.Globalization;
using System.Threading;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.Core.Common.i18n
{
    /// <summary>
    /// Switches the current thread's cultures and puts the previous ones back when disposed.
    /// </summary>
    public sealed class LocaleThreadState : IDisposable
    {
        private readonly CultureInfo culture;
        private readonly CultureInfo uiCulture;

        private LocaleThreadState(CultureInfo newCulture)
        {
            culture = Thread.CurrentThread.CurrentCulture;
            uiCulture = Thread.CurrentThread.CurrentUICulture;
            Thread.CurrentThread.CurrentCulture = newCulture;
            Thread.CurrentThread.CurrentUICulture = newCulture;
        }

        /// <summary>
        /// The product's primary locale (the core key's LocalePrimary value, "en-US" when not set).
        /// </summary>
        public static LocaleThreadState EnsurePrimaryLocale()
        {
            return new LocaleThreadState(CultureInfo.GetCultureInfo(OrionConfiguration.GetCoreSetting("LocalePrimary", "en-US")));
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = uiCulture;
        }
    }
}
