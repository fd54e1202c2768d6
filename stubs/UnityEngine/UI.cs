// Stand-in for the Unity engine's UI widgets, headless: they keep their values.
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Image : MonoBehaviour
	{
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class Slider : MonoBehaviour
	{
		float current;
		public event System.Action<float> onValueChanged;

		/// <summary>A change of value fires onValueChanged.</summary>
		public float value
		{
			get => current;
			set
			{
				if (value == current) return;
				current = value;
				onValueChanged?.Invoke(value);
			}
		}
	}
}
