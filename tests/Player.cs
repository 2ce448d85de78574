using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

// Plays the built game as its user does: it starts the program with a GAME_DATA folder of its own, types commands
// on its standard input and reads the screen that "show" prints.
public sealed class Player : IDisposable {
	/// <summary>
	/// Each player gets a folder of its own, so tests share no saves; Dispose deletes it.
	/// </summary>
	public readonly string data = Directory.CreateTempSubdirectory ("game").FullName;
	Process game;

	public Player(params string[] ranking){
		// One "ranking" line is written per row, and no rows give an empty file.
		File.WriteAllLines (Path.Combine (data, "ncmb.txt"), ranking.Select (r => "ranking\t" + r));
		launch ();
	}

	public void launch(){
		ProcessStartInfo info = new ProcessStartInfo ("dotnet", Path.Combine (AppContext.BaseDirectory, "Game.dll")) { RedirectStandardInput = true, RedirectStandardOutput = true };
		info.Environment ["GAME_DATA"] = data;
		game = Process.Start (info);
	}

	// Types the commands, then "show"; returns all that the game printed up to the end of that screen.
	public string play(params string[] _commands){
		foreach (string c in _commands.Append ("show")) {
			game.StandardInput.WriteLine (c);
		}
		string s = "", line;
		// A screen ends at an empty line, or at the end of output once the game has quit, which
		// may give "".
		while ((line = game.StandardOutput.ReadLine ()) != null && line != "") {
			s += line + "\n";
		}
		return s;
	}

	// Ends the input: the game ends and is launched again on the same data.
	public void relaunch(){
		game.StandardInput.Close ();
		// The old game must have ended before the next one reads the same data.
		game.WaitForExit ();
		launch ();
	}

	// Plays a round to its end by sinking: a jump on the ready screen, then waiting (the first stairs have no hole).
	public string sink(int _jumps){
		play (Enumerable.Repeat ("left", _jumps).ToArray ());
		return play ("wait 3");
	}

	// Climbs from the ready screen, reading the stairs ahead, until the screen shows what is sought.
	public string climb(string _sought, Func<string, string> _choose){
		string s = play ("left");
		// At most 400 moves, so a goal never met can't loop forever; the last screen is returned.
		for (int c = 0; c < 400 && !Regex.IsMatch (s, _sought); c++) {
			s = play (_choose (s));
		}
		return s;
	}

	// The stair n steps ahead of the player (who stands at x -80): "shown", "hidden" (a hole) or "heart".
	public static string ahead(string _screen, int _n){
		// Stair n stands at x -80 + 80n, so n = 2 is at 80; its heart shows two lines below it.
		Match m = Regex.Match (_screen, @"stair_def\(Clone\): sprite stair (\w+) at \(" + (-80 + 80 * _n) + @", .*\n.*\n(.*/heart:)?");
		return m.Groups [2].Success ? "heart" : m.Groups [1].Value;
	}

	// The x of each stair, in the order of the game's stairs.
	public static int[] stairsX(string _screen){
		return Regex.Matches (_screen, @"stair_def\(Clone\): sprite stair \w+ at \((-?\d+),").Select (m => int.Parse (m.Groups [1].Value)).ToArray ();
	}

	public void Dispose(){
		// The game may have quit already, after back on the ready screen.
		if (!game.HasExited) {
			game.Kill ();
		}
		game.WaitForExit ();
		Directory.Delete (data, true);
	}
}
