using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// Runs the game as a player does: the example host in its own process, on its own data folder (the save),
/// fed with typed commands; returns what it printed.
/// </summary>
public sealed class GameRun : IDisposable {
	private static readonly object SaveLock = new object();
	public readonly string DataDir;
	// The game's culture (LC_ALL, e.g. "de_DE.UTF-8"), where set.
	public string Culture;

	public GameRun() {
		DataDir = Path.Combine(Path.GetTempPath(), "ghostgame-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(DataDir);
	}

	public string Play(params string[] commands) {
		return Run(commands, null);
	}

	// As Play, but once the game has printed a line holding `answer` it is killed, as the system's force-stop does:
	// the engine sends no pause or quit message, so the game saves nothing more.
	public string PlayAndKill(string answer, params string[] commands) {
		return Run(commands, answer);
	}

	private string Run(string[] commands, string killAfter) {
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "Example.dll") {
			WorkingDirectory = AppContext.BaseDirectory,
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
			UseShellExecute = false,
		};
		start.Environment["GAME_DATA_DIR"] = DataDir;
		if (Culture != null) {
			start.Environment["LC_ALL"] = Culture;
		}
		using (Process process = Process.Start(start)) {
			var error = process.StandardError.ReadToEndAsync();
			var output = killAfter == null ? process.StandardOutput.ReadToEndAsync() : ReadUntil(process.StandardOutput, killAfter);
			foreach (string command in commands) {
				process.StandardInput.WriteLine(command);
			}
			process.StandardInput.Flush();
			if (killAfter == null) {
				process.StandardInput.Close();
			}
			if (!(killAfter == null ? process.WaitForExit(120000) : output.Wait(120000))) {
				process.Kill(true);
				throw new TimeoutException("the game did not finish: " + output.Result);
			}
			if (killAfter != null) {
				process.Kill(true);
				process.WaitForExit();
			}
			return output.Result + error.Result;
		}
	}

	private static async Task<string> ReadUntil(StreamReader reader, string answer) {
		StringBuilder text = new StringBuilder();
		string line;
		while ((line = await reader.ReadLineAsync()) != null) {
			text.AppendLine(line);
			if (line.Contains(answer)) {
				break;
			}
		}
		return text.ToString();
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

	// The player's save, or another field of it (a call, ...), as JSON.
	public JObject SavedPlayer() {
		return Saved(PlayerStats.PLAYER_SAVE_KEY);
	}

	public JObject Saved(string key) {
		return JObject.Parse(Save(key));
	}

	// Each `show` of an output, from its scene's name on.
	public static string[] Shows(string output) {
		return output.Split("scene: ").Skip(1).ToArray();
	}

	// The texts of the labels at that path (from the root) in a `show`, in order.
	public static string[] Labels(string show, string path) {
		return Regex.Matches(show, "(?m)^" + Regex.Escape(path) + ": (.*)$").Select(m => m.Groups[1].Value).ToArray();
	}

	// Commands in a row.
	public static string[] Join(params string[][] parts) {
		return parts.SelectMany(part => part).ToArray();
	}

	public void Dispose() {
		try { Directory.Delete(DataDir, true); } catch (IOException) { }
	}
}
