/*
 * Holds one process-wide date constant, set to DateTime.MaxValue.
 */
using System;

internal static class GlobalConstants
{
    public static readonly DateTime DropDeadDate = System.DateTime.MaxValue;
}
