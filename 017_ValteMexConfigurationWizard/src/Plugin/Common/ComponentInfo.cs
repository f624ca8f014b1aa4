/*
 * Describes one configuration-wizard component: an id, name, description and type fixed at
 * construction, plus a settable NeedToConfigure flag that starts true. The members are explicit
 * IComponentInfo implementations, so callers reach them only through that interface. The debugger
 * shows type, name and flag.
 */
using System.Diagnostics;
using ValteMex.ConfigurationWizard.Common;

namespace ValteMex.ConfigurationWizard.Plugin.Common
{
	[DebuggerDisplay("{m_type} {m_name}, NeedToConfigure: {m_needToConfigure}")]
	public class ComponentInfo : IComponentInfo
	{
		public ComponentInfo(int componentId, string name, string description, ComponentType type)
		{
			m_componentId = componentId;
			m_name = name;
			m_description = description;
			m_type = type;
		}


		int IComponentInfo.ComponentId
		{
			get { return m_componentId; }
		}

		string IComponentInfo.Name
		{
			get { return m_name; }
		}

		string IComponentInfo.Description
		{
			get { return m_description; }
		}

		ComponentType IComponentInfo.Type
		{
			get { return m_type; }
		}

		bool IComponentInfo.NeedToConfigure
		{
			get { return m_needToConfigure; }
			set { m_needToConfigure = value; }
		}


		private int m_componentId;
		private string m_name;
		private string m_description;
		private ComponentType m_type;
		private bool m_needToConfigure = true;
	}
}
