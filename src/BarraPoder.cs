/*
 * Sets the power bar's width from the ball's power as a share of activePower, so a full charge is
 * 1000 units wide, and blends its color from color1 to color2 by the same share.
 */
using UnityEngine;
using UnityEngine.UI;


public class BarraPoder : MonoBehaviour {

	private RectTransform rt;
	private float size;
	private Image img;
	public Color color1;
	public Color color2;
	public Bola bolaComp;

	private float size100 = 1000f;
	// Use this for initialization
	void Awake () {
		rt = GetComponent<RectTransform>();
		size = 0;
		rt.sizeDelta = new Vector2 (size, 150);
		img = GetComponent<Image>();
		img.color = color1;
	}
	
	// Update is called once per frame
	void Update () {
		// While charging, the bar grows by at most 1000 units per second instead of jumping, and
		// it snaps down at once when power falls; for example, power 5 of activePower 10 gives a
		// target width of 500.
		if (bolaComp.power*size100 / bolaComp.activePower > size && !bolaComp.onPower)
		{
			size = size + size100 * Time.deltaTime;
			rt.sizeDelta = new Vector2 (size, 150);
		}else{
			size = bolaComp.power*size100/bolaComp.activePower;
			rt.sizeDelta = new Vector2 (size, 150);
		}

		Color lerpedColor = Color.Lerp (color1, color2, size/(size100));
		img.color = lerpedColor;
	}
}
