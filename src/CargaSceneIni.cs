/*
 * Loads "menu" additively, keeps this object across scene loads and sets ShowPlayPanel so the play
 * panel shows.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CargaSceneIni : MonoBehaviour {

	// Use this for initialization
	void Start () {
		SceneManager.LoadScene ("menu", LoadSceneMode.Additive);
		DontDestroyOnLoad(transform.gameObject);
		PlayerPrefs.SetInt ("ShowPlayPanel", 1);
	}
}
