/*
 * Action context for alert-driven runs. To the base macro context it adds the execution mode, the
 * entity or entities involved, alert identifiers and net-object data.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Common.Alerting;

namespace ValteMex.Orion.Core.Models.Actions.Contexts
{
    [DataContract(Name = "AlertingActionContext", Namespace = "http://schemas.vendor.example/2008/Orion")]
    public class AlertingActionContext : ActionContextBase
    {
        /// <summary>
        /// The base constructor runs first and creates MacroContext. These defaults apply only to
        /// objects built in code, because DataContractSerializer skips constructors.
        /// </summary>
        public AlertingActionContext()
        {
            EnviromentType = ActionEnviromentType.Alerting;
            AlertContext = new AlertContext();
        }

        [DataMember]
        public ActionExecutionModeType ExecutionMode { get; set; }

        /// <summary>
        /// Overridden only to add DataMember, so the environment type is serialized with this
        /// subclass.
        /// </summary>
        [DataMember]
        public override ActionEnviromentType EnviromentType { get; set; }
        
        [DataMember]
        public string EntityType { get; set; }

        [DataMember]
        public string EntityUri { get; set; }
        
        [DataMember]
        public IList<string> EntityUris { get; set; }
        
        [DataMember]
        public bool IsGlobalAlert { get; set; }
        
        [DataMember]
        public AlertContext AlertContext { get; set; }
        
        [DataMember]
        public long? AlertActiveId { get; set; }
        
        [DataMember]
        public int? AlertObjectId { get; set; }

        [DataMember]
        public NetObjectData NetObjectData { get; set; }

        public override string ToString()
        {
            // base.ToString() resolves to object.ToString and yields the full type name, since
            // ActionContextBase does not override it. EntityUris, IsGlobalAlert and NetObjectData
            // are left out, and null IDs print as empty.
            return string.Format("{0}, EnviromentType: {1}, ExecutionMode: {2}, EntityType: {3}, EntityUri: {4}, AlertContext: {5}, AlertActiveId: {6}, AlertObjectId: {7}", base.ToString(), EnviromentType, ExecutionMode, EntityType, EntityUri, AlertContext, AlertActiveId, AlertObjectId);
        }
    }
}
