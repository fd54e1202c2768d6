/*
 * Keeps this object with a chance of porcentajeAparicion percent, drawn once in Awake. Otherwise
 * it activates the alternative objects and destroys itself. The alternatives are hidden first in
 * either case.
 */
using System;
using UnityEngine;

public class RandomAparicion : MonoBehaviour {

	public GameObject[] ObjetoAlternativ;
	private int randNumber;
	[Range(0,100)]
	public int porcentajeAparicion=50;

	void Awake() {
		randNumber = UnityEngine.Random.Range(0, 100);
	}

	void Start () {

		if (ObjetoAlternativ != null) {
			for (int i = 0; i < ObjetoAlternativ.Length; i++) {
			   ObjetoAlternativ[i].SetActive (false);
			}
		}

		// randNumber is 0..99, so the object stays in porcentajeAparicion out of 100 cases.
		if(randNumber >= porcentajeAparicion){
			if (ObjetoAlternativ != null) {
				for (int i = 0; i < ObjetoAlternativ.Length; i++) {
				   ObjetoAlternativ[i].SetActive (true);
				}
			}
			Destroy(gameObject);
		}
	}

	
}
