/*
 * Holds one const namespace URI; callers compile its value in, so they need rebuilding after a
 * change.
 */
namespace ValteMex.Agent.Plugin.Contract
{
    public static class Constants
    {
        public const string MessagingServiceNamespace = "http://schemas.valtemex.com/2013/Messaging";
    };
}
