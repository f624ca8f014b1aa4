/*
 * Relates diffs, sync actions and sync exceptions within a set of diffs. Children are host diffs
 * on the same platform whose VIM or VMan parent id equals this diff's matching id. Actions and
 * exceptions belong to a diff when their DiffId equals its DiffGuid, and actions are sorted by
 * Priority. Parent lookup tries the VMan side first and then the VIM side. A null input list gives
 * an empty list or null instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValteMex.VIM.Common.Synchronization
{
    public static class DataSourceDiffExtensions
    {
        public static IEnumerable<DataSourceDiff> FilterChildren(this DataSourceDiff diff, IEnumerable<DataSourceDiff> diffs)
        {
            if (diffs == null)
            {
                return new List<DataSourceDiff>();
            }
            // The ids must be non-null on the matching side, because two null nullables compare
            // equal in C# and would otherwise link unrelated diffs. The result is lazy, so the
            // list is read only when it is enumerated.
            return diffs.Where(x => x.Type == DataSourceDiff.DataSourceType.Host
                                 && x.Platform == diff.Platform
                                 && ((x.VimParent != null && diff.VimId != null && x.VimParent == diff.VimId)
                                     || (x.VManParent != null && diff.VManId != null && x.VManParent == diff.VManId))
                            );
        }

        public static IEnumerable<SyncAction> FilterSyncActions(this DataSourceDiff diff, IEnumerable<SyncAction> syncActions)
        {
            if (syncActions == null)
            {
                return new List<SyncAction>();
            }
            // OrderBy is stable and ascending, so TestWmiCredential (10) comes before AddNodeToVim
            // (30), and actions with equal priority keep their input order.
            return syncActions.Where(x => x.DiffId == diff.DiffGuid)
                              .OrderBy(x => x.Priority);
        }

        public static IEnumerable<SyncException> FilterSyncExceptions(this DataSourceDiff diff, IEnumerable<SyncException> syncExceptions)
        {
            if (syncExceptions == null)
            {
                return new List<SyncException>();
            }
            return syncExceptions.Where(x => x.DiffId == diff.DiffGuid);
        }
        
        public static DataSourceDiff FilterVManParent(this DataSourceDiff diff, IEnumerable<DataSourceDiff> diffs)
        {
            if (diffs == null)
            {
                return null;
            }
            // Returns the first match only. A diff with no VManParent never matches.
            return diffs.FirstOrDefault(x => x.Platform == diff.Platform 
                                        && diff.VManParent != null && x.VManId != null
                                        && x.VManId == diff.VManParent);
        }

        public static DataSourceDiff FilterVimParent(this DataSourceDiff diff, IEnumerable<DataSourceDiff> diffs)
        {
            if (diffs == null)
            {
                return null;
            }
            return diffs.FirstOrDefault(x => x.Platform == diff.Platform
                                        && diff.VimParent != null && x.VimId != null
                                        && x.VimId == diff.VimParent);
        }

        public static DataSourceDiff FilterParent(this DataSourceDiff diff, IEnumerable<DataSourceDiff> diffs)
        {
            var parent = diff.FilterVManParent(diffs);
            // The VIM parent is used only when no VMan parent matches.
            return parent ?? diff.FilterVimParent(diffs);
        }
    }
}
