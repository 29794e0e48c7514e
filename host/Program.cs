// The start: dotnet run --project host -- [--data DIR] [FILE]
// Builds the scene and reads commands from FILE or standard input, one a line.
using System;
using System.IO;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string dataDir = "data", file = null;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--data" && i + 1 < args.Length) dataDir = args[++i];
				else file = args[i];
			}
			var session = new Session(dataDir);
			TextReader input = file == null ? Console.In : new StreamReader(file);
			string line;
			while ((line = input.ReadLine()) != null) session.Run(line);
			return 0;
		}
	}
}
