/*
 * Shows smoothed frames per second and the fixed physics step in a text field.
 */
using UnityEngine;
using UnityEngine.UI;

public class DrawFps : MonoBehaviour {

	public Text fpsTxt;

	void Update () {
		fpsTxt.text = "fps: " + (1.0f/Time.smoothDeltaTime).ToString() + " - delataTime: " + Time.fixedDeltaTime.ToString();
	}
}
