namespace Bamboo.IO
{
	/// <summary>
	/// Used to handle the DataReceived event. 
	/// </summary>
	/// <param name="sender">The origin of the event.</param>
	/// <param name="e"><see cref="DataReceivedEventArgs"/> containing data pertaining to the event.</param>
	public delegate void DataReceivedEventHandler(object sender, DataReceivedEventArgs e);
}
