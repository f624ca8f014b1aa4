/*
 * Holds a shared date constant set to the largest DateTime value.
 */
using System;

internal static class GlobalConstants
{
    public static readonly DateTime DropDeadDate = DateTime.MaxValue;
}
