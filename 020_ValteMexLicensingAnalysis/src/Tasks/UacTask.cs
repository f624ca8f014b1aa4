/*
 * Reports whether the operating system supports UAC and, when it does, whether the current process
 * is elevated and which token elevation type it holds, printing each finding. The OS major-version
 * check gates both native queries. An exception from those queries is logged rather than thrown
 * out of Run.
 */
using System;

using ValteMex.Licensing.Framework;

namespace ValteMex.Licensing.Analysis.Tasks
{
	internal class UacTask : TaskBase
	{
		/// <summary>
		/// Compared against Environment.OSVersion.Version.Major, so any system with a major version
		/// of 6 or higher counts as UAC-capable.
		/// </summary>
		private const int MinOsVersion = 6;

		/// <summary>
		/// Gets the name of the task.
		/// </summary>
		/// <value>The name of the task.</value>
		public override string TaskName
		{
			get
			{
				return "UAC Task";
			}
		}

		internal override void Run()
		{
			var osVer = Environment.OSVersion;
			var check = osVer.Version.Major >= MinOsVersion;

			Print("Operating System UAC support", check);

			// if system supports UAC

			if (check)
			{
				try
				{
					var elevated = WinWrapper.IsUacElevated();

					Print("UAC - I'm elevated", elevated);

					var value = WinNative.TOKEN_ELEVATION_TYPE.TokenElevationTypeDefault;
					value = WinWrapper.GetUacElevationType();

					var s = string.Empty;

					// If the returned type matches none of the three cases, s stays empty and the
					// test line is printed with an empty string.
					if (value == WinNative.TOKEN_ELEVATION_TYPE.TokenElevationTypeDefault)
					{
						s = "Running under standard user and/or UAC is disabled";
					}
					else if (value == WinNative.TOKEN_ELEVATION_TYPE.TokenElevationTypeFull)
					{
						s = "UAC is enabled and current process is elevated";
					}
					else if (value == WinNative.TOKEN_ELEVATION_TYPE.TokenElevationTypeLimited)
					{
						s = "UAC is enabled and current process is not elevated";
					}

					Print("UAC test", s);
				}
				catch (Exception e)
				{
					Log.Error("Exception occurred when trying to get UAC details", e);
				}
			}
		}
	}
}
