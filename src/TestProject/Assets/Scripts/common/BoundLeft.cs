using UnityEngine;

public class BoundLeft : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	private void OnCollisionEnter2D(Collision2D c){
		Debug.Log("leftbound"+c.collider.transform.name);
		Messenger.Broadcast("left_bound");
	}
}
