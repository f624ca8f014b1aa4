namespace ValteMex.ConfigurationWizard.Plugin.Common
{
	/// <summary>
	/// Converts the stored settings of a resource whose file has moved.
	/// </summary>
	public delegate void MovedWebElementAction(int resourceId, string applicationPath, string websiteRootPath);
}
