/*
 * On a collision with "Bola", hides its mesh and disables its sphere collider, then calls
 * EmiteParticulas, which plays the crash sound, spawns particles and ends the run 3 s later.
 */
using UnityEngine;

public class ChocaMata : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}



	void OnCollisionEnter(Collision collision){
		if (collision.gameObject.name == "Bola") {
			Bola bolaScr = collision.gameObject.GetComponent<Bola> ();
			MeshRenderer bolaMesh = collision.gameObject.GetComponent<MeshRenderer> ();
			SphereCollider esfCollider = collision.gameObject.GetComponent<SphereCollider> ();
			bolaMesh.enabled = false;
			esfCollider.enabled = false;
			bolaScr.EmiteParticulas ();
		}
	}

}
