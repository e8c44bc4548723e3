using System;
using System.Diagnostics;
using System.IO;

/// <summary>
/// Runs the game as a player does: the example host in its own process, on its own data folder (the save),
/// fed with typed commands; returns what it printed.
/// </summary>
public sealed class GameRun : IDisposable {
	public readonly string DataDir;

	public GameRun() {
		DataDir = Path.Combine(Path.GetTempPath(), "ghostgame-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(DataDir);
	}

	public string Play(params string[] commands) {
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "Example.dll") {
			WorkingDirectory = AppContext.BaseDirectory,
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
			UseShellExecute = false,
		};
		start.Environment["GAME_DATA_DIR"] = DataDir;
		using (Process process = Process.Start(start)) {
			var error = process.StandardError.ReadToEndAsync();
			var output = process.StandardOutput.ReadToEndAsync();
			foreach (string command in commands) {
				process.StandardInput.WriteLine(command);
			}
			process.StandardInput.Close();
			if (!process.WaitForExit(120000)) {
				process.Kill(true);
				throw new TimeoutException("the game did not finish: " + output.Result);
			}
			return output.Result + error.Result;
		}
	}

	public void Dispose() {
		try { Directory.Delete(DataDir, true); } catch (IOException) { }
	}
}
