/*
 * Links a hammer to the ball: while "Bola" is inside this trigger, the Pivot's Hammer has shake
 * on, and each entry adds a ChangeVolume and passes its AudioSource. With shake false nothing is
 * looked up.
 */
using UnityEngine;

public class HammerShake : MonoBehaviour {

	private Hammer hamScr;
	private Transform pivot;
	public bool shake = true;

	void Start () {
		if (shake) {
			pivot = transform.Find ("Pivot");
			
			hamScr = pivot.GetComponent<Hammer> ();
					
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if(shake){
			if (other.gameObject.name == "Bola") {
				pivot.gameObject.AddComponent<ChangeVolume> ();
                hamScr.audioS = pivot.GetComponent<AudioSource> ();
                hamScr.shake = true;
			}
		}
	}

	void OnTriggerExit(Collider other)
	{
        if (shake)
        {
			if (other.gameObject.name == "Bola") {
				hamScr.shake = false;
			}
		}
    }

}
