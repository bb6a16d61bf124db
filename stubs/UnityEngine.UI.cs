// A stand-in for Unity's UI module (UnityEngine.UI), not the module: only the members that the
// game's scripts and the example start call.
namespace UnityEngine.UI
{
	public struct ColorBlock
	{
		public Color normalColor;
	}

	public class Button : MonoBehaviour
	{
		public bool interactable = true;
		public ColorBlock colors;
	}

	public class Text : MonoBehaviour
	{
		public string text = string.Empty;
	}
}
