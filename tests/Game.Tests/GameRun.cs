using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;

/// <summary>
/// Runs the game as a player does: the example host in its own process, on its own data folder (the save),
/// fed with typed commands; returns what it printed.
/// </summary>
public sealed class GameRun : IDisposable {
	private static readonly object SaveLock = new object();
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

	// A player whose tutorial is done: a first start makes the new player's save, then the tutorial flag is
	// cleared in it as the game does on the first visit of the map.
	public static GameRun ReturningPlayer() {
		GameRun run = new GameRun();
		run.Play("wait 1");
		run.Save(PlayerStats.PLAYER_SAVE_KEY, save => save.Replace("\"PLAYER_TUTORIAL_MODE\":true", "\"PLAYER_TUTORIAL_MODE\":false"));
		return run;
	}

	// One field of the game's save in this run's folder (through its own store, BRATEVELSaveLoadUtils over
	// PlayerPrefs), read between two starts; `edit` rewrites it.
	public string Save(string key, Func<string, string> edit = null) {
		lock (SaveLock) {
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
			EngineHost.Reset(); // PlayerPrefs are read again, from this folder
			string value = BRATEVELSaveLoadUtils.Instance.LoadEncryptedField(key, null);
			if (edit != null) {
				BRATEVELSaveLoadUtils.Instance.SaveEncryptedField(key, edit(value));
			}
			return value;
		}
	}

	public void Dispose() {
		try { Directory.Delete(DataDir, true); } catch (IOException) { }
	}
}
