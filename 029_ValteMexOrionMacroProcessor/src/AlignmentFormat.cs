/*
 * Declares four text alignment choices, General being the default value 0.
 */
namespace ValteMex.Orion.MacroProcessor
{
    internal enum AlignmentFormat
    {
        Alignment_General,
        Alignment_Left,
        Alignment_Center,
        Alignment_Right
    }
}
