/*
 * Abstract root of all management actions: it applies a shared default timeout when an action is
 * built with a type, carries auditing properties and the enum action type, and defines the
 * equivalence test that subclasses extend. The XmlInclude list tells the XML serializer which
 * concrete types may appear where a ManagementAction is declared.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ValteMex.Batching.Contract.Models;
using ValteMex.Logging;
using ValteMex.Orion.Core.Common;
using ValteMex.VIM.Common.Enums;
using ValteMex.VIM.Common.Models;
using IAction = ValteMex.Batching.Contract.IAction;
using IActionEquivalent = ValteMex.Batching.Contract.IActionEquivalent;

namespace ValteMex.VIM.Common.ManagementActions
{
	[Serializable]
	[XmlInclude(typeof(TakeSnapshotAction))]
	[XmlInclude(typeof(DeleteSnapshotAction))]
	[XmlInclude(typeof(MigrationAction))]
	[XmlInclude(typeof(StorageRelocationAction))]
	[XmlInclude(typeof(ChangeSettingsAction))]
	[XmlInclude(typeof(PauseAction))]
	[DataContract(Namespace = ManagementActionsNamespace.Namespace, Name = "ManagementAction")]
	public abstract class ManagementAction : ActionBase, IActionEquivalent
	{
		private static readonly TimeSpan _timeout;

		static ManagementAction()
		{
			try
			{
				// Reads the timeout in seconds once per process, defaulting to 10800 (3 × 60 × 60)
				// seconds, which is three hours.
				_timeout = TimeSpan.FromSeconds(SettingsDAL.GetCurrent<int>("VIM-Action-DefaultTimeOutSec", 3 * 60 * 60));
			}
			catch (Exception e)
			{
				// If the settings read throws, the same three hours is used and a warning is
				// logged, so the type still initializes.
				_timeout = TimeSpan.FromHours(3);
				new Log().WarnFormat("ManagementAction was unable to load VIM-Action-DefaultTimeOutSec setting from database. Ex: {0}", e);
			}
		}

		protected ManagementAction()
		{
		}

		protected ManagementAction(string type) : base(type)
		{
			// Only this constructor applies the shared timeout; the parameterless one leaves
			// Timeout as the base sets it.
			Timeout = _timeout;
		}

		[DataMember]
		public SerializableKeyValuePair<string, object>[] AuditingProperties { get; set; }

		public virtual ManagementAction GetOppositeAction()
		{
			return null;
		}

		[DataMember]
		public ManagementEnums.ActionName ActionType { get; set; }

		public abstract ManagementEnums.ManagedObjectType ManagedObjectType { get; }

		public virtual bool Equivalent(IAction other)
		{
			if (other == null) return false;
			if (ReferenceEquals(this, other)) return true;
			if (other.GetType() != GetType()) return false;
			var action = other as ManagementAction;
			return (string.Equals(Type, other.Type)
				&& Status == other.Status
				&& ActionType == action?.ActionType);
		}
	}
}
