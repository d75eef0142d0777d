using System;

namespace Bamboo.IO
{
	/// <summary>
	/// Provides data for the <see cref="SerialPort.DataReceived"/> event.
	/// </summary>
	public class DataReceivedEventArgs : EventArgs
	{
		/// <summary>
		/// The array is kept as given and not copied, so changes the caller makes later show up
		/// through Data.
		/// </summary>
		private byte[] data;

		/// <summary>
		/// Gets data reads from the buffer ports.
		/// </summary>
		/// <value>An <see cref="Byte"/> array containing data received from the port.</value>
		public byte[] Data
		{
			get { return data; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DataReceivedEventArgs"/> class.
		/// </summary>
		public DataReceivedEventArgs()
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="DataReceivedEventArgs"/> class specifying an array of bytes.
		/// </summary>
		/// <param name="data">The data that had been read from the buffer port.</param>
		public DataReceivedEventArgs(byte[] data)
		{
			this.data = data;
		}
	}
}
