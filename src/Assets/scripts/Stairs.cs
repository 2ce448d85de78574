/*
 * Drives one stair: shows its heart child only when the flag is 1, hides it on collection and
 * calls GameMain's setHeart(1), and fades the stair and its stair2 child together in 0.5 s.
 */
using UnityEngine;
using DG.Tweening;

public class Stairs : MonoBehaviour {

	public void setHeart(int _kbn){
		if (_kbn == 1) {
			transform.FindChild ("heart").gameObject.SetActive (true);
		} else {
			transform.FindChild ("heart").gameObject.SetActive (false);
		}
	}

	public void getHeart(){
		setHeart (0);

		GameMain.getInst ().setHeart (1);
	}

	public void showStart(){
		fade (0, 1);
	}

	public void hideStart(){
		fade (1, 0);
	}

	private void fade(float _from, float _to){
		SpriteRenderer[] sr = { GetComponent<SpriteRenderer> (), transform.FindChild ("stair2").GetComponent<SpriteRenderer> () };

		foreach (SpriteRenderer s in sr) {
			// Setting alpha first makes each tween start from _from, whatever the alpha was.
			s.color = new Color (s.color.r, s.color.g, s.color.b, _from);

			DOTween.To (() => s.color.a, (alpha) => s.color = new Color (s.color.r, s.color.g, s.color.b, alpha), _to, 0.5f).SetEase (Ease.OutCirc);
		}
	}
}
