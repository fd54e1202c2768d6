/*
 * Activates its own object in Start; Update does nothing.
 */
using UnityEngine;

public class BtnContinue : MonoBehaviour {

	void Start () {
		gameObject.SetActive (true);
	}
	
	void Update () {
	
	}
}
