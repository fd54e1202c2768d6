/*
 * Streams level pieces. When the ball leaves this trigger, nextScenePos advances and a new piece
 * spawns ahead of it: a random prefab from the score band during play, buildLevel in build mode,
 * or a starting piece before the run begins. Score bands also save and fade in the background used
 * after the next reload. Each piece destroys its parent once the camera has passed it by
 * nextScenePos.
 */
using UnityEngine;

public class InstScenes : MonoBehaviour {

	GameObject bola;
    GameObject imgF;
	Bola bolaScript;
	public float nextScenePos;
	public bool inicio;
	int minLevel, maxLevel; 
	Oscurecer luz;

	// Use this for initialization
	void Start () {
		bola = GameObject.Find ("Bola");
		bolaScript = bola.GetComponent<Bola> ();
        luz = GameObject.Find("Luz").GetComponent<Oscurecer>();
	}

	// Update is called once per frame
	void Update () {
		// The camera must be nextScenePos past this object's z before the whole piece is removed.
		if (transform.position.z + nextScenePos  < Camera.main.transform.position.z) {
			Destroy (transform.parent.gameObject);
		}
	}

	void OnTriggerExit(Collider other){
		
		if (other.gameObject == bola) {
			bolaScript.nextScenePos = bolaScript.nextScenePos + nextScenePos;

			//reglas para seleccionar un nivel y seleccion de background

			int indexChangeBack = 0;

			// Random.Range with ints excludes the max. Under 25 picks 0–3, 25–49 picks 4–7, 50–89
			// picks 8–12, 90–139 picks 13–17, 140–179 picks 18–19 and dims the light, and 180 and
			// up picks 0–19; for example, score 60 gives an index from 8 to 12.
			if(bolaScript.score < 25){
				PlayerPrefs.SetString ("imgFondo", "imgF1");
				minLevel = 0; maxLevel = 4;
			}else if(bolaScript.score >= 25 && bolaScript.score<50){
				minLevel = 4; maxLevel = 8;
				if(indexChangeBack != 1){
					PlayerPrefs.SetString ("imgFondo", "imgF2");
					imgF = GameObject.Find ("imgF2");
					imgF.GetComponent<changeImageFondo> ().showImg ();
				}
				indexChangeBack = 1;
				}else if(bolaScript.score >= 50 && bolaScript.score<90){
					minLevel = 8; maxLevel = 13;
					if(indexChangeBack != 2){
						PlayerPrefs.SetString ("imgFondo", "imgF3");
						imgF = GameObject.Find ("imgF3");
						imgF.GetComponent<changeImageFondo> ().showImg ();
					}
					indexChangeBack = 2;
				}else if(bolaScript.score >= 90 && bolaScript.score<140){
					minLevel = 13; maxLevel = 18;
					if(indexChangeBack != 3){
						PlayerPrefs.SetString ("imgFondo", "imgF4");
						imgF = GameObject.Find ("imgF4");
						imgF.GetComponent<changeImageFondo> ().showImg ();
					}
					indexChangeBack = 3;
				}else if(bolaScript.score >= 140 && bolaScript.score < 180){
					minLevel = 18; maxLevel = 20;
					if(indexChangeBack != 4){
					PlayerPrefs.SetString ("imgFondo", "imgF1");
					}
					indexChangeBack = 4;
					luz.Oscurece (0.01f, 0.02f);
			}else if(bolaScript.score >= 180){
					minLevel = 0; maxLevel = 20;
				indexChangeBack = 4;
				}

			if(bolaScript.onGame){
				if(bolaScript.buildMode == false){
					// prefabsNiveles needs at least 20 entries for the upper bands.
					int indiceNivel = Random.Range (minLevel, maxLevel);
					// Spawns one unit before the accumulated position.
					Instantiate (bolaScript.prefabsNiveles [indiceNivel], new Vector3 (0, 0, bolaScript.nextScenePos-1), Quaternion.identity);
				}else{
					Instantiate (bolaScript.buildLevel, new Vector3 (0, 0, bolaScript.nextScenePos-1), Quaternion.identity);
				}
			}else{
				// Before the run starts, indexChangeBack (0 to 4) picks the piece, so
				// nivelesIniciales needs five entries.
				Instantiate(bolaScript.nivelesIniciales[indexChangeBack], new Vector3(0,0,bolaScript.nextScenePos-1), Quaternion.identity);
			}
		}
	}
}
