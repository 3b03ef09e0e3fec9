// Stand-in for Unity's UI (UnityEngine.UI): only the members the game's scripts call; nothing is drawn.
namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color32 color = new Color32(255, 255, 255, 255);
	}

	public class Text : Behaviour
	{
		public string text;
	}
}
