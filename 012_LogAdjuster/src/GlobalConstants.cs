/*
 * Holds a date set to the largest DateTime value, so no real date is later.
 */
using System;

internal static class GlobalConstants
{
    public static readonly DateTime DropDeadDate = DateTime.MaxValue;
}
