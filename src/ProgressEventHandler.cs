namespace Bamboo.Progress
{
	/// <summary>
	/// Used to handle a progress event.
	/// </summary>
	/// <param name="sender">The origin of the event.</param>
	/// <param name="e"><see cref="ProgressEventArgs"/> containing data pertaining to the event.</param>
	public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);
}
