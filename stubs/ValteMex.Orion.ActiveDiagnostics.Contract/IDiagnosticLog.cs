// Stand-in for the Active Diagnostics contract's logging hook: the host hands its log in.
namespace ValteMex.Orion.ActiveDiagnostics.Contract
{
    public interface IDiagnosticLog
    {
        void Debug(object message);

        void DebugFormat(string format, params object[] args);
    }
}
