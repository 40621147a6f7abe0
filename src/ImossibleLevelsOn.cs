/*
 * Activates the path object for the current level, at index LevelValue minus one.
 */
using UnityEngine;

public class ImossibleLevelsOn : MonoBehaviour {

	public GameObject[] LevelPaths;

	// Use this for initialization
	void Start () {
		LevelPaths [PlayerPrefs.GetInt ("LevelValue")-1].SetActive (true);
	}
}
