/*
 * When an object whose name equals gbItem's name enters this trigger, this script strips the
 * colliders and body involved and slides gbItem onto this object over one second. It plays the
 * match sound halfway through, then hides this object and broadcasts "farmItem_matched" with
 * gbItem's name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Animals_Collision : MonoBehaviour {

	public GameObject gbItem;
	Rigidbody2D rigidBodyItem;


    Rigidbody2D rigidBodyItem_1;

	public AudioClip au_common_matched;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator MatchAction()
	{
        // Removing both colliders and gbItem's Rigidbody2D first stops the trigger from firing
        // again, and leaves the tween alone to move the item.
        BoxCollider2D box = this.gameObject.GetComponent<BoxCollider2D>();
        Destroy(box);

		rigidBodyItem = gbItem.GetComponent<Rigidbody2D>();
		Destroy(rigidBodyItem);

        BoxCollider2D itemBox = gbItem.GetComponent<BoxCollider2D>();
        Destroy(itemBox);
		
		
		iTween.MoveTo(gbItem, this.gameObject.transform.position, 1.0f);
        yield return  new WaitForSeconds(0.5f);
		AudioSource.PlayClipAtPoint(au_common_matched, 
                                     new Vector3(0, 0, -10.0f), 1.0f);

        yield return new WaitForSeconds(0.5f);

        // Scale zero hides this object without destroying it. AnimalBehaviour's farmItemMatch
        // listens for the broadcast that follows.
        this.gameObject.transform.localScale = Vector3.zero;
        Messenger<string>.Broadcast("farmItem_matched", gbItem.name);

	}
	
	void OnTriggerEnter2D (Collider2D c) {
		Debug.Log("OnTriggerEnter2D"+c.GetComponent<Collider2D>().gameObject.name);
		if(c.GetComponent<Collider2D>().gameObject.name == gbItem.name)
		{

				// The static flag on FarmBehaviour is set at once, before the one-second animation
				// ends.
				FarmBehaviour.isMatched = true;
				StartCoroutine(MatchAction());
		}
	}
}
