using UnityEngine;

public class ImantaBola : MonoBehaviour {

	private GameObject bola;
	// Use this for initialization
	void Start () {
		bola = GameObject.Find ("Bola");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// A magnet pickup: switches on the ball's magnet for 3 s and is then removed.
	/// </summary>
	void OnTriggerEnter(Collider col){
		if (col.gameObject == bola) {
			Bola bolaScr = bola.GetComponent<Bola> ();
			bolaScr.ActivaIman ();
			Destroy (gameObject);
		}
	}
}
