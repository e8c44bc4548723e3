// The host's part of the engine (the engine itself is not here): it starts the game on the stand-ins
// in stubs/ and reads one command a line from standard input until `quit` or the end of the input.
using System;

public static class Program {
	public static int Main(string[] args) {
		Host host = new Host();
		host.Start();
		string line;
		while (!host.Finished && (line = Console.ReadLine()) != null) {
			string output = host.Execute(line);
			if (output.Length > 0) {
				Console.WriteLine(output);
			}
		}
		host.Stop();
		return 0;
	}
}
