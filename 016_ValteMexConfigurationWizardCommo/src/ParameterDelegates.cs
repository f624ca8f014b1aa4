/*
 * Single-argument callbacks that take either a string or an int.
 */
namespace ValteMex.ConfigurationWizard.Common
{
    public delegate void StringParameterDelegate(string value);
    public delegate void IntParameterDelegate(int value);
}
