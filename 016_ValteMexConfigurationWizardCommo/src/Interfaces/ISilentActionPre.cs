/*
 * Action executed with the parameters of a silent configuration run.
 */
namespace ValteMex.ConfigurationWizard.Common.Interfaces
{
    public interface ISilentActionPre
    {
        void Execute(SilentConfigureParameters cfg);
    }
}
