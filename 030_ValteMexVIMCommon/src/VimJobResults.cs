/*
 * Abstract serializable base for job results, which records the scheduled job they belong to by
 * Guid.
 */
using System;

namespace ValteMex.VIM.Common
{
	[Serializable]
	public abstract class VimJobResults
	{
		public Guid ScheduledJobId { get; set; }
	}
}
