using System;
using System.IO;

using Bamboo;
using Bamboo.Progress;

namespace Bamboo.IO
{
	/// <summary>
	/// Represents a stream to stream data pump.
	/// </summary>
	public class StreamPump
	{
		/// <summary>
		/// One block is read into and written from this buffer, so its length is the most bytes
		/// moved per step and per progress report.
		/// </summary>
		private byte[] buffer;

		private Stream source;

		private Stream destination;

		/// <summary>
		/// Running total of bytes copied; it is never reset, so calling Pump again on the same
		/// instance keeps counting from the previous total.
		/// </summary>
		private long flux;

		/// <summary>
		/// Gets the source <see cref="Stream"/>.
		/// </summary>
		/// <value>The source <see cref="Stream"/>.</value>
		public Stream Source
		{
			get { return source; }
		}

		public Stream Destination
		{
			get { return destination; }
		}

		/// <summary>
		/// Gets the current read data flux.
		/// </summary>
		/// <value>The current read data flux expressed in bytes.</value>
		public long Flux
		{
			get { return flux; }
		}

		/// <summary>
		/// Occurs when the data pump has read a block of data.
		/// </summary>
		public virtual ProgressEventHandler Progress
		{
			get; set;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="StreamPump"/> class specifying the source stream
		/// and destination stream.
		/// </summary>
		/// <param name="source">The source <see cref="Stream"/>.</param>
		/// <param name="destination">The destination <see cref="Stream"/>.</param>
		public StreamPump(Stream source, Stream destination) : this(source, destination, 4096)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="StreamPump"/> class specifying the source, the destination
		/// and the buffer size.
		/// </summary>
		/// <param name="source">The source <see cref="Stream"/>.</param>
		/// <param name="destination">The destination <see cref="Stream"/>.</param>
		/// <param name="bufferSize">Buffer size in byte of the the operation.</param>
		/// <exception cref="NotSupportedException">
		/// The destination stream does not support writing, or the source stream does not support reading.
		/// </exception>
		public StreamPump(Stream source, Stream destination, int bufferSize)
		{
			// Both checks run before any field is set, so a stream that cannot read or write fails
			// at construction rather than on the first Pump call.
			if (!source.CanRead)
			{
				throw new NotSupportedException("Stream source must support read.");
			}

			if (!destination.CanWrite)
			{
				throw new NotSupportedException("Stream destination must support write.");
			}

			this.source = source;
			this.destination = destination;
			this.buffer = new byte[bufferSize];
		}

		/// <summary>
		/// Pump the operations over the stream between source and destination.
		/// </summary>
		public void Pump()
		{
			int bytesRead = 0;

			// A read that returns zero marks the end of the source and ends the copy.
			while ((bytesRead = Source.Read(buffer, 0, buffer.Length)) != 0)
			{
				// Only the bytes just read are written, since the last block is usually shorter
				// than the buffer.
				Destination.Write(buffer, 0, bytesRead);

				flux += bytesRead;

				// The total is the source length only when the source can seek; otherwise it
				// equals the bytes copied so far.
				var e = new ProgressEventArgs(Flux, Source.CanSeek ? Source.Length : Flux);

				OnProgress(e);

				// The listener stops the copy by setting Interrupt; the current block has already
				// been written by then.
				if (e.Interrupt)
				{
					return;
				}
			}
		}

		/// <summary>
		/// Raises the <see cref="StreamPump.Progress"/> event.
		/// </summary>
		/// <param name="e">An <see cref="ProgressEventArgs"/> that contains the event data.</param>
		protected virtual void OnProgress(ProgressEventArgs e)
		{
			if (Progress != null) Progress(this, e);
		}
	}
}
