/*
 * When the object named Bola enters the trigger, shakes the main camera through its ProCamera2D
 * shake component and plays this object's sound. Awake also adds a ChangeVolume component.
 */
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;

public class Terremoto : MonoBehaviour {


	private ProCamera2DShake proCam2dShake;
	private AudioSource audioS;

	void Awake () {
		audioS = GetComponent<AudioSource>();
		gameObject.AddComponent<ChangeVolume>();
	}

	void Start () {
		proCam2dShake = Camera.main.GetComponent<ProCamera2DShake>();
	}

	void OnTriggerEnter(Collider other){
		if(other.gameObject.name=="Bola"){
			proCam2dShake.Shake (1);
			audioS.Play();
		}
	}
}
