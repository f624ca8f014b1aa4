/*
 * Outcome of one test run; NotExecuted marks a run skipped for an unmet prerequisite.
 */
namespace ValteMex.Licensing.Analysis
{
    public enum TestRunResult
    {
        NotExecuted,
        Success,
        Failure
    }
}
