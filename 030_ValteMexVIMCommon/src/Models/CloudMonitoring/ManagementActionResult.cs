/*
 * Reports the outcome of a management action on a cloud instance. CreateFailed yields a result
 * carrying only an error message, with a null instance ID and both states left at their defaults.
 * CreateSuccess clears the error and records the instance with its state before and after the
 * action.
 */
namespace ValteMex.VIM.Common.Models.CloudMonitoring
{
    public class ManagementActionResult
    {
        public bool Success { get; set; }

        public string ErrorMessage { get; set; }

        public CloudInstanceState CurrentState { get; set; }

        public CloudInstanceState PreviousState { get; set; }

        public string InstanceId { get; set; }

        public static ManagementActionResult CreateFailed(string errorMessage)
        {
            return new ManagementActionResult
            {
                Success = false, ErrorMessage = errorMessage
            };
        }

        public static ManagementActionResult CreateSuccess(string instanceId, CloudInstanceState currentState, CloudInstanceState previousState )
        {
            return new ManagementActionResult
            {
                Success = true, ErrorMessage = null, InstanceId = instanceId, CurrentState = currentState, PreviousState = previousState
            };
        }
    }
}
