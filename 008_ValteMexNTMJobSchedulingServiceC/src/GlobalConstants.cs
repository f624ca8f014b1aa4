/*
 * Holds one shared date constant, set to the largest DateTime value.
 */
using System;

static class GlobalConstants
  {
    public static readonly DateTime DropDeadDate = DateTime.MaxValue;
  }
