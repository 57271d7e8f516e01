using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

/// <summary>
/// Runs the built game the way a player does: typed commands on standard input, in a save folder
/// of its own (GAME_DATA_DIR), and reads back what it printed and saved.
/// </summary>
public sealed class GameRun {
	public readonly string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	/// <summary>Seeds the game's Random (GAME_SEED), so a run repeats.</summary>
	public int seed = 1;

	public GameRun() {
		Directory.CreateDirectory(dir);
	}

	/// <summary>Starts the game in a new process, types the commands, and returns what it printed.</summary>
	public string Play(params string[] commands) {
		ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Game.dll")) {
			RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
			WorkingDirectory = dir,
		};
		info.Environment["GAME_DATA_DIR"] = dir;
		info.Environment["GAME_SEED"] = seed.ToString();
		using Process p = Process.Start(info);
		var error = p.StandardError.ReadToEndAsync();
		p.StandardInput.Write(string.Join("\n", commands) + "\n");
		p.StandardInput.Close();
		string output = p.StandardOutput.ReadToEnd();
		if (!p.WaitForExit(240000))
			p.Kill();
		File.WriteAllText(Path.Combine(dir, "stderr.txt"), error.Result);
		return output;
	}

	/// <summary>The saved PlayerPrefs, key to value as text.</summary>
	public Dictionary<string, string> Prefs() {
		var prefs = new Dictionary<string, string>();
		foreach (string line in File.ReadAllLines(Path.Combine(dir, "PlayerPrefs.txt"))) {
			string[] p = line.Split('\t');
			prefs[p[1]] = p[2];
		}
		return prefs;
	}

	/// <summary>Writes a saved value before the game starts, as an earlier run would have left it.</summary>
	public void SetPref(string key, object value) {
		string type = value is int ? "i" : value is float ? "f" : "s";
		File.AppendAllText(Path.Combine(dir, "PlayerPrefs.txt"), type + "\t" + key + "\t" + Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture) + "\n");
	}

	public int Pref(string key) {
		return int.Parse(Prefs()[key]);
	}

	public string SaveFile(string name) {
		return File.ReadAllText(Path.Combine(dir, name));
	}
}
