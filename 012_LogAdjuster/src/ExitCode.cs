/*
 * Process exit codes for normal completion, help output and fatal failure.
 */
namespace LogAdjuster
{
    public enum ExitCode : int
    {
        Success = 0,
        HelpDisplayed = 1,
        FatalError = 100
    }

}
