/*
 * Static values shared across scenes: a counter and an initialization flag.
 */
using UnityEngine;
public class GameConstant : MonoBehaviour {

	public static int counter;
	public static bool soomlaInit = false;
}
