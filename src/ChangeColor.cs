/*
 * Tints an Image: ActiveChangeColor starts a blend only when ini differs from the current start
 * color, and Update moves it toward final at 0.3 per second, taking about 3.3 s.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeColor : MonoBehaviour {

	[HideInInspector]
	public Image img;
	private float colorChange;
	private bool change;
	private Color lerpedColor;
    public Bola bola;
	public Color color1;
	public Color color2;
	public Color color3;
	public Color color4;
	public Color color5;
	public Color color6;
	[HideInInspector]
	public Color initColor;
	[HideInInspector]
	public Color finalColor;

    private float velCambio = 0.3f;
	// Use this for initialization
	void Awake ()
    {
		img = GetComponent<Image>();
		img.color = color1;
	}
	
	// Update is called once per frame
	void Update ()
    {
		if(change){
			colorChange = colorChange + Time.deltaTime * velCambio;
			lerpedColor = Color.Lerp(initColor, finalColor, colorChange);
			img.color = lerpedColor;
		}

		// Once the blend passes 1 it stops and resets; Lerp clamps, so the image ends on the final
		// color.
		if(colorChange > 1f){
			change = false;
			colorChange = 0f;
		}
	}


	public void ActiveChangeColor(Color ini, Color final){
		if(ini != initColor){change = true;
			initColor = ini;
			finalColor = final;
		}
	}
}
