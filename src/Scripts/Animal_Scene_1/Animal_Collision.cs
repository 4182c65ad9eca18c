/*
 * On a 2D collision with the object named _animalName, this script stops physics on the
 * _animalName_1 object and removes the moving object's Rigidbody2D. It plays the match clip,
 * tweens the moving object onto the other over one second, then broadcasts "animal_matched" with
 * animalType.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Animal_Collision : MonoBehaviour {
	
	GameObject _animal_1;
	GameObject _animal;
	
	Rigidbody2D _rigidBodyAnimal_1;
	Rigidbody2D _rigidBodyAnimal;
	
	public string _animalName = string.Empty;
	public string _animalName_1 = string.Empty;

	public int animalType;
	public AudioClip _matched;
	
	// Use this for initialization
	void Start () {
	
		// Both objects are looked up by name once in Start, and GameObject.Find skips inactive
		// objects, so both must be active at that moment.
		_animal_1 = GameObject.Find(_animalName_1);
		_animal = GameObject.Find(_animalName);
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator MatchAction()
	{		
		_rigidBodyAnimal_1 = (_animal_1.GetComponent("Rigidbody2D")) as Rigidbody2D; 
		// The target keeps its body with simulation turned off, while the moving object's body is
		// destroyed so the tween alone places it.
		_rigidBodyAnimal_1.simulated = false;
		
		_rigidBodyAnimal = (_animal.GetComponent("Rigidbody2D")) as Rigidbody2D; 
		Destroy(_rigidBodyAnimal);
		
		AudioSource.PlayClipAtPoint(_matched, 
		                            new Vector3(0, 0, -10.0f), 1.0f);
		
		iTween.MoveTo(_animal, _animal_1.transform.position, 1.0f);
		yield return new WaitForSeconds(1.0f);
		Messenger<int>.Broadcast("animal_matched",animalType);
	}
	
	void  OnCollisionEnter2D  (Collision2D  c)
	{
		Debug.Log(c.collider.transform.name);
		// An empty _animalName disables matching entirely.
		if(_animalName != string.Empty)
		if(c.collider.transform.name == _animalName)
		{
				Family_Animals.isMatched = true;
				StartCoroutine(MatchAction());
		}
	}

	
}
