/*
 * GetInstance creates one on a new GameObject on the first call, or after the old one is
 * destroyed, and otherwise reuses it.
 */
using UnityEngine;

public class SceneFadeInOut : MonoBehaviour {
	private static SceneFadeInOut instance;

	public static SceneFadeInOut GetInstance () {
		if (instance == null) {
			instance = new GameObject ("SceneFadeInOut").AddComponent<SceneFadeInOut> ();
		}
		return instance;
	}
}
