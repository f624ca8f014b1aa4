using System;

namespace ValteMex.JobEngine
{

	/// <summary>
	/// EventArgs used for the JobComplete event
	/// </summary>
    public class JobCompleteEventArgs : EventArgs
	{
		/// <summary>
		/// Never null; the constructor enforces this, so Id can read it without a check.
		/// </summary>
		private JobResult result;

		/// <summary>
		/// Initializes a new instance of the <see cref="JobCompleteEventArgs"/> class.
		/// </summary>
		/// <param name="result">The result.</param>
		public JobCompleteEventArgs( JobResult result )
		{
			if ( result == null )
			{
				throw new ArgumentNullException( "result" );
			}
			this.result = result;
		}

		/// <summary>
		/// Gets the id of the job that has been completed.
		/// </summary>
		public Guid Id
		{
			// This is the same JobId carried by Result, not a separate value.
			get { return result.JobId; }
		}

		/// <summary>
		/// Gets the job results.
		/// </summary>
		public JobResult Result
		{
			get { return result; }
		}
	}
}
