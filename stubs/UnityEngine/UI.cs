// Stand-in for Unity's UI components that the scripts call: a text label and an image.
namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text;
	}

	public class Image : Behaviour {
	}
}
