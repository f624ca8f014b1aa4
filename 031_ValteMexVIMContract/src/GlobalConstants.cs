/// <summary>
/// Holds DropDeadDate, fixed at DateTime.MaxValue, the latest value DateTime can hold.
/// </summary>
internal static class GlobalConstants
{
    public static readonly System.DateTime DropDeadDate = System.DateTime.MaxValue;
}
