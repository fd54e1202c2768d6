/*
 * A spinning pickup that removes itself on contact with the ball, adding one power unless the
 * ball's power is already on. It is also removed at start if that power is on. Entering an object
 * named Iman makes it move toward that object every frame.
 */
using UnityEngine;

public class Power : MonoBehaviour {

	private GameObject bola;
	private Bola bolaComp;
	private bool imanta;
	private GameObject iman;

	// Use this for initialization
	void Start () {
		bola = GameObject.Find("Bola");
		bolaComp = bola.GetComponent<Bola>();
		if(bolaComp.onPower){
			Destroy(gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(new Vector3(0,80,0) * Time.deltaTime,Space.Self);
		if(imanta){
			Vector3 direction = iman.transform.position - transform.position;
			// The step is proportional to the remaining distance, so the pickup slows as it closes
			// in.
			transform.Translate(direction * Time.deltaTime * 20,Space.World);
		}
	}

	void OnTriggerEnter(Collider col){
		if(col.gameObject==bola){

			if(!bolaComp.onPower){
				bolaComp.power++;
				bolaComp.PlaySonidoPowerup();
			}
			Destroy(gameObject);
		}
		if(col.gameObject.name == "Iman"){
			imanta = true;
			iman = col.gameObject;
		}
	}


}
