/*
 * Serves as a remoting base class that sponsors its own lease. The lease keeps being renewed by
 * the full initial lease time until RenewLease is set false, for example by JobAdapter after
 * Execute, and the lease then expires.
 */
using System;
using System.Runtime.Remoting.Lifetime;
using ValteMex.Logging;

namespace ValteMex.JobEngine
{
    internal class SelfSponsoredMarshalByRefObject : MarshalByRefObject, ISponsor
    {
        Nullable<TimeSpan> objectLease = null;
        bool renewLease = true;

        private static readonly Log log = new Log();

        public SelfSponsoredMarshalByRefObject(Nullable<TimeSpan> objectLease)
        {
            this.objectLease = objectLease;
        }

        public override object InitializeLifetimeService()
        {
            ILease lease = (ILease)base.InitializeLifetimeService();

            // Lease properties can only be changed while the lease is Initial. A null objectLease
            // falls back to the default LifetimeServices.LeaseTime.
            if (lease.CurrentState == LeaseState.Initial)
            {
                lease.RenewOnCallTime = LifetimeServices.RenewOnCallTime;
                lease.SponsorshipTimeout = LifetimeServices.SponsorshipTimeout;
                lease.InitialLeaseTime = objectLease ?? LifetimeServices.LeaseTime;
            }

            // A zero initial lease time means the lease never expires.
            if (lease.InitialLeaseTime == TimeSpan.Zero)
            {
                log.Warn("SelfSponsoredMarshalByRefObject object created with infinite object lifetime.");
            }

            lease.Register(this);
            return lease;
        }

        public TimeSpan Renewal(ILease lease)
        {
            if (renewLease)
            {
                return lease.InitialLeaseTime;
            }

            // Returning zero declines renewal, so the lease expires.
            return TimeSpan.Zero;
        }

        public Nullable<TimeSpan> ObjectLifetime
        {
            get { return this.objectLease; }
            set { this.objectLease = value; }
        }

        public bool RenewLease
        {
            get { return this.renewLease; }
            set { this.renewLease = value; }
        }
    }
}
