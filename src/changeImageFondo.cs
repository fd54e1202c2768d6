/*
 * Controls a background image's opacity: showImg fades alpha in at 0.2 per second, about 5 s from
 * zero, and changeImg sets full opacity at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class changeImageFondo : MonoBehaviour {

	private bool changeAlfa;
	private Image img;

	void Awake () {
		img = gameObject.GetComponent<Image> ();
	}
	
	void Update () {
		if (changeAlfa) {
			Color col = img.color;
			if(col.a<1){
				col.a += 0.2f*Time.deltaTime;//velocidad para ver el fondo
				img.color = col;
			}
		}
	}

	public void showImg(){
		changeAlfa = true;
	}

	public void changeImg(){
		Color col = img.color;
		col.a = 1;
		img.color = col;
	}
}
