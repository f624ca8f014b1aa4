/*
 * Describes an action plugin to the host. Type ID, title, description, view path and supported
 * environments must be supplied. The virtual members default to enabled, no icon, no simulation
 * mode and execute mode available.
 */
namespace ValteMex.Orion.Core.Models.Actions
{
    public abstract class ActionPlugin
    {
        public abstract string ActionTypeID { get; }

        public abstract string Title { get; }

        public abstract string Description { get; }

        public virtual bool Enabled { get { return true; } }

        public virtual string IconPath { get { return string.Empty; } }

        public abstract string ViewPath { get; }

        public virtual bool IsSimulationModeAvailible { get { return false; } }

        public virtual bool IsExecuteModeAvailible { get { return true; } }

        public abstract ActionEnviromentType[] SupportedEnviroments { get; }       
    }
}
