/*
 * Drives StreamPump with a block size of 4 over a 10-byte source and records each progress report
 * as a (current, total) pair. The tests check the copied bytes, Flux, one report per block,
 * stopping through Interrupt, totals for a source that cannot seek, and refusal of unusable
 * streams in the constructor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Bamboo.IO;
using Xunit;

namespace Bamboo.Tests
{
	public class StreamPumpTests
	{
		private static readonly byte[] Data = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };

		/// <summary>
		/// Claims it cannot seek, so the total the pump reports is the bytes read so far, not the
		/// stream length.
		/// </summary>
		private class UnseekableStream : MemoryStream
		{
			public UnseekableStream(byte[] data) : base(data)
			{ }

			public override bool CanSeek
			{
				get { return false; }
			}
		}

		private static List<(long, long)> Run(Stream source, MemoryStream destination, bool interrupt, out StreamPump pump)
		{
			var reports = new List<(long, long)>();
			// With blocks of 4, the 10 bytes go as 4, 4 and 2, giving reports at 4, 8 and 10.
			pump = new StreamPump(source, destination, 4);
			pump.Progress = (sender, e) =>
			{
				reports.Add((e.Current, e.Total));
				// Setting Interrupt in the first report stops the pump after one block: 4 bytes
				// copied and one report.
				e.Interrupt = interrupt;
			};
			pump.Pump();
			return reports;
		}

		[Fact]
		public void CopiesEveryBlockAndReportsEach()
		{
			var destination = new MemoryStream();
			var reports = Run(new MemoryStream(Data), destination, false, out var pump);

			Assert.Equal(Data, destination.ToArray());
			Assert.Equal(10, pump.Flux);
			Assert.Equal(new List<(long, long)> { (4, 10), (8, 10), (10, 10) }, reports);
		}

		[Fact]
		public void InterruptStopsAfterTheFirstBlock()
		{
			var destination = new MemoryStream();
			var reports = Run(new MemoryStream(Data), destination, true, out var pump);

			Assert.Equal(new byte[] { 1, 2, 3, 4 }, destination.ToArray());
			Assert.Equal(4, pump.Flux);
			Assert.Single(reports);
		}

		[Fact]
		public void UnseekableSourceReportsTheBytesSoFarAsTotal()
		{
			var reports = Run(new UnseekableStream(Data), new MemoryStream(), false, out _);

			Assert.Equal(new List<(long, long)> { (4, 4), (8, 8), (10, 10) }, reports);
		}

		[Fact]
		public void RefusesUnreadableSourceAndUnwritableDestination()
		{
			var closed = new MemoryStream();
			closed.Dispose();

			// A disposed stream cannot be read and a MemoryStream made with writable false cannot
			// be written, so both constructors throw.
			Assert.Throws<NotSupportedException>(() => new StreamPump(closed, new MemoryStream()));
			Assert.Throws<NotSupportedException>(() => new StreamPump(new MemoryStream(Data), new MemoryStream(Data, false)));
		}
	}
}
