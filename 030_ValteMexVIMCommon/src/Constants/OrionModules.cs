namespace ValteMex.VIM.Common.Constants
{
	/// <summary>
	/// This class contains short, unique strings that
	/// we can use to identify the target Orion module.
	/// </summary>
	public class OrionModules
	{
		/// <summary>
		/// Short codes that identify a target module by their exact text.
		/// </summary>
		public static string ApmModule = "APM";
		public static string NpmModule = "NPM";
	}
}
