using System;
using System.IO;
using System.Threading;
using Bamboo.IO;

namespace Bamboo.Example
{
	/// <summary>
	/// Sends a file from one serial port to another and prints what happens on the way.
	/// </summary>
	public static class Example
	{
		/// <summary>
		/// Pumps FILE into PORT_A and prints each chunk that arrives on PORT_B.
		/// </summary>
		/// <param name="args">PORT_A PORT_B FILE.</param>
		/// <returns>0 when every byte of the file arrived; otherwise, 1 or 2.</returns>
		public static int Main(string[] args)
		{
			if (args.Length != 3)
			{
				Console.Error.WriteLine("usage: dotnet run --project example -- PORT_A PORT_B FILE");
				return 2;
			}

			var sending = new SerialPort { Name = args[0], Description = "sending end" };
			var receiving = new SerialPort { Name = args[1], Description = "receiving end" };
			int received = 0;
			receiving.DataReceived += (sender, e) =>
			{
				Console.WriteLine("{0} {1}: received {2} bytes", receiving.Name, receiving.Description, e.Data.Length);
				Interlocked.Add(ref received, e.Data.Length);
			};

			IPort a = sending, b = receiving;
			b.Open();
			a.Open();
			long length;
			using (var file = File.OpenRead(args[2]))
			{
				length = file.Length;
				var pump = new StreamPump(file, a.BaseStream);
				pump.Progress = (sender, e) => Console.WriteLine("{0} {1}: sent {2}/{3}", sending.Name, sending.Description, e.Current, e.Total);
				pump.Pump();
			}

			SpinWait.SpinUntil(() => Volatile.Read(ref received) >= length, TimeSpan.FromSeconds(10));
			a.Close();
			b.Close();
			Console.WriteLine("{0} of {1} bytes arrived", received, length);
			return received == length ? 0 : 1;
		}
	}
}
