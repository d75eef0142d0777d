using System;

namespace Bamboo.Progress
{
	/// <summary>
	/// Provides data for a progress event.
	/// </summary>
	public class ProgressEventArgs : EventArgs
	{
		private long current;

		private long total;

		/// <summary>
		/// Gets the amount of work done so far.
		/// </summary>
		/// <value>The amount of work done so far.</value>
		public long Current
		{
			get { return current; }
		}

		/// <summary>
		/// Gets the total amount of work.
		/// </summary>
		/// <value>The total amount of work.</value>
		public long Total
		{
			get { return total; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the operation must stop.
		/// </summary>
		/// <value>true to stop the operation; otherwise, false.</value>
		public bool Interrupt { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="ProgressEventArgs"/> class specifying the current and total amount.
		/// </summary>
		/// <param name="current">The amount of work done so far.</param>
		/// <param name="total">The total amount of work.</param>
		public ProgressEventArgs(long current, long total)
		{
			this.current = current;
			this.total = total;
		}
	}
}
