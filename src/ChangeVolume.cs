using UnityEngine;

/// <summary>
/// Sets this object's sound to the saved effects volume.
/// </summary>
public class ChangeVolume : MonoBehaviour {

	void Start () {
		GetComponent<AudioSource> ().volume = PlayerPrefs.GetFloat ("SxVolume", 1f);
	}
}
