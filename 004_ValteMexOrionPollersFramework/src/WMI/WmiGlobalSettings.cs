/*
 * Global WMI polling options in data contract form: impersonation level, connection rationing,
 * handling of excessive errors, retries and reverse-DNS auto-correction. The constructor sets four
 * options; the rest start at their type's zero or false.
 */
using System;
using ValteMex.Logging;
using System.Management;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Models.Enums;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Pollers.Framework.WMI
{
	[DataContract(Name = "WmiGlobalSettings", Namespace = "http://schemas.valtemex.com/2008/Orion")]
	[Serializable]
	public class WmiGlobalSettings : GlobalSettingsBase
	{
		#region Options

		/// <summary>
		/// Published default values; of these, only the kill-on-excessive-error and threshold
		/// constants are applied by the constructor.
		/// </summary>
		public const ImpersonationLevel WMI_Default_ImpersonationLevel = ImpersonationLevel.Default;
		public const WmiConnectionRationMode WMI_Default_ConnectionRationMode = WmiConnectionRationMode.Disabled;
		public const int WMI_Default_MaxRationedConnections = 0;
		public const bool WMI_Default_KillProcessExcessiveError = true; //the other value is false;
		public const int WMI_Default_ExcessiveErrorThreshhold = 50; //this means 50 errors
		public const int WMI_Retry_Interval = 0;
		public const int WMI_Retries = 0;
		public const bool WMI_AutoCorrectRDNSInconsistency = false;
		#endregion

		public WmiGlobalSettings()
		{
			this.ConnectionRationMode = WmiConnectionRationMode.Enabled;
			this.UserImpersonationLevel = ImpersonationLevel.Default;
			this.KillProcessExcessiveError = WMI_Default_KillProcessExcessiveError;
			this.ExcessiveErrorThreshhold = WMI_Default_ExcessiveErrorThreshhold;
		}

		[DataMember]
		public ImpersonationLevel UserImpersonationLevel { get; set; }

		[DataMember]
		public int MaxRationedConnections { get; set; }

		[DataMember]
		public WmiConnectionRationMode ConnectionRationMode { get; set; }

		[DataMember]
		public bool KillProcessExcessiveError { get; set; }
		[DataMember]
		public int ExcessiveErrorThreshhold { get; set; }
		
		[DataMember]
		public int WmiRetries { get; set; }
		[DataMember]
		public int WmiRetryInterval { get; set; }

		[DataMember]
		public bool WmiAutoCorrectRDNSInconsistency { get; set; }

		/// <summary>
		/// Left out of serialized data while 0, and not part of ToString.
		/// </summary>
		[DataMember(EmitDefaultValue = false)] 
		public int WmiDefaultRootNamespaceOverrideIndex { get; set; }

		public override string ToString()
		{
			// The format string and the argument list must stay in the same order, eight
			// placeholders for eight values. A fresh instance prints
			// "UserImpersonationLevel:Default,MaxRationedConnections:0,ConnectionRationMode:Enabled,KillProcessExcessiveError:True,ExcessiveErrorThreshhold:50,WmiRetries:0,WmiRetryInterval:0,WmiAutoCorrectRDNSInconsistency:False".
			return string.Format("UserImpersonationLevel:{0},MaxRationedConnections:{1},ConnectionRationMode:{2},KillProcessExcessiveError:{3},ExcessiveErrorThreshhold:{4},WmiRetries:{5},WmiRetryInterval:{6},WmiAutoCorrectRDNSInconsistency:{7}",
				             UserImpersonationLevel,
				             MaxRationedConnections,
				             ConnectionRationMode,
				             KillProcessExcessiveError,
				             ExcessiveErrorThreshhold,
				             this.WmiRetries,
				             this.WmiRetryInterval,
				             this.WmiAutoCorrectRDNSInconsistency);
		}
	}
}
