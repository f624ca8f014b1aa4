using System;
using System.Collections.Generic;
using ValteMex.JobEngine.Diagnostics;

namespace ValteMex.JobEngine.Scheduling
{
	/// <summary>
	/// Composite data structure consisting of two priority queues.
	/// <list type="bullet">
	/// <item>
	/// <description>One priority queue for recurring jobs.</description>
	/// </item>
	/// <item>
	/// <description>One priority queue for one-time only jobs.</description>
	/// </item>
	/// </list>
	/// <para>Recurring jobs are stored in recurringQueue and one-time jobs are stored in oneOffQueue. Peek operation will
	/// retrieve an element from the queue whose next execution time is nearest to the current time. Queue choice in peek
	/// operation is made according to following rules,</para>
	/// 
	/// <list type="bullet">
	/// <item>
	/// <description>If we had recurringJobInterleave number of sequence job picks from oneOffQueue then pick the
	/// job from recurringQueue.</description>
	/// </item>
	/// <item>
	/// <description>Else, if we last picked the job from recurringQueue then pick next job from oneOffQueue and
	/// vice versa.</description>
	/// </item>
	/// </list>
	/// </summary>
	internal class ScheduledJobMultiQueue
	{
		//Default constructor private
		private ScheduledJobMultiQueue()
		{
		}

		/// <summary>
		/// Both queues use the same priority comparer, so each orders its jobs the same way; the
		/// split only decides which head is offered next.
		/// </summary>
		private PriorityQueue<ScheduledJobInfo> oneOffQueue = 
			new PriorityQueue<ScheduledJobInfo>(new ScheduledJobInfoPriorityComparer());
		private PriorityQueue<ScheduledJobInfo> recurringQueue = 
			new PriorityQueue<ScheduledJobInfo>(new ScheduledJobInfoPriorityComparer());

		//ScheduledJobInfo key comparer
		private ScheduledJobInfoKeyComparer keyComparer = new ScheduledJobInfoKeyComparer();

		//Queue from which the last element is returned
		private QueueChoices lastPickFromQueue = QueueChoices.Recurring;

		//Queue from which the next element is picked up
		private QueueChoices queueToChoseFrom;

		//Number of one-off job picks from oneOffQueue while scheduled recurring jobs are in recurringQueue.
		private int numSequentialOneOffPicks;

		//Maximum permissible number of one-off job picks from recurringQueue. After recurringJobInterleave
		//one-off job pick operations, a recurring job will be picked up from recurring job queue if one-off job
		//queue is still non-empty. This functions a rate control on executing recurring jobs while more and
		//more ad-hoc one-off jobs are being queued.
		private int recurringJobInterleave;

		/// <summary>
		/// Constructor which takes the recurring job interleave parameter.
		/// </summary>
		/// <param name="recurringJobInterleave"></param>
		public ScheduledJobMultiQueue(int recurringJobInterleave)
		{
			this.recurringJobInterleave = recurringJobInterleave;
		}

		/// <summary>
		/// Removes all items from the queue.
		/// </summary>
		public void Clear()
		{
			oneOffQueue.Clear();
			recurringQueue.Clear();
		}

		/// <summary>
		/// Set recurring queue capacity.
		/// </summary>
		/// <param name="capacity">Number of recurring jobs</param>
		public void SetRecurringQueueCapacity(int capacity)
		{
			// Both queues receive the same capacity even though the name mentions only the
			// recurring queue.
			recurringQueue.Capacity = capacity;
			oneOffQueue.Capacity = capacity;
		}

		/// <summary>
		/// Returns the first item from the queue.
		/// </summary>
		/// <returns>The element at the front of the queue.</returns>
		public ScheduledJobInfo Peek()
		{
			if (GetElementCount() == 0)
			{
				throw new InvalidOperationException("queue is empty");
			}
			// Peek is not read-only: it records which queue Dequeue will take from and updates the
			// pick counters and the last-picked queue.
			return GetNextElement(DateTime.UtcNow);
		}

		/// <summary>
		/// Returns and removed the first item from the queue.
		/// </summary>
		/// <returns>queued item</returns>
		public ScheduledJobInfo Dequeue()
		{
			if (GetElementCount() == 0)
			{
				throw new InvalidOperationException("queue is empty");
			}
			// Dequeue relies on the choice made by the preceding Peek; without one, a Peek is run
			// first so the same fairness rules apply.
			if (queueToChoseFrom == QueueChoices.None)
				Peek();

			var element = GetQueueHeadElement(queueToChoseFrom, true);
			// The choice is reset so the next Dequeue without a Peek makes a fresh choice instead
			// of reusing a stale queue.
			queueToChoseFrom = QueueChoices.None;
			return element;
		}

