/*
 * Raises three static events for finished, failed and progress reports of management action jobs,
 * wrapping each payload in EventArgs. Because the events are static, any instance dispatches to
 * all subscribers, and the sender is always null.
 */
using System;

namespace ValteMex.VIM.Common.ManagementActions
{
    public class ManagementActionEventDispatcher
	{
		public void DispatchActionFinished(ManagementActionJobResult result)
		{
            // Copying the delegate first keeps a handler removed on another thread from causing a
            // call on null.
            var eh = ActionFinished;
            if (eh != null) eh(null, new EventArgs<ManagementActionJobResult>(result));
        }

		public void DispatchActionFailed(ManagementActionJobResult result)
		{
            var eh = ActionFailed;
            if (eh != null) eh(null, new EventArgs<ManagementActionJobResult>(result));
        }

		public void DispatchActionProgress(ManagementActionsJobProgress progress)
		{
            var eh = ActionProgress;
            if (eh != null) eh(null, new EventArgs<ManagementActionsJobProgress>(progress));
        }

		public static event EventHandler<EventArgs<ManagementActionJobResult>> ActionFinished;
		public static event EventHandler<EventArgs<ManagementActionJobResult>> ActionFailed;
		public static event EventHandler<EventArgs<ManagementActionsJobProgress>> ActionProgress;
	}
}
