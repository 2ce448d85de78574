// The start: does Unity's part for this game and no more. It builds the scene in code, runs the engine's frame loop,
// turns the commands typed on standard input, one a line, into touches, the back key and button clicks, and prints
// the screen as text. See README.md for the commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	// A line an object: its path, then its components; a "-" before the path: it starts inactive; Type=value: a Text's text or the name of a sprite.
	static string[] scene = {
		"Select CanvasGroup", "Select/ScrollView", "Select/ScrollView/Content",
		"HowTo CanvasGroup", "HowTo/se", "HowTo/se/Text Text", "HowTo/bgm", "HowTo/bgm/Image Image", "HowTo/chara", "HowTo/chara/Image Image",
		"HowTo/type", "HowTo/type/Text Text", "HowTo/left_info Text", "HowTo/right_info Text",
		"Score CanvasGroup", "Score/cnt Text", "Score/best Text", "Score/heart Text",
		"Stairs", "Ranking", "Ranking/ScrollView", "Ranking/ScrollView/Content RectTransform", "Ranking/cnt Text",
		"-Retry CanvasGroup", "Retry/heart Image=heart", "Retry/ad Image=movie", "Retry/rank Image=ranking",
		"-rankIn", "rankIn/Text Text", "rankIn/InputField InputField", "rankIn/InputField/Text Text",
		"-Title Image=title", "bg SpriteRenderer=bg", "unit SpriteRenderer", "bgm AudioSource", "se AudioSource",
		// the prefabs, kept out of the scene under an inactive object
		"-prefabs", "prefabs/chara_def Cont", "prefabs/chara_def/chara Image", "prefabs/chara_def/chara/name Text",
		"prefabs/chara_def/chara/Text Text", "prefabs/chara_def/chara/Text/lock Image=lock", "prefabs/chara_def/chara/unit Image",
		"prefabs/chara_def/chara/select", "prefabs/chara_def/chara/select/cnt Text=50", "prefabs/chara_def/chara/select/heart Image=heart",
		"prefabs/chara_def/chara/select/Text Text=Select",
		"prefabs/stair_def SpriteRenderer=stair Stairs", "prefabs/stair_def/stair2 SpriteRenderer=stair2", "prefabs/stair_def/heart SpriteRenderer=heart",
		"prefabs/rank_def Rank", "prefabs/rank_def/Image Image", "prefabs/rank_def/rank Text", "prefabs/rank_def/name Text", "prefabs/rank_def/cnt Text"
	};

	// The buttons of the scene, each calling GameMain's method of its name.
	static string[] buttons = { "retry", "startCahraSelect", "endCahraSelect", "changeVol", "changeBgm", "changeType", "showRanking", "hideRanking", "showMovieAd", "startTitle", "addName" };

	public static void Main() {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

		GameObject root = new GameObject ("Game");
		GameMain main = root.AddComponent<GameMain> ();
		Dictionary<string, Transform> obj = build (root.transform);

		main.unit = obj ["unit"].gameObject;
		main.bgm = obj ["bgm"].GetComponent<AudioSource> ();
		main.se = obj ["se"].GetComponent<AudioSource> ();
		main.stair_def = obj ["prefabs/stair_def"].gameObject;
		main.chara_def = obj ["prefabs/chara_def"].gameObject;
		main.rank_def = obj ["prefabs/rank_def"].gameObject;
		main.bgm_clip = Enumerable.Range (1, 5).Select (c => new AudioClip { name = "bgm" + c }).ToArray ();
		main.se_clip = Enumerable.Range (1, 4).Select (c => new AudioClip { name = "se" + c }).ToArray ();
		main.bgm_sp = new[] { "mute", "normal", "loud" }.Select (sprite).ToArray ();
		main.sp = new[] { "stand", "land", "jump", "fall" }.Select (sprite).ToArray ();

		frames (0.1f);

		string line;
		while (!Application.isQuitting && (line = Console.ReadLine ()) != null) {
			string[] w = line.Trim ().Split (new[] { ' ' }, 2);
			string arg = w.Length > 1 ? w [1] : "";
			float time = 0.1f;

			if (w [0] == "left" || w [0] == "right") {
				Input.Touch (new Vector3 (w [0] == "left" ? 180 : 540, 320));
			} else if (w [0] == "back") {
				Input.Press (KeyCode.Escape);
			} else if (w [0] == "chara" && arg != "") {
				obj ["Select/ScrollView/Content"].FindChild (arg).GetComponent<Cont> ().selectChara ();
			} else if (w [0] == "name") {
				obj ["rankIn/InputField"].GetComponent<InputField> ().text = arg;
				obj ["rankIn/InputField/Text"].GetComponent<Text> ().text = arg;
			} else if (w [0] == "wait" && arg != "") {
				time = float.Parse (arg);
			} else if (w [0] == "show") {
				show (root.transform, "");
				Console.WriteLine ();
				time = 0;
			} else if (buttons.Contains (w [0])) {
				typeof(GameMain).GetMethod (w [0]).Invoke (main, null);
			} else if (w [0] != "") {
				Console.WriteLine ("unknown command: " + line);
				time = 0;
			}

			frames (time);
		}
	}

	static Dictionary<string, Transform> build(Transform root){
		Dictionary<string, Transform> obj = new Dictionary<string, Transform> { { "", root } };

		foreach (string line in scene) {
			string[] w = line.Split (' ');
			string path = w [0].TrimStart ('-');
			int k = path.LastIndexOf ('/');
			GameObject g = new GameObject (path.Substring (k + 1));

			foreach (string c in w.Skip (1)) {
				string[] p = c.Split ('=');
				Component m = g.AddComponent (Type.GetType ("UnityEngine." + p [0]) ?? Type.GetType ("UnityEngine.UI." + p [0]) ?? Type.GetType (p [0]));

				if (p.Length == 1) {
					continue;
				} else if (m is Text) {
					((Text)m).text = p [1];
				} else if (m is Image) {
					((Image)m).sprite = sprite (p [1]);
				} else {
					((SpriteRenderer)m).sprite = sprite (p [1]);
				}
			}

			g.SetActive (w [0] [0] != '-');
			g.transform.parent = obj [k < 0 ? "" : path.Substring (0, k)];
			obj [path] = g.transform;
		}

		return obj;
	}

	static Sprite sprite(string _name){
		return new Sprite { name = _name };
	}

	static void frames(float _time){
		for (int c = 0; c < Math.Round (_time * 60) && !Application.isQuitting; c++) {
			Application.RunFrame ();
		}
	}

	// A line for each active object that shows something: a Text's text, the sprite of an Image, a SpriteRenderer's sprite
	// with whether it is shown, its position and colour, a CanvasGroup's alpha.
	static void show(Transform _t, string _path){
		if (!_t.gameObject.activeSelf) {
			return;
		}

		Text text = _t.GetComponent<Text> ();
		Image image = _t.GetComponent<Image> ();
		SpriteRenderer sr = _t.GetComponent<SpriteRenderer> ();
		CanvasGroup group = _t.GetComponent<CanvasGroup> ();
		string s = "";

		if (text != null && !string.IsNullOrEmpty (text.text)) {
			s += " \"" + text.text + "\"";
		}
		if (image != null && image.sprite != null) {
			s += " image " + image.sprite.name;
		}
		if (sr != null) {
			s += string.Format (" sprite {0} {1} at ({2:F0}, {3:F0}) color ({4:F2}, {5:F2}, {6:F2}, {7:F2})", sr.sprite == null ? "none" : sr.sprite.name, sr.enabled ? "shown" : "hidden", _t.localPosition.x, _t.localPosition.y, sr.color.r, sr.color.g, sr.color.b, sr.color.a);
		}
		if (group != null) {
			s += string.Format (" alpha {0:F2}", group.alpha);
		}
		if (s != "") {
			Console.WriteLine (_path + ":" + s);
		}

		foreach (Transform c in _t) {
			show (c, _path == "" ? c.name : _path + "/" + c.name);
		}
	}
}
