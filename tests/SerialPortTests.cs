/*
 * A test fixture runs the bash script null-modem from the test output folder on two paths in a
 * fresh temp folder, waits for both paths to appear, and on disposal kills that process and
 * deletes the folder. Each test gets a SerialPort on each path, opened in the constructor and
 * closed in Dispose. The tests check that bytes written on A come out on B through Read, ReadByte,
 * BytesToRead and DataReceived, and that reading with nothing waiting times out.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Bamboo.IO;
using Xunit;

namespace Bamboo.Tests
{
	/// <summary>
	/// Starts stubs/null-modem on two paths in a new folder and ends it by its process id.
	/// </summary>
	public sealed class NullModem : IDisposable
	{
		private readonly string folder = Directory.CreateTempSubdirectory("null-modem").FullName;

		private readonly int processId;

		public string PortA
		{
			get { return Path.Combine(folder, "a"); }
		}

		public string PortB
		{
			get { return Path.Combine(folder, "b"); }
		}

		public NullModem()
		{
			processId = Process.Start("bash", new[] { Path.Combine(AppContext.BaseDirectory, "null-modem"), PortA, PortB }).Id;
			// The script starts asynchronously, and the tests open both paths right after
			// construction, so this waits up to five seconds for them.
			Assert.True(SpinWait.SpinUntil(() => File.Exists(PortA) && File.Exists(PortB), TimeSpan.FromSeconds(5)));
		}

		public void Dispose()
		{
			Process.GetProcessById(processId).Kill();
			Directory.Delete(folder, true);
		}
	}

	public class SerialPortTests : IClassFixture<NullModem>, IDisposable
	{
		private readonly IPort a;

		private readonly IPort b;

		public SerialPortTests(NullModem modem)
		{
			a = new SerialPort { Name = modem.PortA };
			// A 200 ms read timeout lets ReadByteOnAnEmptyBufferTimesOut throw quickly instead of
			// blocking.
			b = new SerialPort { Name = modem.PortB, ReadTimeout = 200 };
			a.Open();
			b.Open();
		}

		public void Dispose()
		{
			a.Close();
			b.Close();
		}

		[Fact]
		public void WritesOnOneEndAndReadsOnTheOther()
		{
			a.Write(new byte[] { 1, 2, 3, 4, 5 }, 0, 5);
			// Waits until all five bytes are buffered, so Read of 4 returns 4 and ReadByte then
			// returns the fifth byte, 5.
			Assert.True(SpinWait.SpinUntil(() => b.BytesToRead == 5, TimeSpan.FromSeconds(5)));

			var buffer = new byte[4];
			Assert.Equal(4, b.Read(buffer, 0, 4));
			Assert.Equal(new byte[] { 1, 2, 3, 4 }, buffer);
			Assert.Equal(5, b.ReadByte());
			Assert.Equal(0, b.BytesToRead);
		}

		[Fact]
		public void ReadByteOnAnEmptyBufferTimesOut()
		{
			Assert.Throws<TimeoutException>(() => b.ReadByte());
		}

		[Fact]
		public void DataReceivedCarriesTheWrittenBytes()
		{
			var received = new List<byte>();
			((SerialPort)b).DataReceived += (sender, e) =>
			{
				lock (received) received.AddRange(e.Data);
			};

			a.Write(new byte[] { 7, 8, 9 }, 0, 3);

			// Takes the same lock as the handler while polling.
			Assert.True(SpinWait.SpinUntil(() => { lock (received) return received.Count >= 3; }, TimeSpan.FromSeconds(5)));
			Assert.Equal(new byte[] { 7, 8, 9 }, received);
		}
	}
}