		/// <summary>
		/// Identifies if the element is a recurring scheduled job or a one-shot scheduled job.
		/// </summary>
		/// <param name="element">Element to be enqueued.</param>
		/// <returns>True, if the scheduled job is a recurring job, false otherwise.</returns>
		private bool IsElementPrioritizable(ScheduledJobInfo element)
		{
			// Only jobs that are not one-shot count as recurring; everything else goes to the
			// one-off queue.
			return (element.ScheduledJob.IsOneShot == false);
		}

		/// <summary>
		/// Inserts the item into the queue at the correct position.
		/// </summary>
		/// <param name="value">Item to be inserted per its next scheduled execution time.</param>
		public void Enqueue(ScheduledJobInfo value)
		{
			if (value == null) throw new ArgumentNullException("value");

			if (IsElementPrioritizable(value))
			{
				recurringQueue.Enqueue(value);
			}
			else
			{
				oneOffQueue.Enqueue(value);
			}
		}

		/// <summary>
		/// Determines if the item is contained in the queue.
		/// </summary>
		/// <param name="value">Item to be found in queue.</param>
		/// <returns>True if found, false otherwise.</returns>
		public bool Contains(ScheduledJobInfo value)
		{
			if (value == null) throw new ArgumentNullException("value");
			// Membership is decided by the key comparer, not the priority comparer, so an item
			// with the same key but a different execution time is still found.
			return (recurringQueue.Contains(value, keyComparer) || oneOffQueue.Contains(value, keyComparer));
		}

		/// <summary>
		/// Removes an instance of scheduledJobInfo in to the queue.
		/// </summary>
		/// <param name="value">Item to be found in queue.</param>
		/// <returns>True if found, false otherwise.</returns>
		public bool Remove(ScheduledJobInfo value)
		{
			if (value == null) throw new ArgumentNullException("value");

			bool found = false;
			// The recurring queue is searched first; if the same key were in both queues, only the
			// recurring entry would be removed.
			found = recurringQueue.Remove(value, keyComparer);
			if (found != true)
			{
				found = oneOffQueue.Remove(value, keyComparer);
			}
			return found;
		}

		/// <summary>
		/// Tries to Find a scheduled job info in the queue.
		/// </summary>
		/// <param name="value">Scheduled job info.</param>
		/// <param name="foundValue">Scheduled job info. found, null otherwise.</param>
		/// <returns>true if a scheduled job info exists, false otherwise.</returns>
		public bool TryFind(ScheduledJobInfo value, out ScheduledJobInfo foundValue)
		{
			if (value == null) throw new ArgumentNullException("value");

			foundValue = null;
			bool found = recurringQueue.TryFind(value, keyComparer, out foundValue);
			if (found != true)
			{
				found = oneOffQueue.TryFind(value, keyComparer, out foundValue);
			}
			return found;
		}

		/// <summary>
		/// The copy operation must be atomic and thread safe.
		/// </summary>
		/// <returns>Copied array of scheduled job infos.</returns>
		public ScheduledJobInfo[] ToArray()
		{
			ScheduledJobInfo[] arrayToReturn;
			// Counts are read before the copies are made; if either queue changed between the
			// count and its ToArray, the copy lengths would no longer match.
			var oneOffIndex = oneOffQueue.Count;
			var recurringIndex = recurringQueue.Count;
			// One-off jobs come first in the result, followed by recurring jobs; this is not an
			// overall execution-time order.
			arrayToReturn = new ScheduledJobInfo[oneOffIndex + recurringIndex];
			Array.Copy(oneOffQueue.ToArray(), arrayToReturn, oneOffIndex);
			Array.Copy(recurringQueue.ToArray(), 0, arrayToReturn, oneOffIndex, recurringIndex);
			return arrayToReturn;
		}

		/// <summary>
		/// Gets the number of items in the queue.
		/// </summary>
		public int Count
		{
			get
			{
				int count = 0;
				count = GetElementCount();
				return count;
			}
		}

