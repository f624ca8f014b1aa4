using System;

/*
A collection of constants.
*/
static class GlobalConstants
{
    
    /// <summary>
    /// A date initialized to DateTime.MaxValue.
    /// </summary>
    public static readonly DateTime DropDeadDate = DateTime.MaxValue;
}
