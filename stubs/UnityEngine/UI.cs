// Stand-in for Unity's UI widgets (UnityEngine.UI): plain state that the scripts set and read;
// the host presses a button by calling the handler a button's OnClick would call.
namespace UnityEngine.UI
{
	public struct ColorBlock
	{
		public Color normalColor, highlightedColor, pressedColor, disabledColor;
		public float colorMultiplier, fadeDuration;
		public static ColorBlock defaultColorBlock
		{
			get { return new ColorBlock { normalColor = Color.white, highlightedColor = new Color(0.96f, 0.96f, 0.96f), pressedColor = new Color(0.78f, 0.78f, 0.78f), disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f), colorMultiplier = 1f, fadeDuration = 0.1f }; }
		}
	}

	public class Graphic : Behaviour { public Color color = Color.white; }
	public class Text : Graphic { public string text = ""; public int fontSize = 14; }
	public class Image : Graphic { public Sprite sprite; }
	public class Shadow : Behaviour { }
	public class Outline : Shadow { }

	public class Selectable : Behaviour
	{
		public bool interactable = true;
		public ColorBlock colors = ColorBlock.defaultColorBlock;
		public Graphic targetGraphic;
		public Image image { get { return targetGraphic as Image ?? GetComponent<Image>(); } set { targetGraphic = value; } }
	}

	public class Button : Selectable { }
	public class Toggle : Selectable { public bool isOn; }
	public class Slider : Selectable { public float value; }
}
