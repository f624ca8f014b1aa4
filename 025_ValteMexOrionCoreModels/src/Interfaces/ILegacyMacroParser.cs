namespace ValteMex.Orion.Core.Models.Interfaces
{
    /// <summary>
    /// Resolves the old-style macros that the current macro parser hands on.
    /// </summary>
    public interface ILegacyMacroParser
    {
        string ParseMacros(string messageWithMacros);
    }
}
