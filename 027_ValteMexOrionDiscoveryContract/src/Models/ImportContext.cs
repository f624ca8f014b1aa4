/*
 * Holds an engine id and a profile id; both are set once in the constructor and then only read.
 */
namespace ValteMex.Orion.Discovery.Contract.Models
{
    public class ImportContext
    {
        public int EngineID { get; private set; }
        public int ProfileID { get; private set; }

        public ImportContext(int engineID, int profileID)
        {
            EngineID = engineID;
            ProfileID = profileID;
        }
    }
}
