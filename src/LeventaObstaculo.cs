/*
 * When "Bola" enters the trigger, shows the hidden child "Cubo" and raises it 6 units per second
 * until it has risen past distancia, playing a sound when sonido is set.
 */
using UnityEngine;

public class LeventaObstaculo : MonoBehaviour {

	bool levanta;
	GameObject cubo;
	float cantDespl;
	public float distancia = 0.6f;
	private AudioSource audioS;
	public bool sonido;

	void Awake () {
		if (sonido) {
			audioS = GetComponent<AudioSource> ();
		}
	}

	void Start () {
		cubo = gameObject.transform.Find ("Cubo").gameObject;
		cubo.SetActive(false);
	}

	// Update is called once per frame
	void Update () {
		if(levanta){
			cubo.transform.Translate(new Vector3(0,6f*Time.deltaTime, 0));
			cantDespl = cantDespl + (6f*Time.deltaTime);
		}
		// The check runs after the move, so the cube can overshoot by one frame's step; at 0.6 it
		// stops after about 0.1 s.
		if(cantDespl > distancia){
			levanta = false;
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "Bola") {
			cubo.SetActive(true);
			levanta = true;
			if (sonido) {
				audioS.Play ();
			}
		}
	}
}
