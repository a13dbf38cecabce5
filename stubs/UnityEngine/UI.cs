// Stands in for Unity's UI components (namespace UnityEngine.UI) that the game uses: Text and Image keep what is set on them.

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}
}
