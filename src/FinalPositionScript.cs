using UnityEngine;

/// <summary>
/// Finish point of a level: the bus reaching it wins the level, unless the level was already won
/// or lost.
/// </summary>
public class FinalPositionScript : MonoBehaviour {

	public static bool complt;

	// Use this for initialization
	void Start () {
		complt = true;
	}

	void OnTriggerEnter(Collider other)
	{
		if (complt) {
			complt = false;
			FindObjectOfType<GamePlayScript>().ShowGameComplete();
		}
	}
}
