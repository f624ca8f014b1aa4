/*
 * Group name and ID, settable only inside this assembly; ToString joins them as "name:id".
 */
namespace ValteMex.CloudMonitoring.Aws
{
    public class AwsGroupIdentifier
    {
        public string GroupName { get; internal set; }

        public string GroupId { get; internal set; }

        public override string ToString()
        {
            return $"{GroupName}:{GroupId}";
        }
    }
}
