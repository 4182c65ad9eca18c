/*
 * Matches fruits by collision: when a collider named _fruitName hits this object, _fruit_1 is
 * hidden and loses gravity, then a coroutine moves _fruit onto it, stops its physics, plays a
 * sound and broadcasts the match with fruitType. Start must run first so both objects are looked
 * up by name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Fruit_Collision : MonoBehaviour {

    public string _fruitName = string.Empty;
    public string _fruitName_1= string.Empty;

    private GameObject _fruit_1;
    private GameObject _fruit;

    public AudioClip au_matched;

    private Rigidbody2D _rigidBodyFruit_1;
    private Rigidbody2D _rigidBodyFruit;

    public int fruitType;
    // Use this for initialization
    void Start () {
        _fruit_1 = UnityEngine.GameObject.Find(_fruitName_1);
        _fruit = UnityEngine.GameObject.Find(_fruitName);
    }

    // Update is called once per frame
    void Update () {
        
    }
    IEnumerator fruit_matched()
    {
        iTween.MoveTo(_fruit, _fruit_1.transform.position, 1);
        _rigidBodyFruit = _fruit.GetComponent("Rigidbody2D") as Rigidbody2D;
        _rigidBodyFruit.simulated = false;
        AudioSource.PlayClipAtPoint(au_matched, new Vector3(0, 0, -10), 1.0f);
        // Waiting one second lets the one-second MoveTo finish before listeners hear of the match.
        yield return new WaitForSeconds(1);
        Messenger<int>.Broadcast("fruit_matched", fruitType);
        yield return null;
    }
    void OnCollisionEnter2D(Collision2D c)
    {
        Debug.Log(c.collider.transform.name);

        // An empty name leaves this object unable to trigger any match.
        if (_fruitName != string.Empty)
        {
            if (c.collider.transform.name == _fruitName)
            {                
                // Zero scale hides _fruit_1 while it stays in the scene as the tween's target.
                _fruit_1.transform.localScale = Vector3.zero;
                _rigidBodyFruit_1 = _fruit_1.GetComponent("Rigidbody2D") as Rigidbody2D;
                _rigidBodyFruit_1.gravityScale = 0;
                StartCoroutine(fruit_matched());
            }
        }

    }
}
