/*
 * Swings its object about z at vel degrees per second and keeps a running angle in cantRot. Past
 * ±90 the angle is clamped and, unless completeRotate is set, the swing reverses, playing the
 * sound and shaking the camera when shake is on.
 */
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;

public class Hammer : MonoBehaviour {

	public float vel;
	float cantRot;
	public bool completeRotate;
	[HideInInspector]
	public bool shake;
	private ProCamera2DShake proCam2dShake;
	[HideInInspector]
	public AudioSource audioS;

	// Use this for initialization
	void Start () {
		proCam2dShake = Camera.main.GetComponent<ProCamera2DShake> ();
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate (Vector3.forward * Time.deltaTime * vel);
		cantRot = cantRot + Time.deltaTime * vel;
		if(cantRot<-90 || cantRot>90){
			if(cantRot>90){
				cantRot = 90;
			}
			if(cantRot<-90){
				cantRot = -90;
			}
			if(!completeRotate){
				vel = vel*-1;
				if(shake){
					audioS.Play ();
					proCam2dShake.Shake (0);
				}
			}
		}
	}
}
