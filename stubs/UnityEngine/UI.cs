// Stand-in for Unity's UI components; nothing is drawn.
namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text = "";
		public Color color;
	}

	public class Image : Behaviour {
		public Sprite sprite, overrideSprite;
	}

	public class Button : Behaviour {
		public Image image;
	}
}
