using UnityEngine;

public class FuegoBola : MonoBehaviour {

	public Transform bola;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Keeps the fire effect 0.3 up and 0.2 behind the ball.
		transform.position = new Vector3(bola.position.x,bola.position.y+0.3f, bola.position.z-0.2f);
	}
}
