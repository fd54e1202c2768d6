/*
 * Turns this object by velolcity degrees each physics step about the chosen axis. X uses
 * Vector3.left, so its turn runs reversed.
 */
using UnityEngine;

public class Rotor : MonoBehaviour {

	public float velolcity;
	public Eje eje = Eje.Y;
	

	void Start () {
	
	}

	void FixedUpdate(){
		if(eje == Eje.Y){
			transform.Rotate(Vector3.up*velolcity);
		}else if(eje == Eje.X){
			transform.Rotate(Vector3.left*velolcity);
		}else if(eje == Eje.Z){
			transform.Rotate(Vector3.forward*velolcity);
		}
	}

}
