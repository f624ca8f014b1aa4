/*
 * Exposes one shared date, DateTime.MaxValue, which no other DateTime value exceeds.
 */
using System;

internal static class GlobalConstants
{
    public static readonly DateTime DropDeadDate = DateTime.MaxValue;
}
