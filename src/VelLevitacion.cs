/*
 * Gives this object's animator a random playback speed from 0 to 1 at start.
 */
using UnityEngine;

public class VelLevitacion : MonoBehaviour {

	Animator anim;

	void Awake () {
		anim = GetComponent<Animator>();
	}

	void Start (){
		anim.speed = Random.Range(0f,1f);
	}

}
