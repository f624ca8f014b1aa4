/*
 * Mutable name and value pair; neither string is validated or given a default.
 */
namespace ValteMex.CloudMonitoring.Aws
{
    public class AwsDimension
    {
        public string Name
        {
            get;
            set;
        }
        public string Value
        {
            get;
            set;
        }
    }
}
