/*
 * Describes a request to change a virtual machine's resource settings under one modification type
 * and host, with each setting held as a ChangedProperty<int> keyed by resource type. Description
 * builds one localized sentence per setting by looking up the pair of resource type and
 * modification type in a static table. GetOppositeAction builds a reverse action from the same
 * settings, and Equivalent compares the host, the modification type and the settings list in
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using ValteMex.VIM.Common.Enums;
using ValteMex.VIM.Common.Helpers;
using Resources = ValteMex.VIM.Strings.Resources;

namespace ValteMex.VIM.Common.ManagementActions
{
	[Serializable]
	[DataContract(Namespace = ManagementActionsNamespace.Namespace, Name = "ChangeSettingsAction")]
	public class ChangeSettingsAction : VMAction
	{
		/// <summary>
		/// Maps each (resource type, modification type) pair to a localized format string. Only
		/// Memory and Processor with Increment or Specific are listed, so a Decrement action or any
		/// other resource adds no text for that setting. Tuple keys compare by value, so a freshly
		/// built tuple finds its entry.
		/// </summary>
		private static readonly Dictionary<Tuple<ManagementEnums.ResourceType, ManagementEnums.ResourceAllocationModificationType>, string> Descriptions = new Dictionary<Tuple<ManagementEnums.ResourceType, ManagementEnums.ResourceAllocationModificationType>, string>
		{
			{new Tuple<ManagementEnums.ResourceType, ManagementEnums.ResourceAllocationModificationType>(ManagementEnums.ResourceType.Memory, ManagementEnums.ResourceAllocationModificationType.Increment), Resources.VIMLIBCODE_TK0_60},
			{new Tuple<ManagementEnums.ResourceType, ManagementEnums.ResourceAllocationModificationType>(ManagementEnums.ResourceType.Memory, ManagementEnums.ResourceAllocationModificationType.Specific), Resources.VIMLIBCODE_TK0_51},
			{new Tuple<ManagementEnums.ResourceType, ManagementEnums.ResourceAllocationModificationType>(ManagementEnums.ResourceType.Processor, ManagementEnums.ResourceAllocationModificationType.Increment), Resources.VIMLIBCODE_TK0_61},
			{new Tuple<ManagementEnums.ResourceType, ManagementEnums.ResourceAllocationModificationType>(ManagementEnums.ResourceType.Processor, ManagementEnums.ResourceAllocationModificationType.Specific), Resources.VIMLIBCODE_TK0_50},
		};

		public ChangeSettingsAction(int virtualMachineID) : base(ManagementEnums.ActionName.ChangeSettings, virtualMachineID)
		{
			// Starts with an empty list so Description and GetOppositeAction can enumerate it
			// without a null check; the protected parameterless constructor leaves it unset.
			Settings = new List<ChangedProperty<int>>();
		}

		[DataMember]
		public List<ChangedProperty<int>> Settings { get; set; }

		[DataMember]
		public ManagementEnums.ResourceAllocationModificationType ModificationType { get; set; }

		[DataMember]
		public int HostID { get; set; }

		protected ChangeSettingsAction()
		{
		}

		public override string Description
		{
			get
			{
				var description = new StringBuilder();

				foreach (var setting in Settings)
				{
					// Adds the separator resource before a setting only once some text has already
					// been written.
					if (description.Length > 0)
						description.Append(Resources.VIMLIBCODE_TK0_58);

					var key = new Tuple<ManagementEnums.ResourceType, ManagementEnums.ResourceAllocationModificationType>(setting.Name, ModificationType);

					if (!Descriptions.ContainsKey(key)) continue;

					// Processor values print as the raw integer, while memory values go through
					// FormatHelper.FormatMemoryValue with false as its second argument.
					var newValue = setting.NewValue.ToString();
					if (key.Item1 == ManagementEnums.ResourceType.Memory)
					{
						newValue = ValteMex.VIM.Common.Helpers.FormatHelper.FormatMemoryValue(setting.NewValue, false);
					}

					// The format string receives the VM name as argument 0 and the formatted new
					// value as argument 1.
					description.Append(string.Format(Descriptions[key], VirtualMachineName, newValue));
				}

				return description.ToString();
			}
		}

		public override ManagementAction GetOppositeAction()
		{
			var newAction = new ChangeSettingsAction(VirtualMachineId) { VirtualMachineName = VirtualMachineName, HostID = HostID };

			foreach (ChangedProperty<int> setting in Settings)
			{
				// Builds each copy from the setting's name, its NewValue and its OldValue cast to
				// int, so the reverse action covers the same resources.
				newAction.Settings.Add(new ChangedProperty<int>(setting.Name, setting.NewValue, (int)setting.OldValue));
			}

			// Increment and Decrement swap and Specific stays Specific; any other type leaves the
			// new action's ModificationType at its default.
			switch (ModificationType)
			{
				case ManagementEnums.ResourceAllocationModificationType.Increment:
					newAction.ModificationType = ManagementEnums.ResourceAllocationModificationType.Decrement;
					break;
				case ManagementEnums.ResourceAllocationModificationType.Decrement:
					newAction.ModificationType = ManagementEnums.ResourceAllocationModificationType.Increment;
					break;
				case ManagementEnums.ResourceAllocationModificationType.Specific:
					newAction.ModificationType = ManagementEnums.ResourceAllocationModificationType.Specific;
					break;
			}
			return newAction;
		}

		public override bool Equivalent(Batching.Contract.IAction other)
		{
			var action = other as ChangeSettingsAction;
			// Settings must match element by element and in the same order, using the default
			// equality comparer for ChangedProperty<int>.
			return (base.Equivalent(action)
				&& this.HostID == action.HostID
				&& this.ModificationType == action.ModificationType
				&& this.Settings.SequenceEqual(action.Settings));
		}
	}
}
