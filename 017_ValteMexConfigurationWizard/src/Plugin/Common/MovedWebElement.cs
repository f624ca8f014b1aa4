/*
 * Pairs an old path with a new path and an optional MovedWebElementAction, all held in settable
 * properties. The two-argument constructor leaves the action null.
 */
namespace ValteMex.ConfigurationWizard.Plugin.Common
{
  public class MovedWebElement
  {
    public MovedWebElement(string oldPath, string newPath)
      : this(oldPath, newPath, null)
    {
    }

    public MovedWebElement(string oldPath, string newPath, MovedWebElementAction Upconverter)
    {
      this.OldPath = oldPath;
      this.NewPath = newPath;
      this.Upconverter = Upconverter;
    }

    public string OldPath { get; set; }

    public string NewPath { get; set; }

    public MovedWebElementAction Upconverter { get; set; }
  }
}
