/*
 * Fills one ranking row: the child Texts "rank", "name" and "cnt", found by name; the
 * three-argument form sets the rank, then passes on.
 */
using UnityEngine;
using UnityEngine.UI;

public class Rank : MonoBehaviour {

	public void setParam(int _rank, int _cnt, string _name){
		transform.FindChild ("rank").GetComponent<Text> ().text = _rank.ToString ();

		setParam (_cnt, _name);
	}

	public void setParam(int _cnt, string _name){
		transform.FindChild ("name").GetComponent<Text> ().text = _name;
		transform.FindChild ("cnt").GetComponent<Text> ().text = _cnt.ToString ();
	}
}
