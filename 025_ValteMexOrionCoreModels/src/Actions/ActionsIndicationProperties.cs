/*
 * Plain holder that ties an action ID and a parent ID to environment and category names and the
 * action's property list; it is not a data contract.
 */
namespace ValteMex.Orion.Core.Models.Actions
{
    public class ActionsIndicationProperties
    {
        public int ActionID { get; set; }

        public int ParentID { get; set; }

        public string EnvironmentType { get; set; }

        public string CategoryType { get; set; }

        public ActionProperties ActionProperties { get; set; }
    }
}
