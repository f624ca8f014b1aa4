/*
 * Declares a strategy that maps a time to a rounded time.
 */
using System;

namespace ValteMex.VIM.Pollers.CloudAWS
{
	internal interface IRoundTimeStrategy
	{
		DateTime RoundTime(DateTime time);
	}
}
