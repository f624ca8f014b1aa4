// Stands in for System.Management.EnumerationOptions of the framework's System.Management (WMI). The stand-in host
// answers at once with all results, so the options are kept but do not change the answer.
namespace System.Management
{
    public class EnumerationOptions
    {
        public bool ReturnImmediately { get; set; } = true;

        public bool Rewindable { get; set; } = true;

        public bool EnsureLocatable { get; set; }

        public bool DirectRead { get; set; }

        public bool EnumerateDeep { get; set; }

        public bool PrototypeOnly { get; set; }

        public bool UseAmendedQualifiers { get; set; }

        public int BlockSize { get; set; } = 1;

        public TimeSpan Timeout { get; set; } = TimeSpan.MaxValue;
    }
}
