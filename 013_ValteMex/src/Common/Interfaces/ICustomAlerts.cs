/*
 * Alert contract with string key-value settings, a message, details and an action that returns a
 * bool.
 */
namespace ValteMex.Common.Interfaces
{
    public interface ICustomAlerts
    {
        void SetAlertSetting(string key, string value);
        string GetAlertSetting(string key);
		string Message { get; }
        string Details { get; }
        bool ExecuteAction();
    }
}
