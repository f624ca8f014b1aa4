/*
 * DropDeadDate is DateTime.MaxValue, so no DateTime value falls after it.
 */
using System;

internal static class GlobalConstants
{
    public static readonly DateTime DropDeadDate = DateTime.MaxValue;
}
