using System.IO;

namespace Bamboo.IO
{
	/// <summary>
	/// Represents a communications port that reads and writes bytes.
	/// </summary>
	public interface IPort
	{
		/// <summary>
		/// Gets the underlying <see cref="Stream"/> of the port.
		/// </summary>
		Stream BaseStream { get; }

		/// <summary>
		/// Gets a value indicating whether the port is open.
		/// </summary>
		bool IsOpen { get; }

		/// <summary>
		/// Gets the number of bytes of data in the receive buffer.
		/// </summary>
		int BytesToRead { get; }

		/// <summary>
		/// Gets the number of bytes of data in the send buffer.
		/// </summary>
		int BytesToWrite { get; }

		/// <summary>
		/// Gets or sets the size of the input buffer in bytes.
		/// </summary>
		int ReadBufferSize { get; set; }

		/// <summary>
		/// Gets or sets the size of the output buffer in bytes.
		/// </summary>
		int WriteBufferSize { get; set; }

		/// <summary>
		/// Gets or sets the number of milliseconds before a read operation times out.
		/// </summary>
		int ReadTimeout { get; set; }

		/// <summary>
		/// Gets or sets the number of milliseconds before a write operation times out.
		/// </summary>
		int WriteTimeout { get; set; }

		/// <summary>
		/// Opens a new connection on the port.
		/// </summary>
		void Open();

		/// <summary>
		/// Synchronously reads one byte from the input buffer.
		/// </summary>
		/// <returns>The byte, cast to an <see cref="int"/>, or -1 if the end of the stream has been read.</returns>
		int ReadByte();

		/// <summary>
		/// Reads a number of bytes from the input buffer.
		/// </summary>
		/// <param name="buffer">The byte array to read the data into.</param>
		/// <param name="offset">The offset in the buffer array to begin writing.</param>
		/// <param name="count">The number of bytes to read.</param>
		/// <returns>The number of bytes read.</returns>
		int Read(byte[] buffer, int offset, int count);

		/// <summary>
		/// Writes a number of bytes to the port using data from a buffer.
		/// </summary>
		/// <param name="buffer">The byte array that contains the data to write.</param>
		/// <param name="offset">The offset in the buffer at which to begin copying bytes to the port.</param>
		/// <param name="count">The number of bytes to write.</param>
		void Write(byte[] buffer, int offset, int count);

		/// <summary>
		/// Discards data from the receive buffer.
		/// </summary>
		void DiscardInBuffer();

		/// <summary>
		/// Discards data from the transmit buffer.
		/// </summary>
		void DiscardOutBuffer();

		/// <summary>
		/// Closes the port connection.
		/// </summary>
		void Close();
	}
}
