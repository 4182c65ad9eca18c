/*
 * Adds no behaviour: both Start and Update are empty.
 */
using UnityEngine;

public class FlashReturn : MonoBehaviour {
	void Start () {
		
	}

	void Update () {
	}
}