		/// <summary>
		/// Element peek logic is implemented in here.
		/// </summary>
		/// <param name="now">The present time as reference.</param>
		/// <returns>Returns the element which needs to be scheduled from time perspective.</returns>
		private ScheduledJobInfo GetNextElement(DateTime now)
		{
			// With an interleave of 3, three one-off picks in a row are followed by one recurring
			// pick, and the counter is reset, as long as both queues are non-empty.
			queueToChoseFrom = QueueChoices.None;
			//Handle the case when recurringJobInterleave is 0 or -ve
			if (recurringJobInterleave > 0)
			{
				if (oneOffQueue.Count > 0)
				{
					if ((numSequentialOneOffPicks >= recurringJobInterleave) && (recurringQueue.Count > 0))
					{
						queueToChoseFrom = QueueChoices.Recurring; //Scheduled job should be picked from recurring queue
						numSequentialOneOffPicks = 0; //Reset number of one-off picks
					}
					else
					{
						queueToChoseFrom = QueueChoices.OneOff;    //Scheduled job should be picked from one-off queue
						numSequentialOneOffPicks++; //Increase the one-off pick up count
					}
				}
				else
				{
					if (recurringQueue.Count > 0)
					{
						queueToChoseFrom = QueueChoices.Recurring;//Scheduled job should be picked from recurring queue
						numSequentialOneOffPicks = 0; //Reset number of one-off picks
					}
				}
			}
			else
			{
				// With no positive interleave, the two queues simply alternate, falling back to
				// whichever queue is non-empty.
				switch (lastPickFromQueue)
				{
					case QueueChoices.Recurring:
						if (oneOffQueue.Count > 0)
						{
							queueToChoseFrom = QueueChoices.OneOff; //Scheduled job should be picked from one-off queue
						}
						else if (recurringQueue.Count > 0)
						{
							queueToChoseFrom = QueueChoices.Recurring; //Scheduled job should be picked from recurring queue
						}
						break;
					case QueueChoices.OneOff:
					default:
						if (recurringQueue.Count > 0)
						{
							queueToChoseFrom = QueueChoices.Recurring; //Scheduled job should be picked from recurring queue
						}
						else if (oneOffQueue.Count > 0)
						{
							queueToChoseFrom = QueueChoices.OneOff;//Scheduled job should be picked from one-off queue
						}
						break;
				}
			}

			// Fairness gives way to time when the chosen head is still in the future: a job from
			// the other queue that is due earlier wins.
			if (queueToChoseFrom == QueueChoices.Recurring && oneOffQueue.Count > 0)
			{
				var recurringElement = GetQueueHeadElement(QueueChoices.Recurring, false);
				if (recurringElement.NextExecution > now)
				{
					var oneOffElement = GetQueueHeadElement(QueueChoices.OneOff, false);
					if (oneOffElement.NextExecution < recurringElement.NextExecution)
					{
						queueToChoseFrom = QueueChoices.OneOff;
						// Setting the counter to the interleave makes the next pick favour the
						// recurring queue again, so the recurring job that was passed over is not
						// starved.
						numSequentialOneOffPicks = recurringJobInterleave;
					}
				}
			}
			else if (queueToChoseFrom == QueueChoices.OneOff && recurringQueue.Count > 0)
			{
				var oneOffElement = GetQueueHeadElement(QueueChoices.OneOff, false);
				if (oneOffElement.NextExecution > now)
				{
					var recurringElement = GetQueueHeadElement(QueueChoices.Recurring, false);
					if (recurringElement.NextExecution < oneOffElement.NextExecution)
					{
						queueToChoseFrom = QueueChoices.Recurring;
						// Takes back the increment made above, because this pick went to the
						// recurring queue rather than the one-off queue.
						numSequentialOneOffPicks--;
					}
				}
			}

			//Set the last element
			lastPickFromQueue = queueToChoseFrom;

			// If neither queue has items, the choice stays None and null is returned; the public
			// callers throw on an empty queue before reaching this point.
			return GetQueueHeadElement(queueToChoseFrom, false);
		}

		/// <summary>
		/// Returns the head element from scheduled job queues.
		/// </summary>
		/// <param name="qchoice">Which queue to select the element from.</param>
		/// <param name="removeElement">true if the element needs to be removed from the queue, false if just a peek.</param>
		/// <returns>The head element from the queue.</returns>
		private ScheduledJobInfo GetQueueHeadElement(QueueChoices qchoice, bool removeElement)
		{
			ScheduledJobInfo element = null;

			switch (qchoice)
			{
				case QueueChoices.OneOff:
					if (removeElement)
					{
						element = oneOffQueue.Dequeue();
					}
					else
					{
						element = oneOffQueue.Peek();
					}
					break;
				case QueueChoices.Recurring:
					if (removeElement)
					{
						element = recurringQueue.Dequeue();
					}
					else
					{
						element = recurringQueue.Peek();
					}
					break;
			}
			return element;
		}

		/// <summary>
		/// Get the count of elements in the queue for both subqueues.
		/// </summary>
		/// <returns>The number of elements in both priority queues.</returns>
		private int GetElementCount()
		{
			return oneOffQueue.Count + recurringQueue.Count;
		}
	}
}
