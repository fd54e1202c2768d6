/*
 * Fades the scene between a lit and a dark state. While dark, this object's light dims toward 0,
 * the ball light rises toward 2 and a black image fades in; otherwise each moves back toward 1.5,
 * 0 and transparent. Oscurece and Desoscurece only set the shared flag and step sizes, and Update
 * applies the change every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Oscurecer : MonoBehaviour {

	public Light luzBola;
	public Image fondoNegroImg;
	private bool oscuro;
	private Light li;
	public ChangeColor imgFondo;
	private float velLuz=0.01f;
	private float velLuzBola = 0.02f;

	// Use this for initialization
	void Awake () {
		li = GetComponent<Light>();
	}

	void Start(){
	}
	
	// Update is called once per frame
	void Update () {

		if(oscuro){
			if(li.intensity > 0){
				li.intensity -= velLuz;
			}
			if(luzBola.intensity < 2){
				luzBola.intensity += velLuzBola;
			}

			Color temp = fondoNegroImg.color;
			if(temp.a<1){
				temp.a += 1 * Time.deltaTime;
				fondoNegroImg.color = temp;
			}

		}else{
			if(li.intensity < 1.5f){
				li.intensity += velLuz;
			}
			if(luzBola.intensity > 0){
				luzBola.intensity -= velLuzBola;
			}

			Color temp = fondoNegroImg.color;
			if(temp.a > 0){
				temp.a -= 1 * Time.deltaTime;
				fondoNegroImg.color = temp;
			}

		}

		
	}

	/// <summary>
	/// A call while already dark does nothing, so the current step sizes are kept. The defaults
	/// equal the fields' starting values.
	/// </summary>
	public void Oscurece(float luzTime = 0.01f, float bolaLuzTime = 0.02f) {
		if (!oscuro) {
			velLuz = luzTime;
			velLuzBola = bolaLuzTime;
			oscuro = true;
			luzBola.enabled = true;
		}
	}

	public void Desoscurece(float luzTime = 0.01f, float bolaLuzTime = 0.02f) {
		if (oscuro) {
			velLuz = luzTime;
			velLuzBola = bolaLuzTime;
			oscuro = false;
			luzBola.enabled = false;
		}
	}
}
