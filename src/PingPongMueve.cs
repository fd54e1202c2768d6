using UnityEngine;

public enum Direction { Left, Right, Up, Down, Forward, Back }
public enum Eje {X,Z,Y}

public class PingPongMueve : MonoBehaviour {

	public Eje eje;
	public float posIni = -2;
	public float posFinal = 2;
	public float delayIni;
	private bool ini;
	public float vel_force=2;
	public bool fuerzas;

	private Rigidbody rb;

	void Awake(){
		// FixedUpdate reads rb only when fuerzas is set, so it is fetched only then.
		if (fuerzas) {
			rb = GetComponent<Rigidbody>();
		}
	}
	// Use this for initialization
	void Start () {
	
		if(delayIni==0){
			IniAnim();
		}else{
			Invoke("IniAnim",delayIni);
		}
	}
	
	void FixedUpdate(){

		if (ini && fuerzas) {
			// Constant acceleration along local right, so posIni, posFinal and eje have no effect
			// in this mode.
			rb.AddForce (transform.right*vel_force, ForceMode.Acceleration);
		}
	}

	// Update is called once per frame
	void Update () {
	
		if(ini && !fuerzas){
			if(eje == Eje.X){
				// PingPong swings 0..posFinal-posIni, then posIni is added, so it swings between
				// posIni and posFinal. Subtracting delayIni starts the swing at posIni.
				transform.position = new Vector3(Mathf.PingPong((Time.time-delayIni)*vel_force, posFinal-posIni)+posIni, transform.position.y,transform.position.z); 
			}else if(eje == Eje.Y){
				transform.position = new Vector3(transform.position.x,Mathf.PingPong((Time.time-delayIni)*vel_force, posFinal-posIni)+posIni,transform.position.z); 
			}else if(eje == Eje.Z){
				transform.position = new Vector3(transform.position.x,transform.position.y,Mathf.PingPong((Time.time-delayIni)*vel_force, posFinal-posIni)+posIni); 
			}
		}

	}

	void IniAnim(){
		ini=true;
	}

}
