// Stand-in for Unity's UI module (namespace UnityEngine.UI), not Unity's code: only the members this game calls.
namespace UnityEngine.UI {
	public class Text : Component {
		public string text = "";
	}

	public class Image : Component {
		public Sprite sprite;
		public Color color = new Color(1, 1, 1);
	}

	public class InputField : Component {
		public string text = "";
	}
}
