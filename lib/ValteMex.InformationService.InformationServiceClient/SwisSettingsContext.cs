using System;

namespace ValteMex.InformationService.InformationServiceClient
{
    /// <summary>
    /// Query settings for the calling thread while the context is open. With AppendErrors the
    /// errors the service reports beside a partial result go into the filled table's "Errors"
    /// extended property instead of failing the fill.
    /// </summary>
    public class SwisSettingsContext : IDisposable
    {
        [ThreadStatic]
        private static SwisSettingsContext current;

        private readonly SwisSettingsContext previous;

        public SwisSettingsContext()
        {
            previous = current;
            current = this;
        }

        public static SwisSettingsContext Current
        {
            get { return current; }
        }

        public bool AppendErrors { get; set; }

        public void Dispose()
        {
            current = previous;
        }
    }
}
