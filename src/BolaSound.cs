/*
 * Fades a rolling sound by the ball's vertical speed: while the rounded y velocity is outside -1
 * to 1, or the volume is above the saved effects volume, it drops 0.1 per frame, and otherwise it
 * rises 0.1 per frame up to that volume.
 */
using UnityEngine;

public class BolaSound : MonoBehaviour {

	[HideInInspector]
	public AudioSource audioS;
	public Rigidbody bola;
	[HideInInspector]
	public float volumen;


	void Awake () {
		audioS = GetComponent<AudioSource> ();
		gameObject.AddComponent<ChangeVolume>();
		volumen = PlayerPrefs.GetFloat ("SxVolume", 1f);
	}
	
	// Update is called once per frame
	void Update () {
		float vely = Mathf.Round (bola.velocity.y * 1) / 1;
		if (vely > 1 || vely < -1 || audioS.volume>volumen){
			fadeOut();
		}else{
			if(vely <= 1 && vely >= -1 && audioS.volume<volumen){
				fadeIn();
			}
		}
	}



	void fadeOut(){
		audioS.volume = audioS.volume - 0.1f;
	}

	void fadeIn(){
		audioS.volume = Mathf.Min(audioS.volume + 0.1f, volumen);
	}

}
