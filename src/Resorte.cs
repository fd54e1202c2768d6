/*
 * A spring pad: the first time Bola enters the trigger, the ball's Salta is called. The parent
 * then rises at 5 units per second until it is 0.5 above its start height.
 */
using UnityEngine;

public class Resorte : MonoBehaviour {

	private bool salta;
	private float posYIni;
	private GameObject padre;
	
	void Start () {
		padre = transform.parent.gameObject;
		posYIni = padre.transform.position.y;
	}
	
	// Update is called once per frame
	void Update () {
		if(salta){
          
		  if(padre.transform.position.y < posYIni+0.5f){
		  	padre.transform.Translate(Vector3.up * Time.deltaTime*5);
		  }
		}
	}

	void OnTriggerEnter(Collider other){
		if(other.gameObject.name=="Bola"){

			if(!salta){
				Bola bolaScript = other.gameObject.GetComponent<Bola>();
				bolaScript.Salta();
			}
			salta = true;
		}
	}
}
