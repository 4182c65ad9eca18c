/*
 * On contact with an object named like gbItem, it sets FarmBehaviour.isMatched and runs a
 * coroutine that strips physics, tweens the item here, plays a sound, hides this object and
 * broadcasts the item's name.
 */
using UnityEngine;
using System.Collections;

public class Farm_Collision : MonoBehaviour {
	public GameObject gbItem;
	Rigidbody2D rigidBodyItem;
	Rigidbody2D rigidBodyItem_1;

	public AudioClip au_common_matched;

	void Start () {
		
	}

	void Update () {
	}

	IEnumerator MatchAction() {
		BoxCollider2D box = this.gameObject.GetComponent<BoxCollider2D> ();
		Destroy (box);
		
		rigidBodyItem = gbItem.GetComponent<Rigidbody2D> ();
		Destroy (rigidBodyItem);

		BoxCollider2D itemBox = gbItem.GetComponent<BoxCollider2D> ();
		Destroy (itemBox);
		
		iTween.MoveTo (gbItem, this.gameObject.transform.position, 1);

		// The two half-second waits add up to the one-second move, so hiding and broadcasting
		// follow the item's arrival.
		yield return new WaitForSeconds (0.5f);
		AudioSource.PlayClipAtPoint (au_common_matched, new Vector3(0, 0, -10));

		yield return new WaitForSeconds (0.5f);
		// hide self
		this.gameObject.transform.localScale = Vector3.zero;

		Messenger<string>.Broadcast ("farmItem_matched", gbItem.name);
	}

	void OnCollisionEnter2D(Collision2D c) {
		Debug.Log ("OnCollisionEnter2D");

		Debug.Log (c.collider.transform.name);

		// Matching compares names only.
		if (c.collider.transform.name == gbItem.name) {
			FarmBehaviour.isMatched = true;
			StartCoroutine (MatchAction ());
		}
	}
}
