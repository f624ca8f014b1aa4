/*
 * Sets, clears and checks a service's recovery actions through the Windows service control
 * manager. The constructor opens a connect-only manager handle that lives until Dispose. Each
 * public call opens the named service with just the rights it needs and marshals
 * SERVICE_FAILURE_ACTIONS and SC_ACTION structs to or from unmanaged memory. It then closes the
 * service handle and frees that memory in finally blocks. Failures surface as Win32Exception.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace ValteMex.ConfigurationWizard.Plugin.Common
{
	/// <summary>
	/// Reads and changes the recovery (failure actions) settings of services through the service
	/// control manager.
	/// </summary>
	internal sealed class ServiceControlManager : IDisposable
	{
		private const int SC_ACTION_RESTART = 1;
		/// <summary>
		/// 60000 ms gives the one-minute delay before each restart; 86400 seconds is one day, after
		/// which the failure count starts over.
		/// </summary>
		private const int RestartDelayMilliseconds = 60000;
		private const int ResetPeriodSeconds = 86400;

		[StructLayout(LayoutKind.Sequential)]
		private struct SERVICE_FAILURE_ACTIONS
		{
			public int dwResetPeriod;
			public IntPtr lpRebootMsg;
			public IntPtr lpCommand;
			public int cActions;
			public IntPtr lpsaActions;
		}

		[StructLayout(LayoutKind.Sequential)]
		private struct SC_ACTION
		{
			public int Type;
			public int Delay;
		}

		private IntPtr scManager;

		public ServiceControlManager()
		{
			scManager = NativeMethods.OpenSCManager(null, null, ServiceControlAccessRights.Connect);
			if (scManager == IntPtr.Zero)
			{
				throw new Win32Exception(Marshal.GetLastWin32Error(), "Unable to open the service control manager.");
			}
		}

		/// <summary>
		/// Restarts the service a minute after each of its first three failures.
		/// </summary>
		public void SetRestartOnFailure(string serviceName)
		{
			SetFailureActions(serviceName, new[] { SC_ACTION_RESTART, SC_ACTION_RESTART, SC_ACTION_RESTART });
		}

		public void DisableRestartOnFailure(string serviceName)
		{
			SetFailureActions(serviceName, new int[0]);
		}

		public bool HasRestartOnFailure(string serviceName)
		{
			IntPtr service = OpenService(serviceName, ServiceAccessRights.QueryConfig);
			try
			{
				int needed;
				// This first call passes no buffer only to learn the required size in needed; its
				// result is ignored because it is expected to fail.
				NativeMethods.QueryServiceConfig2(service, ServiceConfig2InfoLevel.ServiceConfigFailureActions, IntPtr.Zero, 0, out needed);
				IntPtr buffer = Marshal.AllocHGlobal(needed);
				try
				{
					if (NativeMethods.QueryServiceConfig2(service, ServiceConfig2InfoLevel.ServiceConfigFailureActions, buffer, needed, out needed) == 0)
					{
						throw new Win32Exception(Marshal.GetLastWin32Error());
					}

					var failureActions = (SERVICE_FAILURE_ACTIONS)Marshal.PtrToStructure(buffer, typeof(SERVICE_FAILURE_ACTIONS));
					// Each SC_ACTION is read at lpsaActions plus i times its size; with the 8-byte
					// struct of two ints, the third action sits at offset 16. Any restart action
					// gives true, and zero actions give false.
					for (int i = 0; i < failureActions.cActions; i++)
					{
						var action = (SC_ACTION)Marshal.PtrToStructure(new IntPtr(failureActions.lpsaActions.ToInt64() + i * Marshal.SizeOf(typeof(SC_ACTION))), typeof(SC_ACTION));
						if (action.Type == SC_ACTION_RESTART)
						{
							return true;
						}
					}
					return false;
				}
				finally
				{
					Marshal.FreeHGlobal(buffer);
				}
			}
			finally
			{
				NativeMethods.CloseServiceHandle(service);
			}
		}

		private void SetFailureActions(string serviceName, int[] actionTypes)
		{
			// Start access is asked for besides ChangeConfig because the actions written here can
			// restart the service.
			IntPtr service = OpenService(serviceName, ServiceAccessRights.ChangeConfig | ServiceAccessRights.Start);
			int actionSize = Marshal.SizeOf(typeof(SC_ACTION));
			// At least one slot is allocated, so the empty list from DisableRestartOnFailure still
			// gives a non-null action array with a count of zero.
			IntPtr actions = Marshal.AllocHGlobal(Math.Max(1, actionTypes.Length) * actionSize);
			IntPtr info = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SERVICE_FAILURE_ACTIONS)));
			try
			{
				for (int i = 0; i < actionTypes.Length; i++)
				{
					Marshal.StructureToPtr(new SC_ACTION { Type = actionTypes[i], Delay = RestartDelayMilliseconds }, new IntPtr(actions.ToInt64() + i * actionSize), false);
				}

				var failureActions = new SERVICE_FAILURE_ACTIONS
				{
					dwResetPeriod = ResetPeriodSeconds,
					cActions = actionTypes.Length,
					lpsaActions = actions
				};
				Marshal.StructureToPtr(failureActions, info, false);
				if (NativeMethods.ChangeServiceConfig2(service, ServiceConfig2InfoLevel.ServiceConfigFailureActions, info) == 0)
				{
					throw new Win32Exception(Marshal.GetLastWin32Error(), string.Format("Unable to change the recovery settings of service '{0}'.", serviceName));
				}
			}
			finally
			{
				Marshal.FreeHGlobal(info);
				Marshal.FreeHGlobal(actions);
				NativeMethods.CloseServiceHandle(service);
			}
		}

		private IntPtr OpenService(string serviceName, ServiceAccessRights access)
		{
			IntPtr service = NativeMethods.OpenService(scManager, serviceName, access);
			if (service == IntPtr.Zero)
			{
				throw new Win32Exception(Marshal.GetLastWin32Error(), string.Format("Unable to open service '{0}'.", serviceName));
			}
			return service;
		}

		public void Dispose()
		{
			// Clearing the handle makes a second Dispose a no-op.
			if (scManager != IntPtr.Zero)
			{
				NativeMethods.CloseServiceHandle(scManager);
				scManager = IntPtr.Zero;
			}
		}
	}
}
