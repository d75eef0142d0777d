using System;
using System.IO;
using System.IO.Ports;
using System.Security.Permissions;

namespace Bamboo.IO
{
	/// <summary>
	/// Represents a serial port resource.
	/// </summary>
	public class SerialPort : System.IO.Ports.SerialPort, IPort, INamable
	{
		/// <summary>
		/// Occurs when data is received through the port represented by the SerialPort object.
		/// </summary>
		public new event DataReceivedEventHandler DataReceived;

		/// <summary>
		/// Gets or sets the port for communications, including but not limited to all available COM ports.
		/// </summary>
		/// <value>The communications port, including but not limited to all available COM ports.</value>
		/// <exception cref="ArgumentNullException">The property is set to null. </exception>
		/// <exception cref="ArgumentException">The property is set to a value that starts with "COM" but cannot be 
		/// parsed to an integer value representing a serial port.-or-The specified port name is invalid.</exception>
		/// <exception cref="InvalidOperationException">The property is set to the same value as SerialPort.PortName.
		/// </exception>
		public string Name
		{
			// Name maps straight onto PortName, so setting it carries the same validation and
			// exceptions as PortName.
			get { return PortName; }
			set { PortName = value; }
		}

		/// <summary>
		/// Gets or sets the description of the port.
		/// </summary>
		/// <value>The description of the port.</value>
		public string Description { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="SerialPort"/> class.
		/// </summary>
		public SerialPort()
		{
			base.DataReceived += OnBaseDataReceived;
		}

		/// <summary>
		/// Reads the bytes waiting in the input buffer and raises <see cref="DataReceived"/> with them; with no
		/// listener, the bytes stay in the buffer.
		/// </summary>
		private void OnBaseDataReceived(object sender, SerialDataReceivedEventArgs e)
		{
			if (DataReceived != null)
			{
				byte[] data = new byte[BytesToRead];
				Read(data, 0, data.Length);
				DataReceived(this, new DataReceivedEventArgs(data));
			}
		}

		#region IPort Members
		/// <summary>
		/// Every IPort member is implemented explicitly, so it is reached only through an IPort
		/// reference and forwards to the inherited System.IO.Ports.SerialPort member of the same
		/// name.
		/// </summary>
		Stream IPort.BaseStream
		{
			get { return BaseStream; }
		}

		bool IPort.IsOpen
		{
			get { return IsOpen; }
		}

		int IPort.BytesToRead
		{
			get { return BytesToRead; }
		}

		/// <summary>
		/// ReadBufferSize and WriteBufferSize pass straight through, so the base class rules on
		/// when they can be set and which values it accepts still apply.
		/// </summary>
		int IPort.ReadBufferSize
		{
			get { return ReadBufferSize; }
			set { ReadBufferSize = value; }
		}

		/// <summary>
		/// Timeouts are in milliseconds; the base class takes InfiniteTimeout for no limit and
		/// rejects other negative values.
		/// </summary>
		int IPort.ReadTimeout
		{
			get { return ReadTimeout; }
			set { ReadTimeout = value; }
		}

		int IPort.BytesToWrite
		{
			get { return BytesToWrite; }
		}

		int IPort.WriteBufferSize
		{
			get { return WriteBufferSize; }
			set { WriteBufferSize = value; }
		}

		int IPort.WriteTimeout
		{
			get { return WriteTimeout; }
			set { WriteTimeout = value; }
		}

		/// <summary>
		/// Opens a new serial port connection.
		/// </summary>
		/// <exception cref="ArgumentException">The port name does not begin with "COM".-or-The file type of the port is not supported.</exception>
		/// <exception cref="InvalidOperationException">The specified port on the current instance of the <see cref="SerialPort"/> is already open.</exception>
		/// <exception cref="UnauthorizedAccessException">Access is denied to the port.</exception>
		/// <exception cref="ArgumentOutOfRangeException">One or more of the properties for this instance are invalid.
		/// For example, the <see cref="Parity"/>, <see cref="DataBits"/>, or <see cref="Handshake"/> properties are
		/// not valid values; the <see cref="BaudRate"/> is less than or equal to zero; the <see cref="ReadTimeout"/>
		/// or <see cref="WriteTimeout"/> property is less than zero and is not <see cref="InfiniteTimeout"/>.</exception>
		/// <exception cref="IOException">The port is in an invalid state.-or-An attempt to set the state of the underlying port failed.
		/// For example, the parameters passed from this <see cref="SerialPort"/> object were invalid.</exception>
		void IPort.Open()
		{
			// Opening checks the configured settings such as baud rate, parity and timeouts, so
			// invalid values surface here rather than when they are set.
			Open();
		}

		/// <summary>
		/// Synchronously reads one byte from the <see cref="SerialPort"/> input buffer.
		/// </summary>
		/// <returns>The byte, cast to an <see cref="Int32"/>, or -1 if the end of the stream has been read.</returns>
		/// <exception cref="InvalidOperationException">The specified port is not open.</exception>
		/// <exception cref="TimeoutException">No bytes were available to read.</exception>
		int IPort.ReadByte()
		{
			// With a read timeout set, an empty input buffer raises TimeoutException instead of
			// returning -1.
			return ReadByte();
		}

		/// <summary>
		/// Reads a number of bytes from the serial port input buffer.
		/// </summary>
		/// <param name="buffer">The byte array to read the data into.</param>
		/// <param name="offset">The offset in the buffer array to begin writing.</param>
		/// <param name="count">The number of bytes to read.</param>
		/// <returns>The number of bytes read.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="buffer"/> is null.</exception>
		/// <exception cref="InvalidOperationException">The specified port is not open.</exception>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="offset"/> or <paramref name="count"/> is 
		/// less than 0.-or- <paramref name="offset"/> or <paramref name="count"/>  parameters are not valid.</exception> 
		/// <exception cref="ArgumentException"><paramref name="offset"/> plus <paramref name="count"/> is greater 
		/// than the length of the buffer. </exception>
		/// <exception cref="TimeoutException">The operation did not complete before the time-out period ended. 
		/// -or-No bytes were read.</exception>
		int IPort.Read(byte[] buffer, int offset, int count)
		{
			// This can return fewer bytes than count, only those already waiting in the buffer, so
			// callers must loop to fill a full block.
			return Read(buffer, offset, count);
		}

		/// <summary>
		/// Writes a specified number of bytes to the serial port using data from a buffer.
		/// </summary>
		/// <param name="buffer">The byte array that contains the data to write to the port.</param>
		/// <param name="offset">The zero-based byte offset in the buffer parameter at which to begin copying 
		/// bytes to the port.</param>
		/// <param name="count">The number of bytes to write.</param>
		/// <exception cref="InvalidOperationException">The specified port is not open.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="buffer"/> is null.</exception>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="offset"/> or <paramref name="count"/> is 
		/// less than 0.-or- <paramref name="offset"/> or <paramref name="count"/>  parameters are not valid.</exception> 
		/// <exception cref="ArgumentException"><paramref name="offset"/> plus <paramref name="count"/> is greater 
		/// than the length of the buffer. </exception>
		/// <exception cref="TimeoutException">The operation did not complete before the time-out period ended.</exception>
		void IPort.Write(byte[] buffer, int offset, int count)
		{
			Write(buffer, offset, count);
		}

		/// <summary>
		/// Discards data from the serial driver's receive buffer.
		/// </summary>
		/// <exception cref="InvalidOperationException">The specified port is not open.</exception>
		void IPort.DiscardInBuffer()
		{
			DiscardInBuffer();
		}

		/// <summary>
		/// Discards data from the serial driver's transmit buffer.
		/// </summary>
		/// <exception cref="InvalidOperationException">The specified port is not open.</exception>
		void IPort.DiscardOutBuffer()
		{
			DiscardOutBuffer();
		}

		/// <summary>
		/// Closes the port connection, sets the <see cref="SerialPort.IsOpen"/> property to false, and disposes of
		/// the internal <see cref="Stream"/> object.
		/// </summary>
		void IPort.Close()
		{
			// The base stream is disposed on close, so a reference taken earlier from BaseStream
			// is no longer usable afterwards.
			Close();
		}
		#endregion
	}
}
