/*
 * Runs a one-touch stair-climbing game, and also handles its menus, audio, saved settings, ads and
 * an online leaderboard. A tap calls move, which hops the player up one or two steps while every
 * stair slides left. Update waits for all of those tweens to finish, recycles passed stairs ahead
 * of the ring, and then either scores the landing or drops the player. downStairs keeps the stairs
 * sinking, and a fall or sinking too low leads to showEndMenu, leaderboard entry and retry. The
 * integer game_mode gates input throughout, and progress is kept in PlayerPrefs through save.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;
using DarkTonic.MasterAudio;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
using NCMB;
using System;

/// <summary>
/// Every method finds child objects such as Title, HowTo, Score, Retry, Ranking, rankIn, Select,
/// Stairs and bg by name under this transform, on each call.
/// </summary>
public class GameMain : MonoBehaviour {
	/// <summary>
	/// Single instance, set in Start and returned by getInst; it is null until Start has run.
	/// </summary>
	public static GameMain main;

	public AudioSource bgm;
	public AudioSource se;

	public AudioClip[] bgm_clip;
	public AudioClip[] se_clip;

	public GameObject unit;

	public GameObject stair_def;

	/// <summary>
	/// Upper bound that setBg applies to the sum of its random red, green and blue values, each
	/// from 0 to 254.
	/// </summary>
	private int color_max = 600;

	/// <summary>
	/// Spacing between neighbouring stairs: a jump of n steps slides the stairs left by offset_x *
	/// n and lifts the player by offset_y * n.
	/// </summary>
	private int offset_x = 80;
	private int offset_y = 40;

	/// <summary>
	/// Highest y a recycled stair may take; when one passes it, the whole ring is restacked below
	/// this height.
	/// </summary>
	private static int max_y = 480;

	/// <summary>
	/// Duration in seconds of every jump tween, for both the player and the stairs.
	/// </summary>
	private static float jump_time = 0.08f;

	/// <summary>
	/// Size of the stair ring; stairs, stairs_kbn and stairs_move_end are all indexed with
	/// wrap-around at this count.
	/// </summary>
	private static int stair_cnt = 12;

	/// <summary>
	/// Ring index of the stair the player stands on; initStairs sets it to 4 and Update advances it
	/// with wrap-around.
	/// </summary>
	private int now_stair = -1;

	/// <summary>
	/// The code also uses 8 after a fall, 9 once retry is allowed, 10 while the retry screen fades
	/// out, 111 during leaderboard name entry, 199 while the character list fades in and 200 once
	/// that list is shown.
	/// </summary>
	private int game_mode = 0;//0:none 1:playing 100:title

	private GameObject[] stairs = new GameObject[stair_cnt];

	/// <summary>
	/// Only 0, 1 and 2 are ever written; 2 marks a stair carrying a heart, which is collected on
	/// landing.
	/// </summary>
	private int[] stairs_kbn = new int[stair_cnt];//0:なし 1:あり そのほか:ハート

	/// <summary>
	/// True from move until Update sees every jump tween finished; taps are ignored while it is
	/// set.
	/// </summary>
	private bool jump_flg = false;

	/// <summary>
	/// Completion flags set by the tween callbacks in move; Update resolves a landing only when
	/// this flag and every stairs_move_end entry are true.
	/// </summary>
	private bool unit_move_end = false;

	private bool[] stairs_move_end = new bool[stair_cnt];

	/// <summary>
	/// Steps in the current jump (1 or 2); Update uses it to advance now_stair.
	/// </summary>
	private int move_kbn = 0;//ジャンプした数

	/// <summary>
	/// Player sprites for the chosen character, loaded by setCharaIcon: 0 and 1 are landing poses,
	/// 2 is the jump pose and 3 is the fall pose.
	/// </summary>
	public Sprite[] sp = new Sprite[4];

	public Sprite[] unit_sp;

	public GameObject chara_def;

	public Sprite[] bgm_sp;

	/// <summary>
	/// One cell per character, from 0 to chara_cnt inclusive; chara_cnt is static, so it already
	/// holds 22 when this instance field is initialised, which gives 23 cells.
	/// </summary>
	private GameObject[] chara_obj = new GameObject[chara_cnt + 1];

	private int[] chara_kbn = new int[chara_cnt + 1];//0:なし 1:あり

	private static int chara_cnt = 22;

	/// <summary>
	/// Landings this round; downStairs uses it to speed up the sinking.
	/// </summary>
	private int jump_cnt = 0;

	private int cnt = 0;

	private int vol_kbn = 0;//0:ミュート 1:標準 2:デカ

	private int select_chara = 0;

	private int heart_cnt = 0;

	private int bgm_kbn = 0;

	/// <summary>
	/// Fixed character index for the player; 0 makes setCharaIcon pick a random unlocked character
	/// each round.
	/// </summary>
	public int sp_cnt = 0;

	/// <summary>
	/// Rounds finished; showEndMenu uses it to pace the reward-ad button and the interstitials.
	/// </summary>
	private int game_cnt = 0;

	private int key_type = 0;//0:A 1:B

	private int best_score = 0;

	/// <summary>
	/// Leaderboard entry count plus one, from getPlayCnt; rank_total_prev holds the value from
	/// before the latest query, and showRanking compares the two.
	/// </summary>
	private int rank_total = 0;

	private int rank_total_prev = 0;

	/// <summary>
	/// Top scores and names in descending order, as fetched by getRanking; unfilled slots keep 0
	/// and an empty name.
	/// </summary>
	private int[] rank_cnt = new int[200];

	private string[] rank_name = new string[200];

	public GameObject rank_def;

	private GameObject[] rank_obj = new GameObject[200];

	/// <summary>
	/// Leaderboard slot that the last score placed into, or -1 when it did not place.
	/// </summary>
	private int rank_in = -1;

	/// <summary>
	/// Set only after a successful leaderboard fetch; it decides whether the end menu offers the
	/// ranking button and name entry.
	/// </summary>
	private bool rank_syutoku = false;

	private BannerView banner;
	private InterstitialAd inter;

	// Use this for initialization
	void Start () {
		main = this;

		Application.targetFrameRate = 60;

		// A missing or different KEY_INIT counts as a first run: characters 0 to 5 are unlocked,
		// 50 hearts are granted, and the defaults are saved so later launches take the else
		// branch.
		if (PlayerPrefs.GetInt ("KEY_INIT", -1) != 1) {
			for (int c = 0; c < chara_kbn.Length; c++) {
				chara_kbn [c] = 0;
			}

			chara_kbn [0] = 1;
			chara_kbn [1] = 1;
			chara_kbn [2] = 1;
			chara_kbn [3] = 1;
			chara_kbn [4] = 1;
			chara_kbn [5] = 1;

			heart_cnt = 50;
			sp_cnt = 0;
			vol_kbn = 1;
			select_chara = 0;
			bgm_kbn = 0;
			game_cnt = 0;
			key_type = 0;
			best_score = 0;
			save ();
		} else {
			// PlayerPrefs.GetInt returns 0 for any key that is missing.
			for (int c = 0; c < chara_kbn.Length; c++) {
				chara_kbn [c] = PlayerPrefs.GetInt ("KEY_CHARA_" + c);
			}

			heart_cnt = PlayerPrefs.GetInt ("KEY_HEART_CNT");
			sp_cnt = PlayerPrefs.GetInt ("KEY_SP_CNT");
			vol_kbn = PlayerPrefs.GetInt ("KEY_VOL_KBN");
			select_chara = PlayerPrefs.GetInt ("KEY_SELECT_CHARA");
			bgm_kbn = PlayerPrefs.GetInt ("KEY_BGM_KBN");
			game_cnt = PlayerPrefs.GetInt ("KEY_GAME_CNT");
			key_type = PlayerPrefs.GetInt ("KEY_TYPE");
			best_score = PlayerPrefs.GetInt ("KEY_BEST_SCORE");
		}

		// Applies the loaded volume to both audio sources before anything plays.
		setVol ();

		// Builds the character list once; Cont.setParam receives each cell's index.
		for (int c = 0; c < chara_cnt + 1; c++) {
			chara_obj [c] = (GameObject)Instantiate (chara_def, transform.FindChild ("Select").FindChild ("ScrollView").FindChild("Content"));
			chara_obj [c].GetComponent<Cont> ().setParam (c);
		}

		// The track label is 1-based, while bgm_kbn is 0-based.
		transform.FindChild ("HowTo").FindChild ("se").FindChild ("Text").GetComponent<Text> ().text = (bgm_kbn + 1).ToString ();

		setHeart (0);
		setKeyType ();

		transform.FindChild ("Select").gameObject.SetActive (false);

		// Builds the first stair layout, starts the music, and queries the leaderboard and the
		// entry count.
		initStairs ();

		transform.FindChild ("Ranking").gameObject.SetActive (false);

		rank_syutoku = false;

		rank_total = 0;
		rank_total_prev = 0;

		// Ads are created by a coroutine after a one-second delay, so banner and inter are null
		// until then.
		StartCoroutine (startAdmob());
	}

	/// <summary>
	/// Writes KEY_INIT and every persisted value, then flushes them with PlayerPrefs.Save; other
	/// methods call it after changing settings, hearts or the play count.
	/// </summary>
	public void save(){
		PlayerPrefs.SetInt ("KEY_INIT", 1);

		for (int c = 0; c < chara_kbn.Length; c++) {
			PlayerPrefs.SetInt ("KEY_CHARA_" + c, chara_kbn [c]);
		}

		PlayerPrefs.SetInt ("KEY_HEART_CNT", heart_cnt);
		PlayerPrefs.SetInt ("KEY_SP_CNT", sp_cnt);
		PlayerPrefs.SetInt ("KEY_VOL_KBN", vol_kbn);
		PlayerPrefs.SetInt ("KEY_SELECT_CHARA", select_chara);
		PlayerPrefs.SetInt ("KEY_BGM_KBN", bgm_kbn);
		PlayerPrefs.SetInt ("KEY_GAME_CNT", game_cnt);
		PlayerPrefs.SetInt ("KEY_TYPE", key_type);
		PlayerPrefs.SetInt ("KEY_BEST_SCORE", best_score);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Chooses ad unit ids by platform, with every non-Android platform taking the second pair. It
	/// then creates a bottom smart banner and an interstitial, and requests an ad for each.
	/// </summary>
	IEnumerator startAdmob(){
		yield return new WaitForSeconds (1f);

		string banner_id = string.Empty;
		string int_id = string.Empty;

		if (Application.platform == RuntimePlatform.Android) {
			banner_id = "YOUR_ANDROID_BANNER_AD_UNIT_ID";
			int_id = "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";
		} else {
			banner_id = "YOUR_IOS_BANNER_AD_UNIT_ID";
			int_id = "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID";
		}
		//バナー広告の生成
		banner = new BannerView(banner_id,AdSize.SmartBanner, AdPosition.Bottom);
		// インタースティシャル広告の生成
		inter = new InterstitialAd(int_id);

		//バナー読み込み
		AdRequest request = new AdRequest.Builder().Build ();
		banner.LoadAd (request);

		AdRequest request2 = new AdRequest.Builder().Build ();
		inter.LoadAd(request2);
	}

	public static GameMain getInst(){
		return main;
	}

	/// <summary>
	/// Does nothing when muted. Otherwise it fades the music from 0 up to 0.5 (standard) or 1
	/// (loud) over one second while restarting the selected track.
	/// </summary>
	public void startBgm(){
		if (vol_kbn != 0) {
			float vol = 0.5f;

			if (vol_kbn == 1) {
				vol = 0.5f;
			} else {
				vol = 1f;
			}

			bgm.volume = 0f;

			DOTween.To (() => bgm.volume, (x) => bgm.volume = x, vol, 1f);

			playBgm();
		}
	}

	/// <summary>
	/// Acts only when not muted: it sets the current level, starts a half-second tween toward 0,
	/// and stops the source.
	/// </summary>
	public void endBgm(){
		if (vol_kbn != 0) {
			float vol = 0.5f;

			if (vol_kbn == 1) {
				vol = 0.5f;
			} else {
				vol = 1f;
			}

			bgm.volume = vol;

			DOTween.To (() => bgm.volume, (x) => bgm.volume = x, 0f, 0.5f);

			bgm.Stop ();
		}
	}

	/// <summary>
	/// Handles the Android back key, taps and, during play, the result of each jump. It copies
	/// stair positions every frame so the player rides the sinking stairs.
	/// </summary>
	void Update () {
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKeyDown (KeyCode.Escape)) {
				// The back key is ignored during play, falls, name entry, the character-list
				// fade-in and the retry fade, and it quits from the idle screen. In any other mode
				// it closes the character list or rebuilds the stairs, plays a click, and skips
				// the rest of the frame.
				if (game_mode == 111 || game_mode == 0 || game_mode == 1 || game_mode == 199 || game_mode == 8 || game_mode == 10) {
					if (game_mode == 0) {
						Application.Quit ();
					}	
				} else {
					if (game_mode == 200) {
						endCahraSelect ();
					} else {
						initStairs ();
						game_mode = 0;
					}

					se.PlayOneShot (se_clip [0]);

					return;
				}
			}
		}

		// Taps are read in world coordinates: y above 420 is left to the on-screen buttons, and x
		// below 0 counts as the left side.
		if (Input.GetMouseButtonDown (0)) {
			Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

			if (game_mode == 0 || game_mode == 1) {
				// The first tap on the idle screen both starts the round and makes the first jump.
				if(jump_flg == false && mousePos.y <= 420){
					if (game_mode == 0) {
						game_mode = 1;

						startGame ();
					}

					// Type A maps left to one step and right to two; type B swaps them, matching
					// the labels in setKeyType.
					if (mousePos.x < 0) {
						if (key_type == 0) {
							move (1);
						} else {
							move (2);
						}
					} else {
						if (key_type == 0) {
							move (2);
						} else {
							move (1);
						}
					}
				}
			}

			// Any tap on the title screen leaves it and shows the game screen with fresh stairs.
			if (game_mode == 100) {
				game_mode = 0;

				transform.FindChild ("Title").gameObject.SetActive (false);
				transform.FindChild ("HowTo").gameObject.SetActive (true);
				transform.FindChild ("Score").gameObject.SetActive (true);

				initStairs ();
			}
		}

		if (game_mode == 0) {
			unit.transform.localPosition = stairs [now_stair].transform.localPosition;
		} else if (game_mode == 1) {
			if(jump_flg == false){
				unit.transform.localPosition = stairs [now_stair].transform.localPosition;
			}else if(unit_move_end == true){
				bool is_move_flg = true;

				for(int c = 0;c < stair_cnt;c++){
					if(stairs_move_end[c] == false){
						is_move_flg = false;
						break;
					}
				}

				if(is_move_flg){
					jump_flg = false;

					int x = 0;

					// Advances one ring slot per step jumped, and recycles the stair five slots
					// behind each new position.
					for(int g = 0;g < move_kbn;g++){
						now_stair++;
						if (now_stair >= stair_cnt) {
							now_stair = 0;
						}

						// Example: landing on index 5 recycles stair 0, and y is 11, the stair
						// just before it in the ring and currently the farthest ahead, so stair 0
						// is placed one step beyond stair 11.
						x = now_stair - 5;

						if (x < 0) {
							x = stair_cnt + x;
						}

						int y = (x + stair_cnt - 1) % stair_cnt;

						stairs [x].transform.localPosition = new Vector2 (stairs [y].transform.localPosition.x + offset_x, stairs [y].transform.localPosition.y + offset_y);

						// If the recycled stair would sit above max_y, the loop walks backwards
						// through the whole ring from it, wrapping from below 0 to the last index.
						// It restacks each stair 40 units below the previous one, starting at
						// max_y.
						if (stairs [x].transform.localPosition.y > max_y) {
							int a = 0;

							int c = x;

							while (a < stair_cnt) {
								if (c < 0) {
									c = stair_cnt - 1;
								}

								stairs [c].transform.localPosition = new Vector2 (stairs[c].transform.localPosition.x, max_y - (offset_y * a));

								a++;

								if (a > best_score) {
									best_score = a;
								}

								c--;
							}
						}

						// A recycled stair starts as a visible plain step.
						stairs_kbn [x] = 1;
						stairs [x].GetComponent<SpriteRenderer> ().enabled = true;
						stairs [x].transform.FindChild ("stair2").GetComponent<SpriteRenderer> ().enabled = true;

						// About 30% of new stairs become gaps, but only when the stair before them
						// is a plain step (value 1), so two gaps never follow each other.
						if (UnityEngine.Random.Range (0, 1000) <= 300) {
							int prev = x - 1;

							if (prev < 0) {
								prev = stair_cnt - 1;
							}

							if (stairs_kbn [prev] == 1) {
								stairs_kbn [x] = 0;
								stairs [x].GetComponent<SpriteRenderer> ().enabled = false;
								stairs [x].transform.FindChild ("stair2").GetComponent<SpriteRenderer> ().enabled = false;
							}
						}

						// Clears any heart left from the stair's previous use; about 5% of non-gap
						// new stairs then receive one.
						stairs [x].GetComponent<Stairs> ().setHeart (0);

						if (stairs_kbn [x] != 0) {
							if (UnityEngine.Random.Range(0, 1000) <= 50) {
								stairs_kbn [x] = 2;

								stairs [x].GetComponent<Stairs> ().setHeart (1);
							}
						}
					}

					// Any non-zero value on the landing stair counts as a landing; 0 makes the
					// player fall.
					if (stairs_kbn [now_stair] != 0) {
						if (stairs_kbn [now_stair] == 2) {
							stairs [now_stair].GetComponent<Stairs> ().getHeart ();
						}

						// jump_cnt and cnt count landings, not steps, so a two-step jump adds only
						// 1.
						jump_cnt++;
						cnt++;

						if (cnt < 0) {
							cnt = 0;
						}

						transform.FindChild ("Score").FindChild ("cnt").GetComponent<Text> ().text = cnt.ToString ();

						if (cnt > best_score) {
							best_score = cnt;

							transform.FindChild ("Score").FindChild ("best").GetComponent<Text> ().text = "Best:" + best_score.ToString ();
						}

						// Picks one of the two landing poses at random.
						if (UnityEngine.Random.Range (0, 100) < 50) {
							unit.GetComponent<SpriteRenderer> ().sprite = sp [0];
						} else {
							unit.GetComponent<SpriteRenderer> ().sprite = sp [1];
						}

						// Restarts the sinking tweens so that the new jump_cnt speeds them up.
						downStairs ();
					} else {
						se.PlayOneShot (se_clip [2]);

						unit.GetComponent<SpriteRenderer> ().sprite = sp [3];

						// On a fall, the player drops 1000 units over half a second, and the end
						// menu opens when that tween completes. The stair tweens are killed, and
						// mode 8 blocks further taps.
						unit.transform.DOLocalMoveY (-1000, 0.5f).SetEase (Ease.Linear).OnComplete(() =>{
							showEndMenu();
						});

						for(int c = 0;c < stairs.Length;c++){
							stairs [c].transform.DOKill ();
						}

						game_mode = 8;
					}
				}
			}

			// Snaps the player to its sinking stair, and ends the round once that position drops
			// below -550.
			if (jump_flg == false) {
				unit.transform.localPosition = stairs [now_stair].transform.localPosition;

				endCheck ();
			}
		}
	}

	/// <summary>
	/// Starts a jump of _kbn steps. The player hops up offset_y * _kbn with an arc height of 0.8
	/// steps, while every stair slides left offset_x * _kbn, which brings the target stair under
	/// the player. All these tweens are relative, linear and last jump_time seconds, and each
	/// completion callback sets its own flag for Update.
	/// </summary>
	public void move(int _kbn){
		jump_flg = true;

		move_kbn = _kbn;

		unit_move_end = false;

		for(int c = 0;c < stair_cnt;c++){
			stairs_move_end [c] = false;
		}

		unit.GetComponent<SpriteRenderer> ().sprite = sp [2];

		MasterAudio.PlaySound ("jump");

		unit.transform.DOLocalJump (new Vector2 (0, offset_y * _kbn), offset_y * 0.8f, 1, jump_time).SetRelative ().SetEase (Ease.Linear).OnComplete (()=>{
			unit_move_end = true;
		});

		for(int c = 0;c < stairs.Length;c++){
			// Copies the loop index so that each callback marks its own stair.
			int no = c;

			stairs [c].transform.DOLocalMoveX (-offset_x * _kbn, jump_time).SetRelative ().SetEase (Ease.Linear).OnComplete (()=>{
				stairs_move_end[no] = true;
			});
		}
	}

	/// <summary>
	/// Resets a round: restarts the music, refreshes leaderboard data, picks a background colour
	/// and player sprites, and replaces the twelve stairs with a fresh diagonal. The diagonal
	/// starts at (-400,-350) and steps by (80,40), so with now_stair at 4 the player starts at
	/// (-80,-190).
	/// </summary>
	public void initStairs(){
		startBgm ();
		getRanking ();
		getPlayCnt ();

		setBg ();

		transform.FindChild ("Select").gameObject.SetActive (false);
		transform.FindChild ("Ranking").gameObject.SetActive (false);
		transform.FindChild("Score").FindChild ("cnt").gameObject.SetActive (false);
		transform.FindChild("Stairs").gameObject.SetActive (true);

		setCharaIcon ();

		cnt = 0;

		transform.FindChild ("Score").FindChild ("cnt").GetComponent<Text> ().text = cnt.ToString ();

		transform.FindChild ("Score").FindChild ("best").GetComponent<Text> ().text = "Best:" + best_score.ToString ();

		jump_flg = false;

		now_stair = 4;

		for(int c = 0;c < stair_cnt;c++){
			// Old stairs are destroyed and replaced rather than reused.
			if (stairs [c] != null) {
				Destroy (stairs [c]);
				stairs[c] = null;
			}

			stairs [c] = (GameObject)Instantiate (stair_def, transform.FindChild ("Stairs"));

			stairs [c].transform.localPosition = new Vector2 (-400 + (offset_x * c), -350 + (offset_y * c));

			stairs [c].GetComponent<Stairs> ().showStart ();
		}

		for(int c = 0;c < stairs_kbn.Length;c++){
			stairs [c].GetComponent<Stairs> ().setHeart (0);

			// The first seven stairs, which include the start stair, never carry a heart; later
			// ones get one with a chance of 11 in 1000.
			if(c >= 7 && UnityEngine.Random.Range(0, 1000) <= 10){
				stairs_kbn [c] = 2;
				stairs [c].GetComponent<Stairs> ().setHeart (1);
			}else{
				stairs_kbn [c] = 1;
			}
		}

		unit.transform.localPosition = stairs [now_stair].transform.localPosition;

		// When returning from the end menu, Retry fades out, and only the completion of that fade
		// returns the game to idle.
		if (transform.FindChild ("Retry").gameObject.activeSelf) {
			DOTween.To (() => transform.FindChild ("Retry").GetComponent<CanvasGroup>().alpha, (alpha) => transform.FindChild ("Retry").GetComponent<CanvasGroup>().alpha = alpha, 0, 0.5f).SetEase (Ease.OutCirc).OnComplete (() =>{
				transform.FindChild ("Retry").gameObject.SetActive (false);

				game_mode = 0;
			});
		}

		setHowTo (1);
	}

	/// <summary>
	/// Draws random colour components until their sum is at most color_max (600), which keeps the
	/// background away from white. After more than 100 draws it falls back to (0,200,200).
	/// </summary>
	public void setBg(){
		float col = 0;

		float col1 = 0;
		float col2 = 0;

		bool col_flg = false;

		int col_cnt = 0;

		while (col_flg == false) {
			col = UnityEngine.Random.Range (0, 255);
			col1 = UnityEngine.Random.Range (0, 255);
			col2 = UnityEngine.Random.Range (0, 255);

			if (col + col2 + col1 <= color_max) {
				col_flg = true;
			}

			col_cnt++;

			if (col_cnt > 100) {
				col = 0;
				col1 = 200;
				col2 = 200;
				col_flg = true;
			}
		}

		transform.FindChild ("bg").GetComponent<SpriteRenderer> ().color = new Color (col / 255, col1 / 255, col2 / 255);
	}

	/// <summary>
	/// Begins a round from the idle screen: it hides the banner, shows and zeroes the score, sets
	/// the stairs sinking, and fades the instructions out. Any exception from banner.Hide,
	/// including before startAdmob has created the banner, is caught and ignored.
	/// </summary>
	public void startGame(){
		try {
			banner.Hide();
		} catch (Exception) {
		}

		transform.FindChild ("Score").FindChild ("cnt").gameObject.SetActive (true);

		cnt = 0;
		jump_cnt = 0;

		transform.FindChild ("Score").FindChild ("cnt").GetComponent<Text> ().text = cnt.ToString ();

		unit.transform.localPosition = stairs [now_stair].transform.localPosition;

		downStairs ();

		setHowTo (0);
	}

	/// <summary>
	/// Moves each stair 1200 units down at constant speed over 5 - 0.01 * jump_cnt seconds, with a
	/// floor of 2 seconds. Example: after 100 landings the tween takes 4 s (300 units/s), and from
	/// 300 landings on it takes 2 s (600 units/s). Killing the old tweens first leaves one sinking
	/// tween per stair.
	/// </summary>
	public void downStairs(){
		for(int c = 0;c < stairs.Length;c++){
			stairs [c].transform.DOKill ();

			float time = 5f;

			time -= jump_cnt * 0.01f;

			if (time < 2) {
				time = 2;
			}

			stairs [c].transform.DOLocalMoveY (-1200, time).SetRelative ().SetEase (Ease.Linear);
		}
	}

	/// <summary>
	/// -550 is the lowest y the player may reach while riding a stair.
	/// </summary>
	public void endCheck(){
		if (unit.transform.localPosition.y < -550) {
			showEndMenu ();
		}
	}

	/// <summary>
	/// Ends a round: stops the music, shows the banner, hides the stairs, and decides which ad
	/// offers to show. It then either asks for a name after a leaderboard placement, or posts the
	/// score under a generated name and fades in the retry screen.
	/// </summary>
	public void showEndMenu(){
		endBgm ();

		try {
			banner.Show();
		} catch (Exception) {
		}

		se.PlayOneShot (se_clip [3]);

		for (int c = 0; c < stairs.Length; c++) {
			stairs [c].GetComponent<Stairs> ().hideStart ();
		}

		transform.FindChild ("Retry").FindChild ("heart").gameObject.SetActive (false);
		transform.FindChild ("Retry").FindChild ("ad").gameObject.SetActive (false);

		bool ad_flg = false;
		// The reward-ad button is checked before game_cnt is incremented, and the interstitial
		// after. For example, with game_cnt at 3 the button appears, the count becomes 4, and an
		// interstitial is shown.
		if (game_cnt % 3 == 0 && Advertisement.IsReady ()) {
			transform.FindChild ("Retry").FindChild ("ad").gameObject.SetActive (true);

			ad_flg = true;
		}

		game_cnt++;

		if (game_cnt % 4 == 0) {
			showInter ();
		}

		// The ranking button moves left to make room when the ad button is shown.
		if (ad_flg) {
			transform.FindChild ("Retry").FindChild ("rank").localPosition = new Vector2 (-180, -110);
		} else {
			transform.FindChild ("Retry").FindChild ("rank").localPosition = new Vector2 (0, -110);
		}

		if (rank_syutoku) {
			transform.FindChild ("Retry").FindChild ("rank").gameObject.SetActive (true);
		} else {
			transform.FindChild ("Retry").FindChild ("rank").gameObject.SetActive (false);
		}

		bool is_new_flg = false;

		if (rank_syutoku) {
			rank_in = -1;

			// Finds the first slot whose score is below this round's. Since rank_cnt is descending
			// and empty slots hold 0, any positive score places while fewer than 200 entries
			// exist, and a score of 0 does not place against empty slots.
			for(int c = 0;c < rank_cnt.Length;c++){
				if (rank_cnt [c] < cnt) {
					rank_in = c;
					break;
				}
			}

			if (rank_in >= 0) {
				game_mode = 111;

				transform.FindChild ("rankIn").gameObject.SetActive (true);

				// Picks the English ordinal suffix: 1st, 2nd, 3rd, and th for everything else.
				if (rank_in+1 == 1) {
					transform.FindChild ("rankIn").FindChild ("Text").GetComponent<Text> ().text = (rank_in + 1) + "st Rank in";
				} else if (rank_in+1 == 2) {
					transform.FindChild ("rankIn").FindChild ("Text").GetComponent<Text> ().text = (rank_in + 1) + "nd Rank in";
				} else if (rank_in+1 == 3) {
					transform.FindChild ("rankIn").FindChild ("Text").GetComponent<Text> ().text = (rank_in + 1) + "rd Rank in";
				} else {
					transform.FindChild ("rankIn").FindChild ("Text").GetComponent<Text> ().text = (rank_in + 1) + "th Rank in";
				}

				transform.FindChild ("rankIn").FindChild ("InputField").GetComponent<InputField> ().text = string.Empty;
				transform.FindChild ("rankIn").FindChild ("InputField").FindChild ("Text").GetComponent<Text> ().text = string.Empty;

				is_new_flg = true;
			} else {
				// Scores that do not place are still posted under a generated name, and so is
				// every score when the leaderboard fetch has not succeeded.
				addRanking (0, cnt, "");
			}
		} else {
			addRanking (0, cnt, "");
		}

		// Without name entry the retry screen fades in immediately; with name entry, addName does
		// this instead.
		if (!is_new_flg) {
			game_mode = 8;

			transform.FindChild ("Retry").GetComponent<CanvasGroup> ().alpha = 0;
			transform.FindChild ("Retry").gameObject.SetActive (true);

			DOTween.To (() => transform.FindChild ("Retry").GetComponent<CanvasGroup>().alpha, (alpha) => transform.FindChild ("Retry").GetComponent<CanvasGroup>().alpha = alpha, 1, 1).SetEase (Ease.OutCirc).OnComplete (() =>{

			});

			// Retry is accepted only after nextGameOk switches to mode 9 following a 0.25 s delay.
			StartCoroutine (nextGameOk ());
		}

		save ();
	}

	/// <summary>
	/// Shows the interstitial if it has loaded, then schedules a replacement either way.
	/// </summary>
	public void showInter(){
		if (inter != null) {
			if (inter.IsLoaded ()) {
				inter.Show ();
			}
		}

		StartCoroutine (loadInter ());
	}

	/// <summary>
	/// After two seconds, destroys the current interstitial and creates and loads a new one with
	/// the platform's unit id.
	/// </summary>
	IEnumerator loadInter(){
		yield return new WaitForSeconds (2);

		if (inter != null) {
			inter.Destroy ();
		}

		string int_id = string.Empty;

		if (Application.platform == RuntimePlatform.Android) {
			int_id = "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";
		} else {
			int_id = "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID";
		}

		// インタースティシャル広告の生成
		inter = new InterstitialAd(int_id);

		AdRequest request2 = new AdRequest.Builder().Build ();
		inter.LoadAd(request2);
	}

	IEnumerator nextGameOk(){
		yield return new WaitForSeconds (0.25f);

		game_mode = 9;
	}

	/// <summary>
	/// Accepted only in mode 9; mode 10 then blocks input until the Retry fade started by
	/// initStairs sets mode 0.
	/// </summary>
	public void retry(){
		if (game_mode == 9) {
			initStairs ();

			game_mode = 10;
		}
	}

	/// <summary>
	/// A value of 1 fades the instructions in from 0 to 1, and any other value fades them out; both
	/// fades take half a second and leave the object active.
	/// </summary>
	public void setHowTo(int _kbn){
		if (_kbn == 1) {
			transform.FindChild ("HowTo").GetComponent<CanvasGroup> ().alpha = 0;

			DOTween.To (() => transform.FindChild ("HowTo").GetComponent<CanvasGroup>().alpha, (alpha) => transform.FindChild ("HowTo").GetComponent<CanvasGroup>().alpha = alpha, 1, 0.5f).SetEase (Ease.OutCirc);
		} else {
			transform.FindChild ("HowTo").GetComponent<CanvasGroup> ().alpha = 1;

			DOTween.To (() => transform.FindChild ("HowTo").GetComponent<CanvasGroup>().alpha, (alpha) => transform.FindChild ("HowTo").GetComponent<CanvasGroup>().alpha = alpha, 0, 0.5f).SetEase (Ease.OutCirc);
		}
	}

	/// <summary>
	/// Switches to the title screen; the next tap handled in Update leaves it.
	/// </summary>
	public void startTitle(){
		transform.FindChild ("Stairs").gameObject.SetActive (false);
		transform.FindChild ("Title").gameObject.SetActive (true);
		transform.FindChild ("Retry").gameObject.SetActive (false);
		transform.FindChild ("Score").gameObject.SetActive (false);
		transform.FindChild ("HowTo").gameObject.SetActive (false);

		game_mode = 100;
	}

	/// <summary>
	/// While the title screen is active, repeats a one-step move every 0.2 seconds.
	/// </summary>
	IEnumerator startJump(){
		while (game_mode == 100) {
			yield return new WaitForSeconds (0.2f);

			move (1);
		}

	}

	/// <summary>
	/// Closes the character list and restores the game screen; input returns only when the
	/// instructions finish fading in and set mode 0.
	/// </summary>
	public void endCahraSelect(){
		DOTween.To (() => transform.FindChild ("Select").GetComponent<CanvasGroup>().alpha, (alpha) => transform.FindChild ("Select").GetComponent<CanvasGroup>().alpha = alpha, 0, 0.5f).SetEase (Ease.OutCirc).OnComplete (() =>{
			transform.FindChild ("Select").gameObject.SetActive (false);
		});

		transform.FindChild ("Stairs").gameObject.SetActive (true);
		transform.FindChild ("HowTo").GetComponent<CanvasGroup> ().alpha = 0;
		transform.FindChild ("HowTo").gameObject.SetActive (true);

		DOTween.To (() => transform.FindChild ("HowTo").GetComponent<CanvasGroup>().alpha, (alpha) => transform.FindChild ("HowTo").GetComponent<CanvasGroup>().alpha = alpha, 1, 0.5f).SetEase (Ease.OutCirc).OnComplete (() =>{
			game_mode = 0;
		});

		transform.FindChild ("Score").GetComponent<CanvasGroup> ().alpha = 0;
		transform.FindChild ("Score").gameObject.SetActive (true);

		DOTween.To (() => transform.FindChild ("Score").GetComponent<CanvasGroup>().alpha, (alpha) => transform.FindChild ("Score").GetComponent<CanvasGroup>().alpha = alpha, 1, 0.5f).SetEase (Ease.OutCirc).OnComplete (() =>{

		});
	}

	/// <summary>
	/// Opens the character list only from idle. Mode 199 blocks input during the fade, and mode 200
	/// then lets the back key close the list.
	/// </summary>
	public void startCahraSelect(){
		if (game_mode != 0) {
			return;
		}

		game_mode = 199;

		transform.FindChild ("Select").GetComponent<CanvasGroup> ().alpha = 0;
		transform.FindChild ("Select").gameObject.SetActive (true);

		DOTween.To (() => transform.FindChild ("Select").GetComponent<CanvasGroup>().alpha, (alpha) => transform.FindChild ("Select").GetComponent<CanvasGroup>().alpha = alpha, 1, 0.5f).SetEase (Ease.OutCirc).OnComplete (() =>{
			game_mode = 200;
		});

		transform.FindChild ("Stairs").gameObject.SetActive (false);
		transform.FindChild ("HowTo").GetComponent<CanvasGroup> ().alpha = 1;
		transform.FindChild ("HowTo").gameObject.SetActive (true);

		DOTween.To (() => transform.FindChild ("HowTo").GetComponent<CanvasGroup>().alpha, (alpha) => transform.FindChild ("HowTo").GetComponent<CanvasGroup>().alpha = alpha, 0, 0.5f).SetEase (Ease.OutCirc).OnComplete (() =>{
			transform.FindChild ("HowTo").gameObject.SetActive (false);
		});

		transform.FindChild ("Score").GetComponent<CanvasGroup> ().alpha = 1;
		transform.FindChild ("Score").gameObject.SetActive (true);

		DOTween.To (() => transform.FindChild ("Score").GetComponent<CanvasGroup>().alpha, (alpha) => transform.FindChild ("Score").GetComponent<CanvasGroup>().alpha = alpha, 0, 0.5f).SetEase (Ease.OutCirc).OnComplete (() =>{
			transform.FindChild ("Score").gameObject.SetActive (false);
		});
	}

	/// <summary>
	/// Maps vol_kbn 0, 1 and 2 to volume 0, 0.5 and 1 for music and effects alike, with any higher
	/// value treated as loud. The icon shown is bgm_sp[vol_kbn].
	/// </summary>
	public void setVol(){
		if (vol_kbn == 0) {
			bgm.volume = 0;
			se.volume = 0;
		} else if (vol_kbn == 1) {
			bgm.volume = 0.5f;
			se.volume = 0.5f;
		} else {
			bgm.volume = 1f;
			se.volume = 1f;
		}

		transform.FindChild ("HowTo").FindChild ("bgm").FindChild ("Image").GetComponent<Image> ().sprite = bgm_sp[vol_kbn];
	}

	/// <summary>
	/// Cycles mute, standard, loud and back to mute, only while idle, and saves the choice.
	/// </summary>
	public void changeVol(){
		if (game_mode != 0) {
			return;
		}

		if (vol_kbn == 0) {
			vol_kbn = 1;

			transform.FindChild ("HowTo").FindChild ("bgm").FindChild ("Image").GetComponent<Image> ().sprite = bgm_sp[vol_kbn];
		} else if (vol_kbn == 1) {
			vol_kbn = 2;

			transform.FindChild ("HowTo").FindChild ("bgm").FindChild ("Image").GetComponent<Image> ().sprite = bgm_sp[vol_kbn];
		} else if (vol_kbn == 2) {
			vol_kbn = 0;

			transform.FindChild ("HowTo").FindChild ("bgm").FindChild ("Image").GetComponent<Image> ().sprite = bgm_sp[vol_kbn];
		} else {
			vol_kbn = 0;

			transform.FindChild ("HowTo").FindChild ("bgm").FindChild ("Image").GetComponent<Image> ().sprite = bgm_sp[vol_kbn];
		}

		setVol ();

		save ();
	}

	/// <summary>
	/// With sp_cnt at 0, tries up to 50 random indices from 1 to chara_kbn.Length, treating the
	/// out-of-range top value as 1, and takes the first unlocked one; if none turns up, character 1
	/// is used. Otherwise character sp_cnt is used. The icon loads from Resources Unit2/&lt;n&gt;,
	/// and the four player sprites from Unit/&lt;n&gt;/0 to 3.
	/// </summary>
	public void setCharaIcon(){
		if (sp_cnt == 0) {
			int char_kbn = 1;

			for (int c = 0; c < 50; c++) {
				int randNum = UnityEngine.Random.Range (1, chara_kbn.Length + 1);

				if (randNum <= 0 || randNum >= chara_kbn.Length) {
					randNum = 1;
				}

				if (chara_kbn [randNum] == 1) {
					char_kbn = randNum;
					break;
				}
			}

			transform.FindChild ("HowTo").FindChild ("chara").FindChild ("Image").GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Unit2/" + char_kbn);

			for (int c = 0; c < sp.Length; c++) {
				sp [c] = Resources.Load<Sprite> ("Unit/" + char_kbn + "/" + c);
			}
		} else {
			transform.FindChild ("HowTo").FindChild ("chara").FindChild ("Image").GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Unit2/" + sp_cnt);

			for (int c = 0; c < sp.Length; c++) {
				sp [c] = Resources.Load<Sprite> ("Unit/" + sp_cnt + "/" + c);
			}
		}

		unit.GetComponent<SpriteRenderer> ().sprite = sp [0];
	}

	/// <summary>
	/// Dims every character image in the list to alpha 60/255, finding each cell by a child named
	/// with its index.
	/// </summary>
	public void charaSelectBgSet(){
		for(int c = 0;c < chara_cnt + 1;c++){
			transform.FindChild ("Select").FindChild ("ScrollView").FindChild ("Content").FindChild (c.ToString ()).FindChild ("chara").GetComponent<Image> ().color = new Color(1f,1f,1f,60f/255f);
		}
	}

	/// <summary>
	/// Adds _cnt (negative to spend hearts), clamps the total at 0 and refreshes the counter; it
	/// does not save.
	/// </summary>
	public void setHeart(int _cnt){
		heart_cnt += _cnt;

		if (heart_cnt < 0) {
			heart_cnt = 0;
		}

		transform.FindChild ("Score").FindChild ("heart").GetComponent<Text> ().text = heart_cnt.ToString ();
	}

	/// <summary>
	/// Sets the unlock state of character _kbn; the value is not saved here.
	/// </summary>
	public void setCharaKbn(int _kbn,int _cnt){
		chara_kbn [_kbn] = _cnt;
	}

	public int getCharaKbn(int _kbn){
		return chara_kbn [_kbn];
	}

	public int getHeart(){
		return heart_cnt;
	}

	/// <summary>
	/// Cycles through the five tracks while idle, restarts playback with a fade-in, saves, and
	/// updates the 1-based label.
	/// </summary>
	public void changeBgm(){
		if (game_mode != 0) {
			return;
		}

		bgm_kbn++;

		if (bgm_kbn >= 5) {
			bgm_kbn = 0;
		}

		startBgm ();

		save ();

		transform.FindChild ("HowTo").FindChild ("se").FindChild ("Text").GetComponent<Text> ().text = (bgm_kbn + 1).ToString ();
	}

	/// <summary>
	/// Hides the button and starts the reward coroutine before showing the video; the 10 hearts
	/// come from a one-second timer, not from an ad result.
	/// </summary>
	public void showMovieAd(){
		if (Advertisement.IsReady ()) {
			transform.FindChild ("Retry").FindChild ("ad").gameObject.SetActive (false);

			StartCoroutine (addMovieAd());

			Advertisement.Show ();
		}
	}

	IEnumerator addMovieAd(){
		yield return new WaitForSeconds (1);

		transform.FindChild ("Retry").FindChild ("heart").gameObject.SetActive (true);

		setHeart (10);

		save ();
	}

	/// <summary>
	/// Restarts playback of bgm_clip[bgm_kbn] from the beginning, looping.
	/// </summary>
	public void playBgm(){
		bgm.Stop ();

		bgm.clip = bgm_clip [bgm_kbn];
		bgm.loop = true;
		bgm.Play ();
	}

	/// <summary>
	/// On first use only, creates the 200 row objects plus three blank rows after them. It then
	/// fetches, asynchronously, up to 200 non-deleted ranking records in descending score order. On
	/// success the callback fills rank_cnt, rank_name and the rows in order and sets rank_syutoku;
	/// on failure nothing changes.
	/// </summary>
	public void getRanking(){
		if (rank_obj [0] == null) {
			for (int c = 0; c < rank_cnt.Length; c++) {
				rank_cnt [c] = 0;
				rank_name [c] = "";

				rank_obj [c] = (GameObject)Instantiate (rank_def, transform.Find ("Ranking").FindChild ("ScrollView").FindChild ("Content"));
			}

			for (int c = 0; c < 3; c++) {
				GameObject space = (GameObject)Instantiate (rank_def, transform.Find ("Ranking").FindChild ("ScrollView").FindChild ("Content"));

				space.transform.FindChild ("Image").gameObject.SetActive (false);
				space.transform.FindChild ("rank").gameObject.SetActive (false);
				space.transform.FindChild ("name").gameObject.SetActive (false);
				space.transform.FindChild ("cnt").gameObject.SetActive (false);
			}
		}

		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("ranking");
		query.OrderByDescending ("score");
		query.WhereNotEqualTo ("del", 1);
		// The limit matches the 200-slot arrays, so the fill index stays in range.
		query.Limit = 200;

		query.FindAsync((List<NCMBObject> objList ,NCMBException e) => {
			if (e != null) {
				//取得に失敗
			} else {
				int cnter = 0;

				foreach (NCMBObject obj in objList) {
					rank_cnt [cnter] = int.Parse (obj ["score"].ToString ());
					rank_name [cnter] = Convert.ToString (obj ["name"]);

					rank_obj [cnter].GetComponent<Rank> ().setParam (cnter + 1, rank_cnt [cnter], rank_name [cnter]);

					cnter++;
				}

				rank_syutoku = true;
			}
		});
	}

	/// <summary>
	/// Posts one score record with del set to 0. Mode 0 names it User plus a random number from
	/// 10000 to 99998, and any other mode uses _name; the save result is not acted on.
	/// </summary>
	public void addRanking(int _mode,int _cnt,string _name){
		NCMBObject obj = new NCMBObject("ranking");

		if (_mode == 0) {
			obj.Add ("name", "User" + UnityEngine.Random.Range (10000, 99999));
		} else {
			obj.Add ("name", _name);
		}

		obj.Add ("score", _cnt);
		obj.Add ("del", 0);

		obj.SaveAsync ((NCMBException e) => {
			if (e != null) {
				//保存に失敗
			} else {
				//保存に成功
			}
		});
	}

	/// <summary>
	/// Stores the previous total, then counts the non-deleted records asynchronously and keeps
	/// count + 1.
	/// </summary>
	public void getPlayCnt(){
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("ranking");
		query.WhereNotEqualTo ("del", 1);

		rank_total_prev = rank_total;

		query.CountAsync((int count,NCMBException e) =>{
			if (e != null) {
				//カウントに失敗
			} else {
				//カウント成功、件数が引数:countに入る
				rank_total = (count + 1);
			}
		});
	}

	/// <summary>
	/// Shows rank_total + 1 when the total is unchanged since the previous query, and rank_total
	/// otherwise. Example: 41 records give rank_total 42; if the next query also returns 41, both
	/// values are 42 and the label reads "43 playing".
	/// </summary>
	public void showRanking(){
		if (rank_total == rank_total_prev) {
			transform.FindChild ("Ranking").FindChild ("cnt").GetComponent<Text> ().text = (rank_total+1) + " playing";
		} else {
			transform.FindChild ("Ranking").FindChild ("cnt").GetComponent<Text> ().text = rank_total + " playing";
		}

		transform.FindChild ("Ranking").gameObject.SetActive (true);
		transform.FindChild ("Retry").gameObject.SetActive (false);


		// If the list was left scrolled outside 305 to 405, it is reset to 400.
		int tmp_rank = (int)transform.FindChild ("Ranking").FindChild ("ScrollView").FindChild ("Content").GetComponent<RectTransform> ().localPosition.y;

		if (tmp_rank > 405 || tmp_rank < 305) {
			transform.FindChild ("Ranking").FindChild ("ScrollView").FindChild ("Content").GetComponent<RectTransform> ().localPosition = new Vector2 (0, 400);
		}
	}

	public void hideRanking(){
		transform.FindChild ("Ranking").gameObject.SetActive (false);
		transform.FindChild ("Retry").gameObject.SetActive (true);
	}

	/// <summary>
	/// Runs only in name-entry mode. It shifts each entry from rank_in down one slot (the last one
	/// drops off), writes this round's score and the typed name into slot rank_in, posts them, and
	/// fades in the retry screen.
	/// </summary>
	public void addName(){
		if (game_mode == 111) {
			// Works from the bottom up so that each entry is copied before it is overwritten.
			for (int c = 199; c > rank_in; c--) {
				rank_cnt [c] = rank_cnt [c - 1];
				rank_name [c] = rank_name [c - 1];

				rank_obj [c].GetComponent<Rank> ().setParam (rank_cnt [c], rank_name [c]);
			}

			rank_cnt [rank_in] = cnt;
			rank_name [rank_in] = transform.FindChild ("rankIn").FindChild ("InputField").FindChild ("Text").GetComponent<Text> ().text;

			rank_obj [rank_in].GetComponent<Rank> ().setParam (rank_cnt [rank_in], rank_name [rank_in]);

			addRanking (1, cnt, transform.FindChild ("rankIn").FindChild ("InputField").FindChild ("Text").GetComponent<Text> ().text);

			transform.FindChild ("rankIn").gameObject.SetActive (false);

			transform.FindChild ("Retry").GetComponent<CanvasGroup> ().alpha = 0;
			transform.FindChild ("Retry").gameObject.SetActive (true);

			DOTween.To (() => transform.FindChild ("Retry").GetComponent<CanvasGroup>().alpha, (alpha) => transform.FindChild ("Retry").GetComponent<CanvasGroup>().alpha = alpha, 1, 1).SetEase (Ease.OutCirc).OnComplete (() =>{

			});

			StartCoroutine (nextGameOk ());
		}
	}

	/// <summary>
	/// Toggles between type A and type B, updates the labels and saves.
	/// </summary>
	public void changeType(){
		if (key_type == 0) {
			key_type = 1;
		} else {
			key_type = 0;
		}

		setKeyType ();

		save ();
	}

	/// <summary>
	/// Sets the type label and the left and right hints to match the mapping Update uses for taps.
	/// </summary>
	public void setKeyType(){
		if (key_type == 0) {
			transform.FindChild ("HowTo").FindChild ("type").FindChild ("Text").GetComponent<Text> ().text = "TypeA";

			transform.FindChild ("HowTo").FindChild ("left_info").GetComponent<Text> ().text = "1 Jump";
			transform.FindChild ("HowTo").FindChild ("right_info").GetComponent<Text> ().text = "2 Jump";
		} else {
			transform.FindChild ("HowTo").FindChild ("type").FindChild ("Text").GetComponent<Text> ().text = "TypeB";

			transform.FindChild ("HowTo").FindChild ("left_info").GetComponent<Text> ().text = "2 Jump";
			transform.FindChild ("HowTo").FindChild ("right_info").GetComponent<Text> ().text = "1 Jump";
		}
	}
}
