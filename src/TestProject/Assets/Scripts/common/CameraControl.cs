/*
 * Keeps the camera trailing the Player-tagged object sideways, at its starting x gap, while its
 * own height and depth stay fixed.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
{
	private GameObject player;
	public  Vector3 offset;

	void Start ()
	{
		player = GameObject.FindGameObjectWithTag ("Player");
		// Any offset set in the Inspector is overwritten here by the starting gap.
		offset = transform.position - player.transform.position;

		SceneFadeInOut.GetInstance();
	}

	void Update ()
	{
		// A player at x=5 with offset.x=-2 puts the camera at x=3.
		transform.position = new Vector3 (player.transform.position.x + offset.x, transform.position.y, transform.position.z);
	}

}
