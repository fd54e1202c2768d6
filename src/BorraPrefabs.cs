/*
 * Deletes every saved PlayerPrefs key, including the best score and counters.
 */
using UnityEngine;

public class BorraPrefabs{
	static void Borra () {

		PlayerPrefs.DeleteAll ();
	}
}
