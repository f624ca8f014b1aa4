namespace ValteMex.ConfigurationWizard.Common.Interfaces
{
}
