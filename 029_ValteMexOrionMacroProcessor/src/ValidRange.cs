/*
 * Lists four value ranges: all, positive, negative, and zero or above.
 */
namespace ValteMex.Orion.MacroProcessor
{
    internal enum ValidRange
    {
        Range_All,
        Range_Positive,
        Range_Negative,
        Range_ZeroAndAbove
    }
}
