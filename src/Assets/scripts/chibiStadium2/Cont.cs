/*
 * Fills one entry of a character selection list and handles taps on it. setParam takes a character
 * index, shows its name, and shows either the unlocked sprite or the lock with its heart cost; it
 * also tints the entry if it matches GameMain's sp_cnt. selectChara selects an unlocked character,
 * or spends 50 hearts to unlock and select a locked one, then saves. All state is shared through
 * the GameMain singleton, and setParam must run first because it sets the index that selectChara
 * reads.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Cont : MonoBehaviour {

	/// <summary>
	/// The index defaults to 0, which is the "Random" entry.
	/// </summary>
	private int no = 0;

	/// <summary>
	/// Indexed by the character number, so setParam throws for any index of 25 or more.
	/// </summary>
	private static string[] unit_name = {
		"Random", "Cube",  "Ball", "Cat",      "Hedgehog",
		"Pig",    "Chick", "Chicken", "Dog", "Crow",
		"Gazelle", "Dragon", "Ninja", "Tricycle", "Old bicycle", 
		"Two wheels", "Ribbon", "Handstand", "Hula", "Keeper",
		"Guts pose", "Smartphone", "Weightlifting", "Cat", "Cat"
	};

	// Use this for initialization
	void Start () {
	
	}

	public void setParam(int _no){
		no = _no;
		// The object is renamed to its index, e.g. "3".
		transform.name = ""+_no;
		// 현제 선택되어진 캐릭터라면...
		if(no == GameMain.getInst().sp_cnt) {
			// A red tint at alpha 160/255 (about 0.63) marks the current selection.
			transform.FindChild("chara").GetComponent<Image>().color = new Color(1, 0, 0, 160.0f / 255.0f);// base
		}
		transform.FindChild("chara").FindChild("name").GetComponent<Text>().text = unit_name[_no];
		// Index 0 has no sprite or cost; it shows "?" and the select label.
		if(_no == 0) {
			transform.FindChild("chara").FindChild("Text").FindChild("lock").gameObject.SetActive(false);
			transform.FindChild("chara").FindChild("Text").GetComponent<Text>().text = "?";
			transform.FindChild("chara").FindChild("select").FindChild("cnt").gameObject.SetActive(false);
			transform.FindChild("chara").FindChild("select").FindChild("heart").gameObject.SetActive(false);
			transform.FindChild("chara").FindChild("select").FindChild("Text").gameObject.SetActive(true);

		}else {
			// getCharaKbn returning 1 means unlocked.
			if(GameMain.getInst().getCharaKbn(no) == 1) {// 이미 언락된 캐릭터라면...
				transform.FindChild("chara").FindChild("Text").FindChild("lock").gameObject.SetActive(false);
				transform.FindChild("chara").FindChild("unit").gameObject.SetActive(true);
				// Loads the sprite from Resources at "Unit2/<index>", e.g. "Unit2/5".
				transform.FindChild("chara").FindChild("unit").GetComponent<Image>().sprite = Resources.Load<Sprite>("Unit2/" + _no);
				transform.FindChild("chara").FindChild("select").FindChild("cnt").gameObject.SetActive(false);
				transform.FindChild("chara").FindChild("select").FindChild("heart").gameObject.SetActive(false);
				transform.FindChild("chara").FindChild("select").FindChild("Text").gameObject.SetActive(true);

			}else {

				transform.FindChild("chara").FindChild("Text").FindChild("lock").gameObject.SetActive(true);
				transform.FindChild("chara").FindChild("unit").gameObject.SetActive(false);
				transform.FindChild("chara").FindChild("select").FindChild("cnt").gameObject.SetActive(true);
				transform.FindChild("chara").FindChild("select").FindChild("heart").gameObject.SetActive(true);
				transform.FindChild("chara").FindChild("select").FindChild("Text").gameObject.SetActive(false);

			}
		}
	}

	public void selectChara(){
		// 언락된 캐릭터라면...
		if(GameMain.getInst().getCharaKbn(no) == 1) {
			GameMain.getInst().sp_cnt = no;
			GameMain.getInst().setCharaIcon();
			GameMain.getInst().charaSelectBgSet();
			transform.FindChild("chara").GetComponent<Image>().color = new Color(1, 0, 0, 160.0f / 255.0f);// base
			GameMain.getInst().save();
		}else {
			// Because the check is >=, exactly 50 hearts is enough; with fewer, the tap does
			// nothing.
			if(GameMain.getInst().getHeart() >= 50) {
				GameMain.getInst().setHeart(-50);
				GameMain.getInst().setCharaKbn(no, 1);
				transform.FindChild("chara").FindChild("Text").FindChild("lock").gameObject.SetActive(false);
				transform.FindChild("chara").FindChild("unit").gameObject.SetActive(true);
				transform.FindChild("chara").FindChild("unit").GetComponent<Image>().sprite = Resources.Load<Sprite>("Unit2/" + no);
				transform.FindChild("chara").FindChild("select").FindChild("cnt").gameObject.SetActive(false);
				transform.FindChild("chara").FindChild("select").FindChild("heart").gameObject.SetActive(false);
				transform.FindChild("chara").FindChild("select").FindChild("Text").gameObject.SetActive(true);
				// These are the same selection steps as the unlocked branch, so an unlock also
				// selects the character.
				GameMain.getInst().sp_cnt = no;
				GameMain.getInst().setCharaIcon();
				GameMain.getInst().charaSelectBgSet();
				transform.FindChild("chara").GetComponent<Image>().color = new Color(1, 0, 0, 160.0f / 255.0f);// base
				GameMain.getInst().save();
			}
		}
	}

}
