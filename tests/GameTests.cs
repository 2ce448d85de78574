/*
 * Each test drives the game through a Player with the commands Program.Main reads, and checks the
 * text it gets back, which is in the form Program.show prints: an object path, a colon, then the
 * object's quoted text, image, sprite state or alpha. Strings given to a Player are ranking rows,
 * as JSON fields in the form the NCMB replacement stores. Some tests relaunch to check what
 * prefs.txt and ncmb.txt carry into the next launch. The assertions match pieces of that output,
 * so renaming scene paths or changing the show format breaks them.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// One test for each thing the game does, then the rules and branches it rests on; each plays the built game.
public class GameTests {
	// 200 ranking rows that no round here beats: game over goes to the end menu, not to the rank-in.
	static string[] full = Enumerable.Repeat ("{\"name\":\"Top\",\"score\":1000,\"del\":0}", 200).ToArray ();

	/// <summary>
	/// Choosing character 6 takes the 50 starting hearts to 0. From the defaults, changeVol goes
	/// from normal to loud and changeBgm from 1 to 2. The relaunch must bring back all of these
	/// choices.
	/// </summary>
	[Fact]
	public void launch_starts_with_defaults_and_restores_what_was_saved(){
		using (Player p = new Player ()) {
			string s = p.play ();
			foreach (string c in new[] { "Score/heart: \"50\"", "Best:0", "HowTo/se/Text: \"1\"", "HowTo/bgm/Image: image normal", "TypeA" }) {
				Assert.Contains (c, s);
			}
			s = p.play ("startCahraSelect", "wait 1");
			Assert.Contains ("Content/5/chara/unit: image Unit2/5", s);
			Assert.Contains ("Content/6/chara/Text/lock", s);

			p.play ("chara 6", "endCahraSelect", "wait 1", "changeType", "changeVol", "changeBgm");
			p.relaunch ();
			s = p.play ();
			foreach (string c in new[] { "Score/heart: \"0\"", "HowTo/bgm/Image: image loud", "HowTo/se/Text: \"2\"", "TypeB", "HowTo/chara/Image: image Unit2/6" }) {
				Assert.Contains (c, s);
			}
			Assert.DoesNotContain ("Content/6/chara/Text/lock", p.play ("startCahraSelect", "wait 1"));
		}
	}

	/// <summary>
	/// stairsX gives the stairs' x positions in order, and the unit stands at x -80. A left touch
	/// brings stair 5 there (one stair) and a right touch then brings stair 7 (two stairs).
	/// </summary>
	[Fact]
	public void climb_jumps_one_stair_left_and_two_right_scoring_each_landing(){
		using (Player p = new Player ()) {
			string s = p.play ("left");
			Assert.Equal (-80, Player.stairsX (s) [5]);
			Assert.Equal (480, Player.stairsX (s) [0]);
			Assert.Contains ("Score/cnt: \"1\"", s);
			Assert.Contains ("Best:1", s);

			s = p.play ("right");
			Assert.Equal (-80, Player.stairsX (s) [7]);
			Assert.Contains ("Score/cnt: \"2\"", s);
			Assert.Contains ("Best:2", s);

			// Reads the unit's y at x -80. With no touch for half a second, that y must fall by
			// more than 100.
			float y = float.Parse (Regex.Match (s, @"unit: .* at \(-80, (-?\d+)").Groups [1].Value);
			s = p.play ("wait 0.5");
			Assert.True (float.Parse (Regex.Match (s, @"unit: .* at \(-80, (-?\d+)").Groups [1].Value) < y - 100);
		}
	}

	/// <summary>
	/// The score of 1 can't beat the 200 rows of 1000, so it is stored as User followed by five
	/// digits. The alpha 0 colour is a sprite faded out at game over.
	/// </summary>
	[Fact]
	public void game_over_by_sinking_shows_the_end_menu_ranks_the_score_as_a_user_and_saves(){
		using (Player p = new Player (full)) {
			string s = p.sink (1);
			Assert.Contains ("Retry: alpha 1.00", s);
			Assert.Contains ("color (1.00, 1.00, 1.00, 0.00)", s);
			Assert.Matches ("\"name\":\"User\\d{5}\",\"score\":1,", File.ReadAllText (Path.Combine (p.data, "ncmb.txt")));

			p.relaunch ();
			Assert.Contains ("Best:1", p.play ());
		}
	}

	/// <summary>
	/// The climb goes right only when the next stair is there and the one after it is hidden, so it
	/// lands on a hole. It stops at unit frame 3, and the end menu comes only after the unit has
	/// dropped to y -1000.
	/// </summary>
	[Fact]
	public void game_over_by_jumping_onto_a_hole(){
		using (Player p = new Player (full)) {
			string s = p.climb ("unit: sprite Unit/\\d+/3", c => Player.ahead (c, 1) != "hidden" && Player.ahead (c, 2) == "hidden" ? "right" : "left");
			Assert.DoesNotContain ("Retry", s);
			s = p.play ("wait 2");
			Assert.Matches ("unit: sprite Unit/\\d+/3 shown at \\(-80, -1000\\)", s);
			Assert.Contains ("Retry: alpha 1.00", s);
		}
	}

	/// <summary>
	/// After retry, the twelve stairs are back at -400 to 480 in steps of 80. The bg line differs
	/// from the one at game over, and scoring starts again from 1.
	/// </summary>
	[Fact]
	public void retry_starts_a_fresh_round(){
		using (Player p = new Player (full)) {
			string over = p.sink (3);
			string s = p.play ("retry", "wait 1");
			Assert.DoesNotContain ("Retry", s);
			Assert.Equal (new[] { -400, -320, -240, -160, -80, 0, 80, 160, 240, 320, 400, 480 }, Player.stairsX (s));
			Assert.NotEqual (Regex.Match (over, "bg: .*").Value, Regex.Match (s, "bg: .*").Value);
			Assert.Contains ("Score/cnt: \"1\"", p.play ("left"));
		}
	}

	/// <summary>
	/// The climb jumps right over a hole, or to land on the heart two stairs ahead, until the heart
	/// count goes from 50 to 51.
	/// </summary>
	[Fact]
	public void landing_on_a_heart_adds_a_heart(){
		using (Player p = new Player ()) {
			string s = p.climb ("Score/heart: \"51\"", c => Player.ahead (c, 1) == "hidden" || Player.ahead (c, 2) == "heart" ? "right" : "left");
			Assert.Contains ("Score/heart: \"51\"", s);
		}
	}

	/// <summary>
	/// Character 3 needs no hearts. Character 6 costs the 50 hearts, so character 7 stays locked
	/// and the unit keeps character 6's sprite.
	/// </summary>
	[Fact]
	public void characters_are_chosen_and_unlocked_for_fifty_hearts(){
		using (Player p = new Player ()) {
			string s = p.play ("startCahraSelect", "wait 1", "chara 3");
			Assert.Contains ("HowTo/chara/Image: image Unit2/3", p.play ("endCahraSelect", "wait 1"));
			Assert.Contains ("unit: sprite Unit/3/0", s);

			s = p.play ("startCahraSelect", "wait 1", "chara 6");
			Assert.Contains ("Content/6/chara/unit: image Unit2/6", s);
			Assert.Contains ("unit: sprite Unit/6/0", s);

			s = p.play ("chara 7");
			Assert.Contains ("Content/7/chara/Text/lock", s);
			Assert.Contains ("unit: sprite Unit/6/0", s);

			s = p.play ("endCahraSelect", "wait 1");
			Assert.Contains ("Score/heart: \"0\"", s);
			Assert.DoesNotContain ("Select", s);
			Assert.Contains ("HowTo: alpha 1.00", s);
			p.relaunch ();
			Assert.Contains ("HowTo/chara/Image: image Unit2/6", p.play ());
		}
	}

	/// <summary>
	/// The cycle is normal, loud, mute. Relaunching and getting normal shows that mute was saved.
	/// </summary>
	[Fact]
	public void volume_cycles_mute_normal_loud_and_is_saved(){
		using (Player p = new Player ()) {
			Assert.Contains ("HowTo/bgm/Image: image loud", p.play ("changeVol"));
			Assert.Contains ("HowTo/bgm/Image: image mute", p.play ("changeVol"));
			p.relaunch ();
			Assert.Contains ("HowTo/bgm/Image: image normal", p.play ("changeVol"));
		}
	}

	/// <summary>
	/// The track number appears on HowTo/se/Text. After the relaunch, track 5 wraps to 1.
	/// </summary>
	[Fact]
	public void bgm_cycles_tracks_one_to_five_and_is_saved(){
		using (Player p = new Player ()) {
			Assert.Contains ("HowTo/se/Text: \"2\"", p.play ("changeBgm"));
			Assert.Contains ("HowTo/se/Text: \"5\"", p.play ("changeBgm", "changeBgm", "changeBgm"));
			p.relaunch ();
			Assert.Contains ("HowTo/se/Text: \"1\"", p.play ("changeBgm"));
		}
	}

	/// <summary>
	/// After the left touch a round is running, so the volume, track and character list commands
	/// leave everything unchanged.
	/// </summary>
	[Fact]
	public void settings_are_ignored_during_a_round(){
		using (Player p = new Player ()) {
			string s = p.play ("left", "changeVol", "changeBgm", "startCahraSelect", "wait 0.5");
			Assert.Contains ("HowTo/bgm/Image: image normal", s);
			Assert.Contains ("HowTo/se/Text: \"1\"", s);
			Assert.DoesNotContain ("Select", s);
		}
	}

	/// <summary>
	/// Under TypeB, left brings stair 6 to -80 (two stairs) and right then brings stair 7 (one
	/// stair).
	/// </summary>
	[Fact]
	public void key_type_b_swaps_the_labels_and_the_jumps(){
		using (Player p = new Player ()) {
			string s = p.play ("changeType");
			Assert.Contains ("TypeB", s);
			Assert.Contains ("HowTo/left_info: \"2 Jump\"", s);
			Assert.Contains ("HowTo/right_info: \"1 Jump\"", s);
			Assert.Equal (-80, Player.stairsX (p.play ("left")) [6]);
			Assert.Equal (-80, Player.stairsX (p.play ("right")) [7]);

			p.relaunch ();
			Assert.Contains ("TypeB", p.play ());
		}
	}

	/// <summary>
	/// The row marked del 1 is left out, so the count is 3 (Ann, Bea and Cy). Because the pattern
	/// puts no line between Ann's cnt line and Cy's name line, the third row prints no rank text.
	/// </summary>
	[Fact]
	public void ranking_lists_the_scores_not_deleted_highest_first_and_closes_to_the_end_menu(){
		using (Player p = new Player ("{\"name\":\"Ann\",\"score\":20,\"del\":0}", "{\"name\":\"Del\",\"score\":50,\"del\":1}", "{\"name\":\"Bea\",\"score\":30,\"del\":0}")) {
			p.sink (1);
			string s = p.play ("name Cy", "addName", "wait 1", "showRanking");
			Assert.DoesNotContain ("Retry", s);
			Assert.Contains ("Ranking/cnt: \"3 playing\"", s);
			Assert.DoesNotContain ("Del", s);
			Assert.Matches ("rank: \"1\"\n.*name: \"Bea\"\n.*cnt: \"30\"\n.*rank: \"2\"\n.*name: \"Ann\"\n.*cnt: \"20\"\n.*name: \"Cy\"\n.*cnt: \"1\"\n", s);

			s = p.play ("hideRanking");
			Assert.DoesNotContain ("Ranking", s);
			Assert.Contains ("Retry: alpha 1.00", s);
		}
	}

	/// <summary>
	/// With scores 9 and 1, a score of 2 ranks second. The score is saved under the typed name and
	/// lands between them.
	/// </summary>
	[Fact]
	public void a_score_that_ranks_in_is_stored_under_the_name_typed(){
		using (Player p = new Player ("{\"name\":\"Ann\",\"score\":9,\"del\":0}", "{\"name\":\"Bea\",\"score\":1,\"del\":0}")) {
			Assert.Contains ("rankIn/Text: \"2nd Rank in\"", p.sink (2));
			string s = p.play ("name Bob", "addName", "wait 1", "showRanking");
			Assert.Matches ("(?s)name: \"Ann\".*cnt: \"9\".*name: \"Bob\".*cnt: \"2\".*name: \"Bea\".*cnt: \"1\"", s);
			Assert.Contains ("\"name\":\"Bob\",\"score\":2,", File.ReadAllText (Path.Combine (p.data, "ncmb.txt")));
		}

		// A ranking that can't be read asks for no name: the score goes in as a user's.
		using (Player p = new Player ("{")) {
			Assert.DoesNotContain ("rankIn", p.sink (1));
			Assert.Matches ("\"name\":\"User\\d{5}\",\"score\":1,", File.ReadAllText (Path.Combine (p.data, "ncmb.txt")));
		}
	}

	/// <summary>
	/// With c rows of score 9, a score of 1 ranks c+1. For example, 2 rows give "3rd" and 3 rows
	/// give "4th".
	/// </summary>
	[Fact]
	public void rank_in_says_st_nd_rd_th(){
		string[] said = { "1st", "2nd", "3rd", "4th" };
		for (int c = 0; c < said.Length; c++) {
			using (Player p = new Player (Enumerable.Repeat ("{\"name\":\"Ann\",\"score\":9,\"del\":0}", c).ToArray ())) {
				Assert.Contains ("rankIn/Text: \"" + said [c] + " Rank in\"", p.sink (1));
			}
		}
	}

	/// <summary>
	/// The movie adds 10 hearts, taking 50 to 60. Game overs 2 and 3 show no movie button even
	/// across the relaunch, so the count is kept, and the fourth game over shows it again.
	/// </summary>
	[Fact]
	public void the_movie_button_comes_at_the_first_game_over_and_every_third_and_adds_ten_hearts(){
		using (Player p = new Player (full)) {
			Assert.Contains ("Retry/ad: image movie", p.sink (1));
			string s = p.play ("showMovieAd");
			Assert.Contains ("[ad] video", s);
			Assert.DoesNotContain ("Retry/ad", s);
			s = p.play ("wait 1");
			Assert.Contains ("Retry/heart: image heart", s);
			Assert.Contains ("Score/heart: \"60\"", s);

			p.play ("retry", "wait 1");
			Assert.DoesNotContain ("Retry/ad", p.sink (1));
			p.relaunch ();
			Assert.DoesNotContain ("Retry/ad", p.sink (1));
			p.play ("retry", "wait 1");
			Assert.Contains ("Retry/ad: image movie", p.sink (1));
		}
	}

	/// <summary>
	/// In each pass, wait 3 ends the round by sinking, then retry and left start the next one. The
	/// interstitial comes only at the fourth game over.
	/// </summary>
	[Fact]
	public void the_banner_hides_in_a_round_and_every_fourth_game_over_shows_an_interstitial(){
		using (Player p = new Player (full)) {
			Assert.Contains ("[ad] banner shown", p.play ("wait 1"));
			Assert.Contains ("[ad] banner hidden", p.play ("left"));
			for (int c = 1; c <= 4; c++) {
				string s = p.play ("wait 3", "retry", "wait 1", "left");
				Assert.Contains ("[ad] banner shown", s);
				Assert.Equal (c == 4, s.Contains ("[ad] interstitial"));
			}
		}
	}

	/// <summary>
	/// While the title is up, a touch returns to the HowTo screen and does not start a round, so no
	/// score appears.
	/// </summary>
	[Fact]
	public void the_title_waits_for_a_touch_then_returns_to_the_ready_screen(){
		using (Player p = new Player ()) {
			string s = p.play ("startTitle", "wait 1");
			Assert.Contains ("Title: image title", s);
			Assert.DoesNotContain ("HowTo", s);
			s = p.play ("left", "wait 1");
			Assert.DoesNotContain ("Title", s);
			Assert.Contains ("HowTo: alpha 1.00", s);
			Assert.DoesNotContain ("Score/cnt", s);
		}
	}

	/// <summary>
	/// On the ready screen the back key quits. Application.Quit sets isQuitting, which ends
	/// Program.Main's loop before any show, so that play returns an empty string.
	/// </summary>
	[Fact]
	public void the_back_key_closes_the_list_returns_from_the_end_menu_and_the_ranking_and_quits_on_the_ready_screen(){
		using (Player p = new Player (full)) {
			Assert.DoesNotContain ("Select", p.play ("startCahraSelect", "wait 1", "back", "wait 1"));
			p.sink (1);
			Assert.Contains ("HowTo: alpha 1.00", p.play ("back", "wait 1"));
			p.sink (1);
			string s = p.play ("showRanking", "back", "wait 1");
			Assert.DoesNotContain ("Ranking", s);
			Assert.DoesNotContain ("Retry", s);
			Assert.Contains ("HowTo: alpha 1.00", s);
			Assert.Equal ("", p.play ("back"));
		}
	}
}
