// Stand-in for the terminal's hardware barcode scanner, which is not here. Compiled into KTCommon.
// It reads one code per line from the program's standard input; while started, each line is a scan.
using System;
using System.IO;
using System.Threading;

namespace KTCommon
{
	public class Scanner
	{
		public delegate void OnScanCodeHandler(string barcode);
		public event OnScanCodeHandler OnScanCode;

		private volatile bool started;
		private volatile bool terminated;

		public Scanner()
		{
			TextReader input = Console.In;
			Thread thread = new Thread(() => Read(input));
			thread.IsBackground = true;
			thread.Start();
		}

		public void Start()
		{
			started = true;
		}

		public void Stop()
		{
			started = false;
		}

		public void Terminate()
		{
			terminated = true;
			started = false;
		}

		private void Read(TextReader input)
		{
			string line;

			while (!terminated && (line = input.ReadLine()) != null)
			{
				line = line.Trim();

				if (started && line.Length > 0 && OnScanCode != null)
					OnScanCode(line);
			}
		}
	}
}
