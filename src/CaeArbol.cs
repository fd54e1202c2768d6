/*
 * When the object named "Bola" enters its trigger, fires the fall animation on the sibling "Pivot"
 * and plays the attached sound.
 */
using UnityEngine;

public class CaeArbol : MonoBehaviour {

	Animator anim;
    AudioSource audioS;

    void Awake () {
        audioS = GetComponent<AudioSource>();
        gameObject.AddComponent<ChangeVolume>();
    }

	void Start () {
		anim = transform.parent.gameObject.transform.Find ("Pivot").GetComponent<Animator> ();
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Bola")
        {
            anim.SetTrigger("CaeArbol");
            audioS.Play();
        }
    }
}
