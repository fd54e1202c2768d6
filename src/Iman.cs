/*
 * After entering the ball's "Iman" magnet trigger, moves toward it by ten times the offset per
 * second, so it slows as it closes in.
 */
using UnityEngine;

public class Iman : MonoBehaviour {

	bool imanta;
	GameObject iman;

	// Update is called once per frame
	void Update () {
		if(imanta){
			Vector3 dir = iman.transform.position - gameObject.transform.position;
			transform.Translate(dir*Time.deltaTime*10,Space.World);
		}
	}

	void OnTriggerEnter(Collider col){
		if (col.gameObject.name == "Iman") {
			imanta = true;
			iman = col.gameObject;
		}
	}
}
