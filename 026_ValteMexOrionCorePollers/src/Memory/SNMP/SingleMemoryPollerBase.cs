/*
 * Base for SNMP memory pollers that report one total/used pair as a BasicMemoryResult under a
 * poller type given at construction. Subclasses call PollTotalFree or PollTotalUsed with two OIDs.
 * Both helpers fetch the OIDs in one request and pass the raw numbers through overridable
 * recompute hooks before building a successful result. The hooks return values unchanged unless
 * overridden, so a subclass can rescale units without rewriting the poll.
 */
using System;
using System.Collections.Generic;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Net.SNMP;

namespace ValteMex.Orion.Core.Pollers.Memory.SNMP
{
	public abstract class SingleMemoryPollerBase : MemoryPollerBase
	{
		private string pollerType;

		public SingleMemoryPollerBase(string pollerType)
		{
			// An empty string is rejected too, and also raises ArgumentNullException.
			if (string.IsNullOrEmpty(pollerType))
			{
				throw new ArgumentNullException("pollerType");
			}
			this.pollerType = pollerType;
		}

		protected override PollerResultBase CreateResultInstance()
		{
			return new BasicMemoryResult();
		}

		public override PollerDescription Description
		{
			// A new description is built on every read from the stored type and the
			// BasicMemoryResult type name.
			get { return new PollerDescription { PollerType = pollerType, ResultType = typeof(BasicMemoryResult).Name }; }
		}

		public BasicMemoryResult PollTotalFree(string totalMemoryOid, string freeMemoryOid)
		{
			// The values are read by position, so the returned list must keep the requested order:
			// total at index 0 and free at index 1.
			List<COID> coids = GetOids(new List<string> {totalMemoryOid, freeMemoryOid});
			double total = RecomputeTotalMemory((double)coids[0].NumberValue);
			double free = RecomputeFreeMemory((double)coids[1].NumberValue);
			// Used is derived after both hooks run; for example total 1000 and free 250 give used
			// 750. Nothing checks that free does not exceed total, so used can come out negative.
			double used = total - free;
			return new BasicMemoryResult { Outcome = ResultState.Success, TotalMemory = total, UsedMemory = used };
		}

		/// <summary>
		/// Here the device reports used memory directly, so no subtraction is done and each value
		/// passes only through its own hook.
		/// </summary>
		public BasicMemoryResult PollTotalUsed(string totalMemoryOid, string usedMemoryOid)
		{
			List<COID> coids = GetOids(new List<string> {totalMemoryOid, usedMemoryOid});
			double total = RecomputeTotalMemory((double)coids[0].NumberValue);
			double used = RecomputeUsedMemory((double)coids[1].NumberValue);
			return new BasicMemoryResult { Outcome = ResultState.Success, TotalMemory = total, UsedMemory = used };
		}

		/// <summary>
		/// All three hooks return their input unchanged; an override that rescales total should
		/// match the scaling of free or used, so that the subtraction and the result stay in one
		/// unit.
		/// </summary>
		public virtual double RecomputeTotalMemory(double value)
		{
			return value;
		}

		public virtual double RecomputeFreeMemory(double value)
		{
			return value;
		}

		public virtual double RecomputeUsedMemory(double value)
		{
			return value;
		}
	}
}
