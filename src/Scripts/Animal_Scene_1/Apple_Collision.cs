/*
 * On a 2D collision with the object named _fruitName, this script deactivates apple_1 and zeroes
 * its gravity. It then tweens apple to apple_1's position over one second and broadcasts
 * "fruit_matched" with Fruit_Game.APPLE.
 */
using UnityEngine;

public class Apple_Collision : MonoBehaviour {
	
	GameObject _fruit_1;
	GameObject _fruit;
	
	Rigidbody2D _rigidBodyFruit;
	
	public string _fruitName = string.Empty;
	
	
	// Use this for initialization
	void Start () {
	
		// Found by fixed names in Start, and GameObject.Find skips inactive objects.
		_fruit_1 = GameObject.Find("apple_1");
		_fruit = GameObject.Find("apple");
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void  OnCollisionEnter2D  (Collision2D  c)
	{
		Debug.Log(c.collider.transform.name);
		if(_fruitName != string.Empty)
		if(c.collider.transform.name == _fruitName)
		{
				_fruit_1.SetActive(false);
				_rigidBodyFruit = (_fruit_1.GetComponent("Rigidbody2D")) as Rigidbody2D; 
				_rigidBodyFruit.gravityScale = 0;
				iTween.MoveTo(_fruit, _fruit_1.transform.position, 1.0f);
				Messenger<int>.Broadcast("fruit_matched",Fruit_Game.APPLE);
		}
	}

	
}
